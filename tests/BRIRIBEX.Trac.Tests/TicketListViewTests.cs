/*
 * Checks TicketListView against tickets created on the shared stub server. Its columns follow the
 * server's ticket fields, and its rows follow the ticket values. Column visibility and widths are
 * kept per project. ChangeProject is static and sets the columns of views created before it, so
 * each test switches to a fresh GUID-named project to start from the defaults. Save and Load move
 * the per-project settings through a file.
 */
using BRIRIBEX.Trac.Forms;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BRIRIBEX.Trac.Tests
{
	[Collection( "trac" )]
	public class TicketListViewTests
	{
		/// <summary>
		/// Headers a view shows, in this order, under a project with no saved settings.
		/// </summary>
		static readonly string[] Labels = { "レ", "ID", "Summary", "Reporter", "Owner", "Description", "Type", "Status", "Priority",
			"Milestone", "Component", "Version", "Severity", "Resolution", "Keywords", "Cc", "Created", "Modified",
			"Customer", "Billable", "Platform", "Browser", "Notes", "Due", "Total Hours" };

		static string[] Headers( ListView list )
		{
			return list.Columns.Cast<ColumnHeader>().Select( c => c.Text ).ToArray();
		}

		[Fact]
		public void ColumnsAreTheServersFieldsAndRowsTheTicketsValues()
		{
			var created = new Ticket { Summary = "listed " + Guid.NewGuid(), Description = "", Keywords = "k1" };
			created.Create();
			// Reading the ticket back by query gives it the ID and creation time that the server
			// set.
			var ticket = Ticket.Query( "summary=" + created.Summary ).Single();
			var list = new TicketListView();
			TicketListView.ChangeProject( "listed " + Guid.NewGuid() );
			list.Add( ticket );

			Assert.Equal( Labels, Headers( list ) );
			var cells = list.Items[ 0 ].SubItems.Cast<ListViewItem.ListViewSubItem>().Select( s => s.Text ).ToArray();
			// The first cell is empty, and Reporter is admin, the login the fixture connected
			// with.
			Assert.Equal( new[] { "", ticket.ID.ToString(), ticket.Summary, "admin" }, cells.Take( 4 ) );
			Assert.Equal( "k1", cells[ Array.IndexOf( Labels, "Keywords" ) ] );
			Assert.Equal( ticket.CreateTime.ToString(), cells[ Array.IndexOf( Labels, "Created" ) ] );
		}

		[Fact]
		public void EachViewKeepsItsOwnTicketsAndADisposedViewIsLeftOut()
		{
			var other = new Ticket { Summary = "view 1", Description = "" };
			var ticket = new Ticket { Summary = "view 2", Description = "" };
			other.Create();
			ticket.Create();
			var first = new TicketListView();
			var second = new TicketListView();
			var disposed = new TicketListView();
			// Disposed before ChangeProject, so it must be left without columns.
			disposed.Dispose();
			TicketListView.ChangeProject( "views " + Guid.NewGuid() );
			first.Add( other );
			second.Add( ticket );
			// Clearing first and hiding its keywords column must not touch second, which keeps its
			// one row.
			first.Clear();
			var menu = Driver.Get<ContextMenuStrip>( first, "columnContextMenuStrip" );
			( ( ToolStripMenuItem ) menu.Items[ "keywords" ] ).PerformClick();

			Assert.Empty( first.Items );
			Assert.Equal( new[] { ticket.ID.ToString() }, second.Items.Cast<ListViewItem>().Select( i => i.SubItems[ 1 ].Text ) );
			Assert.Empty( disposed.Columns );
		}

		[Fact]
		public void ColumnSettingsAreSavedAndLoadedPerProject()
		{
			var path = Path.GetTempFileName();
			var project = "columns " + Guid.NewGuid();
			var form = new Form();
			var list = new TicketListView { View = View.Details, Parent = form };
			form.Show();
			TicketListView.ChangeProject( project );
			var menu = Driver.Get<ContextMenuStrip>( list, "columnContextMenuStrip" );
			( ( ToolStripMenuItem ) menu.Items[ "keywords" ] ).PerformClick();
			// Hiding keywords and widening summary to 250 are both kept for this project and
			// written out by Save.
			list.Columns[ "summary" ].Width = 250;
			Assert.DoesNotContain( "Keywords", Headers( list ) );
			TicketListView.Save( path );

			TicketListView.ChangeProject( "other " + Guid.NewGuid() );
			Assert.Equal( Labels, Headers( list ) );
			// Another project gets the defaults back: every label, with summary at width 100.
			Assert.Equal( 100, list.Columns[ "summary" ].Width );

			// The loaded settings apply once the saved project is selected again: keywords hidden
			// and summary at 250.
			TicketListView.Load( path );
			TicketListView.ChangeProject( project );
			Assert.Equal( Labels.Where( l => l != "Keywords" ), Headers( list ) );
			Assert.Equal( 250, list.Columns[ "summary" ].Width );
			form.Close();
			File.Delete( path );
		}
	}
}
