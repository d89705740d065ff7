using System.Collections.Generic;

namespace BRIRIBEX.Trac.Forms
{
	/// <summary>
	/// The ticket list's column settings, kept per project: Columns holds every project's
	/// settings by project name, Params those of the project named by ProjectName.
	/// </summary>
	public class ListViewColumnParams
	{
		public class ListViewColumnParam
		{
			// A column seen for the first time is shown, at this width.
			public bool IsChecked = true;
			public int Width = 100;
		}

		public string ProjectName { get; set; }

		public Dictionary<string, Dictionary<string, ListViewColumnParam>> Columns { get; private set; }
			= new Dictionary<string, Dictionary<string, ListViewColumnParam>>();

		public Dictionary<string, ListViewColumnParam> Params
		{
			get
			{
				if( !this.Columns.ContainsKey( this.ProjectName ) )
				{
					this.Columns.Add( this.ProjectName, new Dictionary<string, ListViewColumnParam>() );
				}
				return this.Columns[ this.ProjectName ];
			}
		}
	}
}
