using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace BRIRIBEX.Trac.Tests
{
	/// <summary>
	/// The Trac stand-in from stubs/trac on a free 127.0.0.1 port, connected as admin.
	/// </summary>
	public class TracServer : IDisposable
	{
		public static readonly string Root = FindRoot( Path.GetDirectoryName( typeof( TracServer ).Assembly.Location ) );
		readonly Process Process;
		public readonly string Url;

		public TracServer()
		{
			var info = new ProcessStartInfo( "python3", "\"" + Path.Combine( Root, "stubs", "trac", "trac_stub.py" ) + "\" --port 0" )
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			this.Process = Process.Start( info );
			var line = this.Process.StandardOutput.ReadLine();
			this.Url = line.Substring( line.IndexOf( "http" ) ) + "project";
			Assert.True( Trac.TryConnect( this.Url, "admin", "admin" ) );
		}

		public void Dispose()
		{
			this.Process.Kill();
		}

		static string FindRoot( string dir )
		{
			return File.Exists( Path.Combine( dir, "stubs", "trac", "trac_stub.py" ) ) ? dir : FindRoot( Path.GetDirectoryName( dir.TrimEnd( '/', '\\' ) ) );
		}
	}

	[CollectionDefinition( "trac" )]
	public class TracCollection : ICollectionFixture<TracServer>
	{
	}

	/// <summary>
	/// Drives a dialog as a user does: shows it modally and, from a timer inside its message loop,
	/// runs the steps in turn (a step answering false is tried again on the next tick), closes each
	/// message box that opens and keeps its text, and cancels the dialog when the steps are done.
	/// </summary>
	public class Driver
	{
		public readonly List<string> Messages = new List<string>();
		public DialogResult Result;

		public static Driver Run( Form form, params Func<bool>[] steps )
		{
			var driver = new Driver();
			driver.Show( form, new Queue<Func<bool>>( steps ) );
			return driver;
		}

		void Show( Form form, Queue<Func<bool>> steps )
		{
			ExceptionDispatchInfo error = null;
			var deadline = DateTime.Now.AddSeconds( 30 );
			using( var boxes = new Timer { Interval = 50 } )
			using( var timer = new Timer { Interval = 50 } )
			{
				// A step that opens a message box waits inside it (a timer does not tick again while
				// its handler runs): the other timer closes it.
				boxes.Tick += ( s, e ) =>
				{
					foreach( var box in Application.OpenForms.Cast<Form>().Where( f => f.GetType().Name == "MessageBoxForm" ).ToList() )
					{
						this.Messages.Add( Get<string>( box, "msgbox_text" ) );
						box.Close();
					}
				};
				timer.Tick += ( s, e ) =>
				{
					if( !form.Visible )
					{
						return;
					}
					try
					{
						if( steps.Count == 0 )
						{
							form.DialogResult = DialogResult.Cancel;
						}
						else if( steps.Peek()() )
						{
							steps.Dequeue();
						}
						else if( DateTime.Now > deadline )
						{
							throw new TimeoutException( "the dialog did not get where the step waits for" );
						}
					}
					catch( Exception ex )
					{
						error = ExceptionDispatchInfo.Capture( ex );
						steps.Clear();
					}
				};
				boxes.Start();
				timer.Start();
				this.Result = form.ShowDialog();
			}
			error?.Throw();
		}

		public static Func<bool> Click( Form form, string button )
		{
			return () =>
			{
				Get<Button>( form, button ).PerformClick();
				return true;
			};
		}

		/// <summary>A private field of the dialog, such as one of its controls.</summary>
		public static T Get<T>( object o, string name )
		{
			for( var type = o.GetType(); type != null; type = type.BaseType )
			{
				var field = type.GetField( name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic );
				if( field != null )
				{
					return ( T ) field.GetValue( o );
				}
			}
			throw new MissingFieldException( name );
		}
	}
}
