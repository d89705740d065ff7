/*
 * Tests FormTicket against a live Trac server shared by the "trac" test collection. Each test
 * hands Driver.Run a form and a sequence of Func<bool> steps, then checks the run's Result and
 * Messages against the tickets it finds on the server. Helper steps read the form's private
 * controls by field name through Driver.Get and fill every field with fixed values. A fresh GUID
 * in each summary lets Find pick out the test's own ticket with one summary= query.
 */
using BRIRIBEX.Trac.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BRIRIBEX.Trac.Tests
{
	[Collection( "trac" )]
	public class FormTicketTests
	{
		static T Control<T>( FormTicket form, string name )
		{
			return Driver.Get<T>( form, name );
		}

		static List<TicketCustomField> Custom( FormTicket form )
		{
			return Control<List<TicketCustomField>>( form, "CustomField" );
		}

		static Func<bool> Loaded( FormTicket form )
		{
			// True once the form is enabled and its type list is filled, which the steps that
			// select items depend on.
			return () => form.Enabled && Control<ComboBox>( form, "comboBoxType" ).Items.Count > 0;
		}

		static Func<bool> Enter( FormTicket form, string summary, string customer, string platform )
		{
			return () =>
			{
				Control<TextBox>( form, "textBoxSummary" ).Text = summary;
				Control<TextBox>( form, "textBoxDescription" ).Text = "first line\r\nsecond line";
				Control<TextBox>( form, "textBoxKeyword" ).Text = "kw";
				Control<ComboBox>( form, "comboBoxType" ).SelectedItem = "task";
				Control<ComboBox>( form, "comboBoxPriority" ).SelectedItem = "minor";
				Control<ComboBox>( form, "comboBoxMilestone" ).SelectedItem = "milestone2";
				Control<ComboBox>( form, "comboBoxComponent" ).SelectedItem = "component2";
				Control<ComboBox>( form, "comboBoxVersion" ).SelectedItem = "2.0";
				// Single throws unless the form holds exactly one custom field of each of these
				// names.
				Custom( form ).Single( c => c.Name == "customer" ).Value = customer;
				Custom( form ).Single( c => c.Name == "billable" ).Value = "1";
				Custom( form ).Single( c => c.Name == "platform" ).Value = platform;
				Custom( form ).Single( c => c.Name == "browser" ).Value = "Chrome";
				return true;
			};
		}

		static Ticket Find( string summary )
		{
			// Single throws when zero or several tickets match; the GUID in each summary keeps the
			// match to one.
			return Ticket.Query( "summary=" + summary ).Single();
		}

		[Fact]
		public void CreateSavesWhatWasEntered()
		{
			var form = new FormTicket( "project" );
			var summary = "create " + Guid.NewGuid();
			var driver = Driver.Run( form, Loaded( form ), Enter( form, summary, "ACME", "Windows" ), Driver.Click( form, "buttonCreate" ) );

			Assert.Equal( DialogResult.OK, driver.Result );
			var ticket = Find( summary );
			// The message text must match exactly, with a \n line break and the new ticket's id.
			Assert.Equal( new[] { "チケットが作成されました\nID : " + ticket.ID }, driver.Messages );
			// The description was entered with \r\n and comes back with \n; the reporter and owner
			// were not entered by the test, so admin and alice come from the form or the server.
			Assert.Equal( new[] { "first line\nsecond line", "admin", "alice", "task", "minor", "milestone2", "component2", "2.0", "kw" },
				new[] { ticket.Description, ticket.Reporter, ticket.Owner, ticket.Type, ticket.Priority, ticket.Milestone, ticket.Component, ticket.Version, ticket.Keywords } );
			// totalhours was never set yet reads "0", so the server fills in a value for it.
			Assert.Equal( new[] { "ACME", "1", "Windows", "Chrome", "0" },
				new[] { "customer", "billable", "platform", "browser", "totalhours" }.Select( ticket.GetField<string> ) );
		}

		[Fact]
		public void CreateWithoutASummaryCreatesNothing()
		{
			var form = new FormTicket( "project" );
			// The ticket count before and after the run shows that the refused create added
			// nothing.
			var count = Ticket.Query( "" ).Count;
			var driver = Driver.Run( form, Loaded( form ), Driver.Click( form, "buttonCreate" ) );

			Assert.Equal( new[] { "概要を入力してください" }, driver.Messages );
			Assert.Equal( DialogResult.Cancel, driver.Result );
			Assert.Equal( count, Ticket.Query( "" ).Count );
		}

		[Fact]
		public void CreateAndNextSavesEachTicketWithOneSetOfCustomFields()
		{
			var form = new FormTicket( "project" );
			var summary = "next " + Guid.NewGuid();
			// Height and control count are recorded before any Create & Next, so the last step can
			// show that repeated resets neither add controls nor grow the form.
			int height = 0, controls = 0;
			Ticket first = null;
			var driver = Driver.Run( form, Loaded( form ),
				() => { height = form.Height; controls = Control<TabPage>( form, "tabPageTicketBaseInfo" ).Controls.Count; first = form.NewTicket; return true; },
				Enter( form, summary + " 1", "first", "Windows" ), Driver.Click( form, "buttonCreateNext" ),
				() =>
				{
					Assert.Equal( "", Control<TextBox>( form, "textBoxSummary" ).Text );
					// After Create & Next the summary is empty and the custom fields no longer
					// hold what was entered, for example platform goes from Windows back to Linux.
					Assert.Equal( new[] { "", "0", "Linux", "Firefox", "Steps to reproduce:" }, new[] { "customer", "billable", "platform", "browser", "notes" }.Select( n => Custom( form ).Single( c => c.Name == n ).Value ) );
					return true;
				},
				Enter( form, summary + " 2", "second", "macOS" ), Driver.Click( form, "buttonCreateNext" ),
				() =>
				{
					// Still seven custom fields after two rounds, so resetting the form must not
					// add a second set.
					Assert.Equal( 7, Custom( form ).Count );
					Assert.Equal( controls, Control<TabPage>( form, "tabPageTicketBaseInfo" ).Controls.Count );
					Assert.Equal( height, form.Height );
					return true;
				} );

			Assert.Equal( 2, driver.Messages.Count );
			// The object read from form.NewTicket before the first create ends up with the saved
			// ticket's id, so the form fills that same object.
			Assert.Equal( Find( summary + " 1" ).ID, first.ID );
			Assert.Equal( new[] { "first", "Windows", "second", "macOS" }, new[] { Find( summary + " 1" ), Find( summary + " 2" ) }
				.SelectMany( t => new[] { t.GetField<string>( "customer" ), t.GetField<string>( "platform" ) } ) );
		}

		[Fact]
		public void EditShowsTheTicketAndItsHistoryAndSavesAChange()
		{
			var summary = "edit " + Guid.NewGuid();
			var created = new Ticket { Summary = summary, Description = "a\nb", Type = "enhancement" };
			created.SetCustomField( "customer", "ACME" );
			created.Create();
			var ticket = Find( summary );
			ticket.Keywords = "changed";
			// Two updates within one second: the history shows them as one group with both comments.
			System.Threading.Thread.Sleep( 1000 - DateTime.UtcNow.Millisecond );
			ticket.Update( "the first change" );
			ticket.Update( "and a second" );

			var form = new FormTicket( Find( summary ), "project" );
			var log = Control<ListView>( form, "listViewChangeLog" );
			var driver = Driver.Run( form, Loaded( form ), () =>
			{
				Assert.Equal( "a\r\nb", Control<TextBox>( form, "textBoxDescription" ).Text );
				Assert.Equal( "enhancement", Control<ComboBox>( form, "comboBoxType" ).Text );
				Assert.Equal( "ACME", Custom( form ).Single( c => c.Name == "customer" ).Value );
				// ticket holds the time from its last Update, which must be the header of the
				// single history group.
				Assert.Equal( ticket.ModifiedTime.ToString(), log.Groups.Cast<ListViewGroup>().Single().Header );
				var row = log.Items.Cast<ListViewItem>().Single();
				// There is one row, for keywords going from empty to "changed", and no separate
				// row for either comment.
				Assert.Equal( new[] { "keywords", "", "changed" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select( s => s.Text ) );
				// The history tab is selected before the row; the comment box then shows both
				// comments of the group joined by \r\n.
				Control<TabControl>( form, "tabControlTicketInformation" ).SelectedIndex = 1;
				row.Selected = true;
				Assert.Equal( "the first change\r\nand a second", Control<TextBox>( form, "textBoxComment" ).Text );
				Control<TextBox>( form, "textBoxSummary" ).Text = summary + " edited";
				return true;
			}, Driver.Click( form, "buttonCreate" ) );

			Assert.Equal( DialogResult.OK, driver.Result );
			Assert.Equal( new[] { "チケットが更新されました\nID : " + ticket.ID }, driver.Messages );
			// Keywords survive the summary edit, so saving from the form keeps the fields it did
			// not touch.
			Assert.Equal( "changed", Find( summary + " edited" ).Keywords );
		}

		[Fact]
		public void PreviewShowsTheServersHtml()
		{
			var form = new FormTicket( "project" );
			var preview = Control<WebBrowser>( form, "webBrowserPreview" );
			Renderer.Plug( preview );
			Driver.Run( form, Loaded( form ), () =>
			{
				Control<TextBox>( form, "textBoxDescription" ).Text = "= Title =\r\n'''bold''' text";
				Control<TabControl>( form, "tabControlDescription" ).SelectedIndex = 1;
				// The expected HTML is what the server renders for the description, with \n line
				// breaks.
				Assert.Equal( "<h1>Title</h1>\n<p><strong>bold</strong> text</p>", preview.DocumentText );
				return true;
			} );
		}
	}
}
