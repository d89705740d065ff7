/*
 * Checks, against the shared stub server, how XmlRpcAttributes reads members of a ticket field,
 * and that a server fault comes back as an exception.
 */
using CookComputing.XmlRpc;
using System.Linq;
using Xunit;

namespace BRIRIBEX.Trac.Tests
{
	[Collection( "trac" )]
	public class RulesTests
	{
		static XmlRpcAttributes Field( string name )
		{
			// Single throws unless the server lists exactly one field with that name.
			return new XmlRpcAttributes( Ticket.GetTicketFields().Single( f => ( string ) f[ "name" ] == name ) );
		}

		[Fact]
		public void AttributesGiveOptionsAsStringsAndNothingForAMissingMember()
		{
			Assert.Equal( new[] { "Windows", "Linux", "macOS" }, Field( "platform" ).Get<string[]>( "options" ) );
			Assert.Null( Field( "customer" ).Get<string[]>( "options" ) );
		}

		[Fact]
		public void AFaultFromTheServerIsThrown()
		{
			var fault = Assert.Throws<XmlRpcFaultException>( () => new Component( "no such component" ) );
			Assert.Equal( 404, fault.FaultCode );
		}
	}
}
