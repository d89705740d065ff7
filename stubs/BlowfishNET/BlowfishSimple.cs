// Stands in for BlowfishNET's BlowfishSimple, which no registry reachable here serves: only the
// members this project calls. The cipher is BouncyCastle's Blowfish (CBC, PKCS#7 padding) under a
// key taken from the SHA-1 hash of the given key string; the text is Base64 of a random IV and the
// cipher text.
namespace BlowfishNET
{
	using System;
	using System.Linq;
	using System.Security.Cryptography;
	using System.Text;
	using Org.BouncyCastle.Crypto.Engines;
	using Org.BouncyCastle.Crypto.Modes;
	using Org.BouncyCastle.Crypto.Paddings;
	using Org.BouncyCastle.Crypto.Parameters;

	public class BlowfishSimple
	{
		const int BlockSize = 8;
		readonly byte[] Key;

		public BlowfishSimple( string key )
		{
			using( var sha = SHA1.Create() )
			{
				this.Key = sha.ComputeHash( Encoding.UTF8.GetBytes( key ) );
			}
		}

		public string Encrypt( string plainText )
		{
			var iv = new byte[ BlockSize ];
			using( var random = RandomNumberGenerator.Create() )
			{
				random.GetBytes( iv );
			}
			var data = Run( true, iv, Encoding.UTF8.GetBytes( plainText ) );
			return Convert.ToBase64String( iv.Concat( data ).ToArray() );
		}

		public string Decrypt( string cipherText )
		{
			var all = Convert.FromBase64String( cipherText );
			var data = Run( false, all.Take( BlockSize ).ToArray(), all.Skip( BlockSize ).ToArray() );
			return Encoding.UTF8.GetString( data );
		}

		byte[] Run( bool encrypt, byte[] iv, byte[] input )
		{
			var cipher = new PaddedBufferedBlockCipher( new CbcBlockCipher( new BlowfishEngine() ), new Pkcs7Padding() );
			cipher.Init( encrypt, new ParametersWithIV( new KeyParameter( this.Key ), iv ) );
			return cipher.DoFinal( input );
		}
	}
}
