/*
 * Tests the login dialog against the shared Trac stub server of the "trac" collection. Driver
 * shows the dialog modally, runs the given steps from a timer and records each message box's text.
 * It cancels the dialog once the steps run out. Press builds a dialog around an account on the
 * stub's URL and clicks one button.
 */
using BRIRIBEX.Trac.Forms;
using System.Windows.Forms;
using Xunit;

namespace BRIRIBEX.Trac.Tests
{
	[Collection( "trac" )]
	public class LoginTests
	{
		readonly TracServer Server;

		public LoginTests( TracServer server )
		{
			this.Server = server;
		}

		Driver Press( string button, string user, string password, string projectName, out FormTracLogin form )
		{
			form = new FormTracLogin( new TracAccount( this.Server.Url, user, password, projectName ) );
			return Driver.Run( form, Driver.Click( form, button ) );
		}

		[Fact]
		public void ConnectionTestAcceptsARightAccountAndRefusesAWrongPasswordKeepingTheConnection()
		{
			Assert.Equal( new[] { "接続できました" }, this.Press( "buttonConnectTest", "admin", "admin", "p", out _ ).Messages );
			Assert.Equal( new[] { "接続できませんでした。設定を確認してください" }, this.Press( "buttonConnectTest", "alice", "wrong", "p", out _ ).Messages );
			// The failed attempt as alice leaves the static Trac connection on the admin login,
			// with the URL unchanged.
			Assert.Equal( "admin", Trac.UserName );
			Assert.Equal( this.Server.Url, Trac.Url );
		}

		[Fact]
		public void OkWithoutAProjectNameKeepsTheDialogOpen()
		{
			var form = new FormTracLogin( new TracAccount( this.Server.Url, "admin", "admin", "" ) );
			var driver = Driver.Run( form, Driver.Click( form, "buttonOK" ),
				() => { Driver.Get<TextBox>( form, "textBoxProjectName" ).Text = "project"; return true; },
				Driver.Click( form, "buttonOK" ) );
			Assert.Equal( new[] { "プロジェクト名を入力してください" }, driver.Messages );
			// OK shows that the second click closed the dialog; had it stayed open, Driver would
			// have cancelled it after the last step.
			Assert.Equal( DialogResult.OK, driver.Result );
			Assert.Equal( "project", form.Account.ProjectName );
		}

		[Fact]
		public void OkWithARightAccountGivesTheAccount()
		{
			var driver = this.Press( "buttonOK", "admin", "admin", "project", out var form );
			Assert.Empty( driver.Messages );
			Assert.Equal( DialogResult.OK, driver.Result );
			Assert.Equal( new[] { this.Server.Url, "admin", "admin", "project" },
				new[] { form.Account.Url, form.Account.UserName, form.Account.Password, form.Account.ProjectName } );
		}
	}
}
