/*
 * A ListView of tickets whose column layout is shared by every live instance through static state.
 * That state is the server's field list, per-field visibility and width in columnParams, a
 * template header list, and one header context menu. UpdateTicketColumn fetches the fields, seeds
 * default parameters when none exist, rebuilds the menu and then the headers, and finally refills
 * each instance from its own Tickets. A message filter catches right-clicks on the header to show
 * the menu. Toggling a column or resizing one is applied to all instances. Save and Load persist
 * columnParams.Columns as XML grouped by project name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Xml;

using CookComputing.XmlRpc;

namespace BRIRIBEX.Trac.Forms
{
	public class TicketListView : ListView, IMessageFilter
	{
		#region XML タグ
		/// <summary>
		/// Load uses literal XPath strings with these same names, so renaming a tag here requires
		/// the matching change there.
		/// </summary>
		private class XML_TAG
		{
			public const string ROOT = "root";
			public const string COLUMN_HEADER = "column-header";
			public const string PROJECT_NAME = "project-name";
			public const string COLUMN = "column";
			public const string NAME = "name";
			public const string CHECKED = "checked";
			public const string WIDTH = "width";
		}
		#endregion
		
		const string ColumnHeader_Check = "レ";
		const string ColumnHeader_ID = "ID";
		/// <summary>
		/// These two widths are forced back by TicketListView_ColumnWidthChanged whenever the user
		/// resizes column 0 or 1.
		/// </summary>
		const int ColumnSize_Check = 30;
		const int ColumnSize_ID = 50;

		/// <summary>
		/// The standard Win32 right-button-up message, and LVM_FIRST (0x1000) + 31, which asks a
		/// list view for the handle of its header control.
		/// </summary>
		const int WM_RBUTTONUP = 0x205;
		const int LVM_GETHEADER = 0x1000 + 31;
		
		/// <summary>
		/// This stays null until UpdateTicketColumn runs, and UpdateColumnMenu and
		/// UpdateColumnHeader both iterate it, so that call must come first.
		/// </summary>
		static XmlRpcStruct[] TicketFields = null;
		/// <summary>
		/// Each instance keeps its tickets so it can rebuild its rows whenever the column set
		/// changes.
		/// </summary>
		List<Ticket> Tickets = new List<Ticket>();
		static ListViewColumnParams columnParams = new ListViewColumnParams();
		/// <summary>
		/// Instances register in the constructor and unregister in Dispose. The static members use
		/// this list to push column changes to every view.
		/// </summary>
		static List<TicketListView> instances = new List<TicketListView>();
		static List<ColumnHeader> columnHeaders = new List<ColumnHeader>();
		static ContextMenuStrip columnContextMenuStrip = new ContextMenuStrip();
		
		/// <summary>
		/// This guard stops the width handler from re-entering when it sets Width itself, because
		/// that raises ColumnWidthChanged again.
		/// </summary>
		bool IsColumnWidthChanging = false;
		bool IsTicketListDoubleClick = false;
		/// <summary>
		/// The header handle stays zero until TicketListView_VisibleChanged fetches it. Until then
		/// PreFilterMessage matches no header.
		/// </summary>
		IntPtr columnHeaderHandle = new IntPtr();
		
		[DllImport( "USER32.dll" )]
		static extern IntPtr SendMessage(
			IntPtr hWnd, int msg, IntPtr wp, IntPtr lp );
		[DllImport( "USER32.dll" )]
		static extern bool ClientToScreen( IntPtr hWnd, ref Point pt );
		//--------------------------------------------------------------
		static public void UpdateTicketColumn()
		{
			TicketFields = Ticket.GetTicketFields();
			// Defaults are seeded only when Params is empty. Existing settings are kept, so Params
			// must already contain every field name, or the lookup in UpdateColumnMenu throws.
			if( columnParams.Params.Count == 0 )
			{
				foreach( XmlRpcStruct field in TicketFields )
				{
					columnParams.Params.Add(
						field[ "name" ].ToString(),
						new ListViewColumnParams.ListViewColumnParam() );
				}
			}
			// The menu is built first because UpdateColumnHeader reads each menu item's Checked
			// state to decide which columns exist.
			UpdateColumnMenu();
			UpdateColumnHeader();
			
			foreach( var item in instances )
			{
				item.UpdateTicket();
			}
		}
		//--------------------------------------------------------------
		static void UpdateColumnHeader()
		{
			// The check column and the ID column always come first, so field columns start at
			// index 2. AddItem and the width handler both rely on that index.
			columnHeaders.Clear();
			// 最初にチェックボックスと ID を入れる
			columnHeaders.Add(
				new ColumnHeader { Name = "Check", Text = ColumnHeader_Check, Width = ColumnSize_Check } );
			columnHeaders.Add(
				new ColumnHeader { Name = ColumnHeader_ID, Text = ColumnHeader_ID, Width = ColumnSize_ID } );
			// 列を追加する
			foreach( XmlRpcStruct field in TicketFields )
			{
				var items = columnContextMenuStrip.Items.Find(
					field[ "name" ].ToString(), false );
				// Find must return an item for every field name, which holds because
				// UpdateColumnMenu added one item per field.
				var menu = ( ToolStripMenuItem ) items[ 0 ];
				if( menu.Checked )
				{
					columnHeaders.Add(
						new ColumnHeader {
							Name = (string) field[ "name" ],
							Text = (string) field[ "label" ],
							// 列の幅は前の設定を引き継ぐ
							Width = columnParams.Params[ menu.Name ].Width
						} );
				}
			}
			// チケットリストクラスに設定する
			foreach( var listview in instances )
			{
				listview.Columns.Clear();
				foreach( var header in columnHeaders )
				{
					// A ColumnHeader can belong to only one ListView, so each view gets its own
					// clone. Name is set explicitly because AddItem and the width handler match
					// columns by Name.
					var h = header.Clone() as ColumnHeader;
					h.Name = header.Name;
					listview.Columns.Add( h );
				}
			}
		}
		//--------------------------------------------------------------
		static void UpdateColumnMenu()
		{
			columnContextMenuStrip.Items.Clear();
			foreach( XmlRpcStruct field in TicketFields )
			{
				ToolStripMenuItem item = new ToolStripMenuItem();
				item.Text = ( string ) field[ "label" ];
				item.Name = ( string ) field[ "name" ];
				item.Checked = columnParams.Params[ item.Name ].IsChecked;
				item.Click += columnMenu_Click;
				columnContextMenuStrip.Items.Add( item );
			}
		}
		//--------------------------------------------------------------
		static void columnMenu_Click( object sender, EventArgs e )
		{
			var menu = sender as ToolStripMenuItem;
			// A single assignment flips the menu check and stores the new state in columnParams,
			// keeping the two in step.
			columnParams.Params[ menu.Name ].IsChecked = menu.Checked = !menu.Checked;
			UpdateColumnHeader();
			
			// Rows are rebuilt because each row's subitem count has to match the new column count.
			foreach( var item in instances )
			{
				item.UpdateTicket();
			}
		}
		
		//--------------------------------------------------------------
		private void UpdateTicket()
		{
			this.Items.Clear();
			foreach( Ticket ticket in Tickets )
			{
				AddItem( ticket );
			}
		}
		//--------------------------------------------------------------
		public static void ChangeProject( string ProjectName )
		{
			//コンテキストメニューリセット
			columnParams.ProjectName = ProjectName;
			//テーブルリセット
			foreach( var item in instances )
			{
				item.Tickets.Clear();
			}
			UpdateTicketColumn();
		}

		public TicketListView()
		{
			InitializeComponent();
			// 対象リストに自身を登録
			instances.Add( this );

			InitColumnMenu();
			this.MouseDoubleClick += this.TicketListView_MouseDoubleClick;
			this.ItemCheck += this.TicketListView_ItemCheck;
			this.MouseDown += this.TicketListView_MouseDown;
			this.VisibleChanged += TicketListView_VisibleChanged;
			// Every handler is attached to this instance, while the menu and column state they
			// touch are shared by all instances.
			this.ColumnWidthChanged += TicketListView_ColumnWidthChanged;
		}
		
		// 列の幅が変更されたら確実にする
		void TicketListView_ColumnWidthChanged( object sender, ColumnWidthChangedEventArgs e )
		{
			if( this.IsColumnWidthChanging )
			{
				return;
			}
			try
			{
				this.IsColumnWidthChanging = true;
				// Columns 0 and 1 return before any shared state changes, so their widths are
				// never stored.
				if( e.ColumnIndex == 0 ) 
				{
					// 固定
					this.Columns[ e.ColumnIndex ].Width = ColumnSize_Check;
					return;
				}
				else if( e.ColumnIndex == 1 ) 
				{
					// 固定
					this.Columns[ e.ColumnIndex ].Width = ColumnSize_ID;
					return;
				}
				// 変更のあった列
				// チケットキーを除いた列番号にする
				var index = e.ColumnIndex - 2;
				int count = 0;
				ToolStripMenuItem menu = null;
				// The walk is valid because the menu items and the field columns are both created
				// in TicketFields order.
				for( int i = 0; i < columnContextMenuStrip.Items.Count; i++ )
				{
					menu = ( ToolStripMenuItem ) columnContextMenuStrip.Items[ i ];
					if( menu.Checked )
					{
						if( count == index )
						{
							break;
						}
						count++;
					}
				}
				// menu is null only when the context menu has no items.
				if( menu != null )
				{
					// 幅を記憶する
					columnParams.Params[ menu.Name ].Width = this.Columns[ e.ColumnIndex ].Width;
					
					// すべての TicketListView に適用する
					foreach( var listView in instances )
					{
						// Other views match the column by Name because their column indices can
						// differ only if their columns were built differently.
						foreach( ColumnHeader column in listView.Columns )
						{
							// 処理中のカラムも変更を検知するので、無視する
							if( column.Name == menu.Name ) 
							{
								column.Width = columnParams.Params[ column.Name ].Width;
							}
						}
					}
				}
			}
			finally
			{
				this.IsColumnWidthChanging = false;
			}
		}
		
		//--------------------------------------------------------------
		public void Add( Ticket ticket )
		{
			// The row is built for the current columns before the ticket is remembered, and later
			// column changes rebuild it from Tickets.
			this.AddItem( ticket );
			Tickets.Add( ticket );
		}
		//--------------------------------------------------------------
		private void AddItem( Ticket ticket )
		{
			// The first subitem is blank for the check column and the second is the ticket ID.
			// Each further column is filled from the ticket field named by that column's Name.
			var item = new ListViewItem( "" );
			item.SubItems.Add( ticket.ID.ToString() );
			int i;
			
			for( i = 2; i < this.Columns.Count; i++ )
			{
				item.SubItems.Add( ticket.GetField<string>( this.Columns[ i ].Name ) );
			}
			
			// The row count before adding decides the tint, so rows 0, 2, 4 and so on are
			// LightYellow.
			if( ( this.Items.Count & 0x01 ) == 0 )
			{
				item.BackColor = Color.LightYellow;
			}

			this.Items.Add( item );
		}
		//--------------------------------------------------------------
		public void Clear()
		{
			this.Items.Clear();
			Tickets.Clear();
		}
		#region イベント
		//--------------------------------------------------------------
		// ダブルクリック処理終了時にチェックを外れるようにフラグを解除
		private void TicketListView_MouseDoubleClick( object sender, MouseEventArgs e )
		{
			// Clearing the flag here ends the inversion once the double-click has been handled, so
			// later single checks behave normally.
			this.IsTicketListDoubleClick = false;
		}
		//--------------------------------------------------------------
		// ダブルクリックの時は、強制的にチェック状態を反対にする
		private void TicketListView_ItemCheck( object sender, ItemCheckEventArgs e )
		{
			// A ListView with checkboxes toggles an item on double-click. Inverting NewValue
			// undoes that toggle, so a double-click leaves the check state unchanged.
			if( this.IsTicketListDoubleClick )
			{
				e.NewValue = ( e.NewValue != CheckState.Unchecked ) ? CheckState.Unchecked : CheckState.Checked;
			}
		}
		//--------------------------------------------------------------
		// ダブルクリック時にフラグを立てる
		private void TicketListView_MouseDown( object sender, MouseEventArgs e )
		{
			// The flag is set on the second press, before the list raises ItemCheck for the
			// double-click.
			if( e.Clicks == 2 )
			{
				this.IsTicketListDoubleClick = true;
			}
		}
		//--------------------------------------------------------------
		private void InitColumnMenu()
		{
			// The filter sees every message of the application's thread. It must be removed in
			// Dispose, or the application keeps referring to this instance.
			Application.AddMessageFilter( this );
		}
		//--------------------------------------------------------------
		private void ReleaseColumnMenu()
		{
			Application.RemoveMessageFilter( this );
		}
		//--------------------------------------------------------------
		// ColumnHeader を右クリックしたらコンテキストメニューを表示
		public bool PreFilterMessage( ref Message m )
		{
			// Returning true swallows the right-button-up, so the header does no default handling
			// of it.
			if( m.Msg == WM_RBUTTONUP && m.HWnd == this.columnHeaderHandle )
			{
				// LParam packs the client X in its low word and Y in its high word. For example,
				// 0x00140050 gives X 80 and Y 20.
				int iLParam = m.LParam.ToInt32();
				Point point = new Point(
					iLParam & 0xFFFF, iLParam >> 16 & 0xFFFF );
				if( ClientToScreen( this.columnHeaderHandle, ref point ) )
				{
					// 右クリックされたスクリーン座標にコンテキストメニューを表示
					columnContextMenuStrip.Show( point );
				}
				return true;
			}
			return false;
		}
		//--------------------------------------------------------------
		// ヘッダのウィンドウハンドルが無いときは取得
		void TicketListView_VisibleChanged( object sender, EventArgs e )
		{
			// The header handle is fetched only once, on the first visibility change after the
			// list's own handle exists.
			if( this.columnHeaderHandle.ToInt32() == 0 )
			{
				this.columnHeaderHandle = SendMessage(
					this.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero );
			}
		}
		#endregion
		
		//------------------------------------------
		// 入出力
		//------------------------------------------
		#region Save/Load
		//--------------------------------------------------------------
		public static void Save( string path)
		{
			XmlDocument doc = new XmlDocument();
			
			doc.AppendChild( doc.CreateXmlDeclaration( "1.0", "utf-8", null ) );
			// ドキュメントのルート要素を作る
			XmlNode root = doc.CreateElement( XML_TAG.ROOT );
			
			XmlNode Prjnode;
			XmlNode node;
			// Each project becomes a column-header element holding a project-name element and one
			// column element per field with name, checked and width. IsChecked is written as
			// "True" or "False", which bool.Parse accepts.
			foreach( var item in columnParams.Columns )
			{
				Prjnode = XmlHelper.AppendChild( doc, root, XML_TAG.COLUMN_HEADER );
				XmlHelper.AppendChild( doc, Prjnode, XML_TAG.PROJECT_NAME, item.Key );
				foreach( var column in item.Value )
				{
					node = XmlHelper.AppendChild( doc, Prjnode, XML_TAG.COLUMN );
					XmlHelper.AppendChild( doc, node, XML_TAG.NAME, column.Key );
					XmlHelper.AppendChild( doc, node, XML_TAG.CHECKED, column.Value.IsChecked.ToString() );
					XmlHelper.AppendChild( doc, node, XML_TAG.WIDTH, column.Value.Width.ToString() );
				}
			}
			// The root element is attached only after all its children are built.
			doc.AppendChild( root );
			doc.Save( path );
		}
		//--------------------------------------------------------------
		public static void Load( string path )
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, loading does not fetch any external DTD or entity.
			doc.XmlResolver = null;
			doc.Load( path );
			
			// Columns is cleared before parsing, so a failure partway through leaves it partly
			// filled. A missing child element makes the [0] index null and throws, and a duplicate
			// name makes Dictionary.Add throw.
			columnParams.Columns.Clear();
			XmlNodeList columns = doc.SelectNodes( "//column-header" );
			// プロジェクトの列情報
			foreach( XmlNode column in columns )
			{
				var dic = new Dictionary<string, ListViewColumnParams.ListViewColumnParam>();
				// ".//column" also matches column elements nested deeper inside this
				// column-header.
				var targetNodes = column.SelectNodes( ".//column" );
				
				// チケット列の情報
				foreach( XmlNode item in targetNodes )
				{
					var param = new ListViewColumnParams.ListViewColumnParam();
					param.IsChecked = bool.Parse( item.SelectNodes( "./checked" )[ 0 ].InnerText );
					param.Width = int.Parse( item.SelectNodes( "./width" )[ 0 ].InnerText );
					var name = item.SelectNodes( "./name" )[ 0 ].InnerText;
					dic.Add( name, param );
				}
				var prjname = column.SelectNodes( "./project-name" )[ 0 ].InnerText;
				columnParams.Columns.Add( prjname, dic );
			}
		}
		#endregion
		//--------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			// The filter and the instance registration are removed first, so no shared update
			// reaches a disposed list.
			this.ReleaseColumnMenu();
			instances.Remove( this );
			if( disposing && ( this.components != null ) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}
		private System.ComponentModel.IContainer components;
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
