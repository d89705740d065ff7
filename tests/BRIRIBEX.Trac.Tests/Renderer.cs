using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;

namespace BRIRIBEX.Trac.Tests
{
	/// <summary>
	/// A plain stand-in for the browser engine that Mono lacks here (its WebBrowser renders
	/// nothing and reads back no HTML): plugged into a WebBrowser, it keeps the document's HTML,
	/// so that DocumentText reads back what was set.
	/// </summary>
	class Renderer : RealProxy
	{
		readonly string[] Html;

		public static void Plug( WebBrowser browser )
		{
			var host = typeof( WebBrowserBase ).GetField( "webHost", BindingFlags.Instance | BindingFlags.NonPublic );
			host.SetValue( browser, new Renderer( host.FieldType, new[] { "" } ).GetTransparentProxy() );
		}

		Renderer( Type type, string[] html ) : base( type )
		{
			this.Html = html;
		}

		public override IMessage Invoke( IMessage msg )
		{
			var call = ( IMethodCallMessage ) msg;
			var type = ( ( MethodInfo ) call.MethodBase ).ReturnType;
			object ret = null;
			if( call.MethodName == "set_OuterHTML" )
			{
				this.Html[ 0 ] = ( string ) call.Args[ 0 ];
			}
			else if( call.MethodName == "get_OuterHTML" )
			{
				ret = this.Html[ 0 ];
			}
			else if( type.IsInterface )
			{
				ret = new Renderer( type, this.Html ).GetTransparentProxy();
			}
			else if( type.IsValueType && type != typeof( void ) )
			{
				ret = Activator.CreateInstance( type );
			}
			return new ReturnMessage( ret, null, 0, call.LogicalCallContext, call );
		}
	}
}
