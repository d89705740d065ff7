// The example host program: it does the host's part for the dialogs and the ticket list of
// BRIRIBEX.Trac.Forms (log in, list the project's open tickets, create and edit tickets).
// Its files lie in the folder Program.Folder names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using BRIRIBEX.Trac.Forms;
using BRIRIBEX.Trac.Forms.Helper;

namespace BRIRIBEX.Trac.Example
{
	static class Program
	{
		public static readonly string Folder = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), "BRIRIBEXTrac" );
		static readonly string AccountFile = Path.Combine( Folder, "accounts.xml" );
		public static readonly string ColumnFile = Path.Combine( Folder, "columns.xml" );

		[STAThread]
		static void Main()
		{
			// CreateDirectory does nothing when the folder exists, and it must run before Save
			// writes accounts.xml into it.
			Directory.CreateDirectory( Folder );
			var accounts = new TracAccountList();
			if( File.Exists( AccountFile ) )
			{
				accounts.Load( AccountFile );
			}
			// Only the first saved account is offered and later replaced; any further accounts in
			// the file are saved back unchanged.
			var login = accounts.Count > 0 ? new FormTracLogin( accounts[ 0 ] ) : new FormTracLogin();
			if( login.ShowDialog() != DialogResult.OK )
			{
				// Cancelling the login ends the program without saving anything.
				return;
			}
			if( accounts.Count > 0 )
			{
				accounts[ 0 ] = login.Account;
			}
			else
			{
				accounts.Add( login.Account );
			}
			accounts.Save( AccountFile );
			Application.Run( new MainForm( login.Account.ProjectName ) );
		}
	}

	class MainForm : Form
	{
		readonly string ProjectName;
		readonly TicketListView ListView = new TicketListView
		{
			Dock = DockStyle.Fill,
			View = View.Details,
			CheckBoxes = true,
			FullRowSelect = true,
		};
		List<Ticket> Tickets = new List<Ticket>();

		public MainForm( string projectName )
		{
			this.ProjectName = projectName;
			this.Text = projectName;
			this.Size = new System.Drawing.Size( 800, 500 );
			var menu = new MenuStrip();
			menu.Items.Add( "新規チケット(&N)", null, ( s, e ) => this.ShowTicket( new FormTicket( this.ProjectName ) ) );
			menu.Items.Add( "サイトを開く(&O)", null, ( s, e ) => Utility.ShowTracSite( "" ) );
			menu.Items.Add( "終了(&X)", null, ( s, e ) => this.Close() );
			this.Controls.Add( this.ListView );
			this.Controls.Add( menu );
			this.MainMenuStrip = menu;
			this.ListView.MouseDoubleClick += ( s, e ) =>
			{
				if( this.ListView.SelectedIndices.Count > 0 )
				{
					// The selected index is used directly on Tickets, which holds only because
					// Fill adds the rows in the order of Tickets.
					this.ShowTicket( new FormTicket( this.Tickets[ this.ListView.SelectedIndices[ 0 ] ], this.ProjectName ) );
				}
			};
			// Each tick refills the list, so tickets changed elsewhere show up without reopening
			// the window.
			var timer = new Timer { Interval = Utility.MiniteToSecond( 5 ) };
			timer.Tick += ( s, e ) => this.Fill();
			timer.Start();
			// Load, ChangeProject and Save are static, so they work on column settings shared by
			// every TicketListView rather than on this one; the settings of all projects are
			// written back when the window closes.
			this.FormClosed += ( s, e ) => TicketListView.Save( Program.ColumnFile );

			if( File.Exists( Program.ColumnFile ) )
			{
				TicketListView.Load( Program.ColumnFile );
			}
			TicketListView.ChangeProject( this.ProjectName );
			this.Fill();
		}

		void ShowTicket( FormTicket form )
		{
			form.ShowDialog( this );
			this.Fill();
		}

		void Fill()
		{
			// Query runs on the UI thread with one request per open ticket, and it replaces
			// Tickets so that the row indices stay in step with it.
			this.ListView.Clear();
			this.Tickets = Ticket.Query( "status!=closed" );
			foreach( var ticket in this.Tickets )
			{
				this.ListView.Add( ticket );
			}
		}
	}
}
