/*
 * Checks that TracAccountList round-trips accounts through a file, including a Unicode password
 * and a URL with a trailing slash, while neither password appears as plain text in the file.
 */
using BRIRIBEX.Trac.Forms;
using System.IO;
using System.Linq;
using Xunit;

namespace BRIRIBEX.Trac.Tests
{
	public class AccountListTests
	{
		[Fact]
		public void SavedAccountsLoadBackWithoutAPlainPasswordInTheFile()
		{
			var path = Path.GetTempFileName();
			var saved = new TracAccountList();
			saved.Add( new TracAccount( "http://127.0.0.1:8000/first", "admin", "pass-word-1", "first" ) );
			saved.Add( new TracAccount( "http://127.0.0.1:8000/second/", "alice", "日本語のパスワード", "second" ) );
			saved.Save( path );

			var loaded = new TracAccountList();
			loaded.Load( path );
			Assert.Equal( saved.Cast<TracAccount>().Select( a => new[] { a.Url, a.UserName, a.Password, a.ProjectName } ),
				loaded.Cast<TracAccount>().Select( a => new[] { a.Url, a.UserName, a.Password, a.ProjectName } ) );
			var text = File.ReadAllText( path );
			Assert.DoesNotContain( "pass-word-1", text );
			Assert.DoesNotContain( "日本語のパスワード", text );
			// The temporary file is deleted only when every assertion before it has passed.
			File.Delete( path );
		}
	}
}
