/*
 * Encrypts strings or byte arrays with DES into a caller's stream and decrypts such a stream back
 * into a string. Each method builds its own provider from PUBLIC_KEY, used as both key and IV, so
 * data only decrypts under the same value. Failure is reported by return value, false or null,
 * instead of an exception.
 */
using System.Security.Cryptography;
using System.IO;
using System.Text;



namespace Engine.Utility {
	/// <summary>
	/// άΉήύ½έ
	/// </summary>
	public class ObmenoEncryption {
		/// <summary>
		/// Shared by all methods as both key and IV. DES needs 8 bytes, so the value must be 8
		/// ASCII characters, and changing it makes earlier output unreadable.
		/// </summary>
		public static string PUBLIC_KEY =  "12345678";

		#region •¶Žš—ñˆÃ†‰»
		/// <summary>
		/// •¶Žš—ñˆÃ†‰»
		/// </summary>
		/// <param name="strData">•¶Žš—ñ</param>
		/// <param name="targetStrm">ˆÃ†‰»ŽÀŽ{æ</param>
		/// <returns>Žæ“¾”Žøw’è®Øè½”sê‡:n</returns>
        public static bool EncryptString(string strData, Stream targetStrm) {
			DESCryptoServiceProvider tdsp	= new DESCryptoServiceProvider();
			tdsp.Key	= System.Text.Encoding.ASCII.GetBytes( PUBLIC_KEY );
            tdsp.IV     = System.Text.Encoding.ASCII.GetBytes( PUBLIC_KEY );

			CryptoStream cst = null;
			try {
				ICryptoTransform ict	= tdsp.CreateEncryptor();
				cst						= new CryptoStream( targetStrm, ict, CryptoStreamMode.Write );

				// Text is encoded as UTF-8, which the StreamReader in DecryptDataToString reads
				// back by default.
				byte[] pData			= System.Text.Encoding.UTF8.GetBytes( strData );
				cst.Write( pData, 0, pData.Length );
				
				// Closing the CryptoStream writes the final padded block and also closes
				// targetStrm, so callers cannot write more to it afterwards.
				cst.Close();
			} catch {
				if( cst != null ) {
					cst.Close();
					cst = null;
				}

				if( tdsp != null ) {
					tdsp.Clear();
					tdsp = null;
				}
				return false;
			}
			return true;
		} // end of EncryptString

		/// <summary>
		/// èÚêµƒ•·°€ÎˆÃ†‰»ğßëÚ«İ½
		/// </summary>
		/// <param name="data">ˆÃ†‰»‹¤¾½Þ°À°À</param>
		/// <param name="targetStrm">ˆÃ†‰»ŽÀŽ{æ</param>
		/// <returns>Žæ“¾”Žøw’è®Øè½”sê‡ÍA“]‘——p®ÌÞİ½İÄµ²Ä­´OFF“¯ŽžFalse</returns>
        public static bool EncryptData(byte[] data, Stream targetStrm) {
			DESCryptoServiceProvider tdsp = new DESCryptoServiceProvider();
			tdsp.Key = System.Text.Encoding.ASCII.GetBytes( PUBLIC_KEY );
            tdsp.IV = System.Text.Encoding.ASCII.GetBytes( PUBLIC_KEY );
			CryptoStream cst = null;
			try {
				ICryptoTransform ict = tdsp.CreateEncryptor();
				cst = new CryptoStream( targetStrm, ict, CryptoStreamMode.Write );
				// Same scheme as EncryptString but for raw bytes; any exception is turned into
				// false.
				cst.Write( data, 0, data.Length );
				cst.Close();
			} catch {
				return false;
			} finally {
				if( cst != null ) {
					cst.Close();
				}

				if( tdsp != null ) {
					tdsp.Clear();
				}
			}
			return true;
		} // end of EncryptData
		#endregion



		/// <summary>
		/// •œ†‰»àºÀ¼Þ°À°À¨æ“¾¨
		/// </summary>
		/// <param name="src">•œ†‰»àºÀ¼Þ°À°À½ÄÞ°¼Þ®</param>
		/// <returns>•œ†‰»‹¤¾½°À°À BYTEŒ^</returns>
        public static string DecryptDataToString(Stream src)
        {
			DESCryptoServiceProvider tdsp	= new DESCryptoServiceProvider();
			tdsp.Key	= System.Text.Encoding.ASCII.GetBytes( PUBLIC_KEY );
            tdsp.IV     = System.Text.Encoding.ASCII.GetBytes( PUBLIC_KEY );

			CryptoStream cst	= null;
			string		ret		= null;
			StringWriter sw		= null;
			StreamReader sr		= null;
			try {
				ICryptoTransform ict	= tdsp.CreateDecryptor();
				cst						= new CryptoStream( src, ict, CryptoStreamMode.Read );
				
				sr		= new StreamReader( cst );
				sw		= new StringWriter();

				// Decryption happens while reading, so a wrong key or damaged data fails here and
				// the empty catch leaves ret null.
				sw.Write( sr.ReadToEnd() );

				ret		= sw.ToString();

			} catch {
			} finally {
				if( sw != null )
					sw.Dispose();
				if( sr != null )
					sr.Dispose();

				if( cst != null ) {
					cst.Close();
				}

				if( tdsp != null ) {
					tdsp.Clear();
				}
			}
			
			return ret;
		} // end of DecryptDataToString
	}
} // end of namespace Engine.Utility
