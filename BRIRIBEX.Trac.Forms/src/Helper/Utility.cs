/*
 * Opens a page of the Trac site at Trac.Url, and converts minutes to milliseconds.
 */
using System;
using System.Diagnostics;

namespace BRIRIBEX.Trac.Forms.Helper
{
	public class Utility
	{
		public static void ShowTracSite( string page )
		{
			if( !String.IsNullOrEmpty( Trac.Url))
			{
				string url = Trac.Url;
				// Appending "/" only when it is missing keeps exactly one separator before the
				// page.
				if( url[ url.Length - 1 ] != '/' )
				{
					url += "/";
				}
				
				Process.Start( url + page );
			}
		}
		
		public static int MiniteToSecond( int minite )
		{
			// The result is milliseconds: 5 gives 5 * 1000 * 60 = 300000.
			return minite * 1000 * 60;
		}
	}
}
