/*
 * Holds Trac login settings and a list of them that is saved to and loaded from XML. TracAccount
 * is a plain record of four public strings. TracAccountList wraps a List with indexing, adding,
 * removing and enumeration. Save writes each account's URL, user name and project name in plain
 * text. It encrypts the password with a BlowfishNET cipher keyed by that account's URL. Load
 * reverses this, so a password decrypts only with the URL stored beside it.
 */
using System.Collections.Generic;
using System.Xml;

namespace BRIRIBEX.Trac.Forms
{
	/// <summary>
	/// FormTracLogin creates one only after a successful connection check, but the fields stay
	/// writable afterward.
	/// </summary>
	public class TracAccount
	{
		public string Url;
		public string UserName;
		public string Password;
		public string ProjectName;

		//--------------------------------------------------------------
		public TracAccount( string Url, string UserName, string Password, string ProjectName )
		{
			this.Url = Url;
			this.UserName = UserName;
			this.Password = Password;
			this.ProjectName = ProjectName;
		}
	}

	public class TracAccountList : System.Collections.IEnumerable
	{
		public int Count { get { return this.AccountList.Count; } }
		
		/// <summary>
		/// Load uses literal XPath strings with these same names, so renaming a tag here requires
		/// the matching change there.
		/// </summary>
		private class XML_TAG
		{
			public const string ROOT = "root";
			public const string ACCOUNT_LIST = "accountlist";
			public const string ACCOUNT = "account";
			public const string URL = "url";
			public const string USER_NAME = "username";
			public const string PASSWORD = "password";
			public const string PROJECT_NAME = "project_name";
		}

		private List<TracAccount> AccountList = new List<TracAccount>();
		//--------------------------------------------------------------
		public TracAccount this[ int index ]
		{
		    get
		    {
		        // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the
		        // underlying List.
		        return AccountList[ index ];
		    }
		    set
		    {
		    	AccountList[ index ] = value;
		    }
		}
		//--------------------------------------------------------------
		public TracAccountList()
		{
		}
		//--------------------------------------------------------------
		public System.Collections.IEnumerator GetEnumerator()
		{
			// The enumerator is non-generic, so foreach yields object and callers name TracAccount
			// as the loop type to cast.
			return AccountList.GetEnumerator();
		}
		//--------------------------------------------------------------
		public void Add( TracAccount Account )
		{
			AccountList.Add( Account );
		}
		//--------------------------------------------------------------
		public void Clear()
		{
			AccountList.Clear();
		}
		//--------------------------------------------------------------
		public void RemoveAt( int index )
		{
			AccountList.RemoveAt( index );
		}
		//--------------------------------------------------------------
		public void Save( string path )
		{
			XmlDocument doc = new XmlDocument();
			
			doc.AppendChild( doc.CreateXmlDeclaration( "1.0", "utf-8", null ) );
			// ドキュメントのルート要素を作る
			XmlNode root = doc.CreateElement( XML_TAG.ROOT );
			// Every account goes under one accountlist element inside root.
			XmlNode accountlist = XmlHelper.AppendChild( doc, root, XML_TAG.ACCOUNT_LIST );
			
			XmlNode account;
			
			foreach( TracAccount Account in this.AccountList )
			{
				account = XmlHelper.AppendChild( doc, accountlist, XML_TAG.ACCOUNT );
				XmlHelper.AppendChild( doc, account, XML_TAG.URL, Account.Url );
				XmlHelper.AppendChild( doc, account, XML_TAG.USER_NAME, Account.UserName );
				XmlHelper.AppendChild( doc, account, XML_TAG.PROJECT_NAME, Account.ProjectName );
				// A new cipher is made for each account because each key is that account's own
				// URL.
				var enc = new BlowfishNET.BlowfishSimple( Account.Url );
				XmlHelper.AppendChild( doc, account, XML_TAG.PASSWORD, enc.Encrypt( Account.Password ) );
			}
			
			// ドキュメントにルート要素を追加する
			doc.AppendChild( root );
			// 保存する
			doc.Save( path );
		}
		//--------------------------------------------------------------
		public void Load( string path )
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load( path );

			// The list is cleared before parsing, so a failure on any account leaves only the
			// accounts read before it.
			this.AccountList.Clear();
			
			// "//account" matches account elements anywhere in the file, not only those under
			// accountlist.
			XmlNodeList accountlist = doc.SelectNodes( "//account" );
			
			string url, userName, projectName;
			
			foreach( XmlNode account in accountlist )
			{
				// Each account needs url, username, project_name and password children. A missing
				// one makes the [0] index null and throws.
				url = account.SelectNodes( "./url" )[ 0 ].InnerText;
				userName = account.SelectNodes( "./username" )[ 0 ].InnerText;
				projectName = account.SelectNodes( "./project_name" )[ 0 ].InnerText;
				var enc = new BlowfishNET.BlowfishSimple( url );
				string password = enc.Decrypt( account.SelectNodes( "./password" )[ 0 ].InnerText );

				this.AccountList.Add( new TracAccount( url, userName, password, projectName ) );
			}
		}
	}
}
