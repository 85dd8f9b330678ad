/*
 * Encrypts and decrypts byte arrays, either through the Windows data protection calls in crypt32
 * or, when bUseDPAPI is false, with TripleDES keyed by the entropy string. ProtectData validates
 * its input, copies the clear text and entropy into unmanaged DATA_BLOBs and encrypts by the
 * chosen route. It then frees the unmanaged memory and can wrap the result as UTF-16 bytes of a
 * Base64 string. UnProtectData undoes this and needs the same bUseDPAPI, entropy and CipherFormat
 * that produced the cipher text. Both return null instead of throwing on empty input or any
 * failure.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;

namespace GALVETIX.Common.Utils
{
   public class DPAPI
   {
      /// <summary>
      /// Only UIForbidden and VerifyProtection are passed below. The PromptOn and PromptStrong
      /// values belong in the prompt struct's dwPromptFlags and the others in dwFlags, which is why
      /// values such as 0x1 and 0x8 repeat.
      /// </summary>
      public const int PromptOnProtect   = 0x2;
      public const int PromptOnUnprotect = 0x1;
      public const int UIForbidden = 0x1;
      public const int LocalMachine = 0x4;
      public const int PromptStrong = 0x8;
      public const int Audit = 0x10;
      public const int VerifyProtection = 0x40;
      public const int CredSync = 0x8;
      public const int NoRecovery = 0x20;

      #region PInvoke Stuff
      #region DllImports
      /// <summary>
      /// Declares the native entry points and the structures they take; the sequential layouts
      /// marshal fields in their declared order.
      /// </summary>
      internal class PInvoke
      {
         [DllImport( "crypt32", EntryPoint = "CryptProtectData",
            ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true )]
         public static extern bool CryptProtectData(
            ref DATA_BLOB dataIn,
            string szDataDescr,
            ref DATA_BLOB optionalEntropy,
            IntPtr pvReserved,
            ref CRYPTPROTECT_PROMPTSTRUCT pPromptStruct,
            int dwFlags,
            ref DATA_BLOB pDataOut );

         /// <summary>
         /// ppszDataDescr is passed as null below, so the stored description is never read back.
         /// </summary>
         [DllImport( "crypt32", EntryPoint = "CryptUnprotectData",
            ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true )]
         public static extern bool CryptUnprotectData(
            ref DATA_BLOB dataIn,
            StringBuilder ppszDataDescr,
            ref DATA_BLOB optionalEntropy,
            IntPtr pvReserved,
            ref CRYPTPROTECT_PROMPTSTRUCT pPromptStruct,
            int dwFlags,
            ref DATA_BLOB pDataOut );

         /// <summary>
         /// Frees the output buffer that CryptProtectData and CryptUnprotectData allocate; the
         /// input buffers come from AllocHGlobal and are freed with FreeHGlobal instead.
         /// </summary>
         [DllImport( "kernel32", EntryPoint = "LocalFree" )]
         public extern static IntPtr LocalFree( IntPtr hMem );
      #endregion

         #region PInvoke Structures & Flag Declarations
         /// <summary>
         /// cbData is the byte count of the unmanaged buffer at pbData.
         /// </summary>
         [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
         public struct DATA_BLOB
         {
            public int cbData;
            public IntPtr pbData;
         }
         /// <summary>
         /// cbSize must hold the marshaled size of this struct, which callers set with
         /// Marshal.SizeOf.
         /// </summary>
         [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
         public struct CRYPTPROTECT_PROMPTSTRUCT
         {
            public int cbSize;
            public int dwPromptFlags;
            public IntPtr hwndApp;
            public string szPrompt;
         }
         #endregion

         public static IntPtr NullPtr = ( (IntPtr) ( 0 ) );
      }
      #endregion

      #region Public constructs
      /// <summary>
      /// Base64 means the cipher bytes are the UTF-16 encoding of a Base64 string rather than raw
      /// cipher output.
      /// </summary>
      public enum CipherFormat
      {
         Base64,
         Binary 
      }

      #region wrapper methods
      /// <summary>
      /// The description comes from the current time and is stored only by the DPAPI route; the
      /// result is in Base64 format.
      /// </summary>
      public static byte[] ProtectData( bool bUseDPAPI, byte[] p_clearText, string p_entropy )
      {
         return ProtectData( bUseDPAPI, p_clearText, p_entropy, DateTime.Now.ToString(), CipherFormat.Base64 );
      }

      public static byte[] ProtectData( bool bUseDPAPI, byte[] p_clearText, string p_entropy, string p_description, CipherFormat p_format )
      {
         return protectData( bUseDPAPI, p_clearText, p_entropy, p_description, p_format );
      }
      #endregion

      /// <summary>
      /// Returns null for a null or empty clear text or entropy and for any exception, so callers
      /// cannot tell failure causes apart.
      /// </summary>
      private static byte[] protectData( bool bUseDPAPI, byte[] p_clearText, string p_entropy, string p_description, CipherFormat p_format )
      {
         byte[] retVal = null;
         byte[] encBytesArray = null;

         byte[] clearTextBytes = null;
         byte[] entropyBytes = null;
         #region input validation
         try
         {
            if ( p_clearText != null && p_clearText.Length > 0 )
               clearTextBytes = p_clearText;
            else
               return retVal;

            // Entropy becomes UTF-16 bytes, two per character. In the TripleDES route these bytes
            // are both key and IV. A TripleDES key must be 16 or 24 bytes (8 or 12 characters),
            // and other lengths make CreateEncryptor throw, which ends in null.
            if ( p_entropy != null && p_entropy.Length > 0 )
               entropyBytes = Encoding.Unicode.GetBytes( p_entropy );
            else
               return retVal;
         }
         catch
         {
            return retVal;
         }
         #endregion

         #region initialization
         PInvoke.DATA_BLOB dinp_clearText, dinp_entropy, dpinp_encText;
         PInvoke.CRYPTPROTECT_PROMPTSTRUCT dprompt;
         // Unmanaged copies are made for both routes, and the finally block below frees them.
         try
         {
            // Create pseudo DATA_BLOB.
            dinp_clearText = new PInvoke.DATA_BLOB();
            dinp_clearText.cbData = clearTextBytes.Length;
            dinp_clearText.pbData = Marshal.AllocHGlobal( dinp_clearText.cbData );
            Marshal.Copy( clearTextBytes, 0, dinp_clearText.pbData, dinp_clearText.cbData );

            dinp_entropy = new PInvoke.DATA_BLOB();
            dinp_entropy.cbData = entropyBytes.Length;
            dinp_entropy.pbData = Marshal.AllocHGlobal( dinp_entropy.cbData );
            Marshal.Copy( entropyBytes, 0, dinp_entropy.pbData, dinp_entropy.cbData );

            dprompt = new PInvoke.CRYPTPROTECT_PROMPTSTRUCT();
            dprompt.cbSize = Marshal.SizeOf( typeof( PInvoke.CRYPTPROTECT_PROMPTSTRUCT ) );
            dprompt.dwPromptFlags = 0;
            dprompt.hwndApp = PInvoke.NullPtr;
            dprompt.szPrompt = null;

            // Left empty for CryptProtectData to fill; in the TripleDES route its pointer stays
            // zero.
            dpinp_encText = new PInvoke.DATA_BLOB();
         }
         catch
         {
            return retVal;
         }
         #endregion

         #region encryption
         try
         {
            if( bUseDPAPI == false )
            {
               using ( var ms = new MemoryStream() )
               {
                  var tdes = new TripleDESCryptoServiceProvider();
                  var cs = new CryptoStream( ms, tdes.CreateEncryptor( entropyBytes, entropyBytes ), CryptoStreamMode.Write );
                  cs.Write( p_clearText, 0, p_clearText.Length );
                  // FlushFinalBlock writes the padded last block, so it must run before ms.ToArray
                  // or the output would lack that block.
                  cs.FlushFinalBlock();
                  encBytesArray = ms.ToArray();
                  cs.Close();
                  ms.Close();
               }
            }
            else
            {
               // UIForbidden keeps the call from showing any prompt. A false return leaves
               // encBytesArray null, so the method returns null.
               if( PInvoke.CryptProtectData( ref dinp_clearText, p_description, ref dinp_entropy, PInvoke.NullPtr, ref dprompt, UIForbidden, ref dpinp_encText ) )
               {
                  encBytesArray = new byte[dpinp_encText.cbData];
                  // Copy out of the native buffer now, because the finally block frees it.
                  Marshal.Copy( dpinp_encText.pbData, encBytesArray, 0, dpinp_encText.cbData );
               }
            }
         }
         catch( Exception )
         {
         }
            #endregion

         finally
         {
            // Runs whether encryption succeeded, failed or threw, since the catch above swallows
            // every exception.
            PInvoke.LocalFree( dpinp_encText.pbData );
            Marshal.FreeHGlobal( dinp_clearText.pbData );
            Marshal.FreeHGlobal( dinp_entropy.pbData );
         }
         if( encBytesArray != null )
         {
            if( p_format == CipherFormat.Base64 )
            {
               // E.g. 16 cipher bytes give a 24-character Base64 string and 48 returned bytes.
               retVal = Encoding.Unicode.GetBytes( Convert.ToBase64String( encBytesArray ) );
            }
            else
            {
               retVal = encBytesArray;
            }
         }

         return retVal;
      }

      /// <summary>
      /// Mirrors protectData: bUseDPAPI, entropy and p_format must match the values used to protect
      /// in order to recover the clear text.
      /// </summary>
      public static byte[] UnProtectData( bool bUseDPAPI, byte[] p_cipherText, string p_entropy, CipherFormat p_format )
      {
         byte[] retVal = null;
         byte[] decByteArray = null;

         byte[] cipherTextBytes = null;
         byte[] entropyBytes = null;
         #region input validation
         try
         {
            if ( p_cipherText != null && p_cipherText.Length > 0 )
            {
               if( p_format == CipherFormat.Base64 )
               {
                  // Undoes the Base64 wrapping; bytes that are not UTF-16 Base64 throw here and
                  // yield null.
                  cipherTextBytes = Convert.FromBase64String( Encoding.Unicode.GetString ( p_cipherText ) );
               }
               else
               {
                  cipherTextBytes = p_cipherText;
               }
            }
            else
               return retVal;

            if( p_entropy != null && p_entropy.Length > 0 )
               entropyBytes = Encoding.Unicode.GetBytes( p_entropy );
            else
               return retVal;
         }
         catch
         {
            return retVal;
         }
         #endregion

         #region initialization
         PInvoke.DATA_BLOB dinp_cipherText, dinp_entropy, doup_clearText;
         PInvoke.CRYPTPROTECT_PROMPTSTRUCT dprompt;
         try
         {
            // Create pseudo DATA_BLOB.
            dinp_cipherText = new PInvoke.DATA_BLOB();
            dinp_cipherText.cbData = cipherTextBytes.Length;
            dinp_cipherText.pbData = Marshal.AllocHGlobal( dinp_cipherText.cbData );
            Marshal.Copy( cipherTextBytes, 0, dinp_cipherText.pbData, dinp_cipherText.cbData );

            dinp_entropy = new PInvoke.DATA_BLOB();
            dinp_entropy.cbData = entropyBytes.Length;
            dinp_entropy.pbData = Marshal.AllocHGlobal( dinp_entropy.cbData );
            Marshal.Copy( entropyBytes, 0, dinp_entropy.pbData, dinp_entropy.cbData );

            dprompt = new PInvoke.CRYPTPROTECT_PROMPTSTRUCT();
            dprompt.cbSize = Marshal.SizeOf( typeof( PInvoke.CRYPTPROTECT_PROMPTSTRUCT ) );
            dprompt.dwPromptFlags = 0;
            dprompt.hwndApp = PInvoke.NullPtr;
            dprompt.szPrompt = null;

            doup_clearText = new PInvoke.DATA_BLOB();
         }
         catch
         {
            return retVal;
         }
         #endregion

         #region decryption
         try
         {
            if( bUseDPAPI == false )
            {
               using ( var ms = new MemoryStream( cipherTextBytes ) )
               {
                  var tdes = new TripleDESCryptoServiceProvider();
                  var cs = new CryptoStream( ms, tdes.CreateDecryptor( entropyBytes, entropyBytes ), CryptoStreamMode.Read );
                  // The cipher length bounds the plain text, since decryption only removes
                  // padding. E.g. 16 cipher bytes holding 5 plain bytes leave a 5-byte array after
                  // trimming to the count Read returns.
                  var buff = new byte[cipherTextBytes.Length];
                  var read = cs.Read( buff, 0, buff.Length );
                  decByteArray = new byte[read];
                  Array.Copy( buff, 0, decByteArray, 0, read );
                  cs.Close();
                  ms.Close();
               }
            }
            else
            {
               // UIForbidden | VerifyProtection is 0x41, and no description is requested.
               if ( PInvoke.CryptUnprotectData( ref dinp_cipherText, null, ref dinp_entropy, PInvoke.NullPtr, ref dprompt, UIForbidden | VerifyProtection, ref doup_clearText ) )
               {
                  decByteArray = new byte[doup_clearText.cbData];
                  Marshal.Copy( doup_clearText.pbData, decByteArray, 0, doup_clearText.cbData );
               }
            }
         }
         catch( Exception )
         {
         }
         #endregion

         finally
         {
            // Same cleanup as in protectData: the native output goes through LocalFree and the
            // code's own copies through FreeHGlobal.
            PInvoke.LocalFree( doup_clearText.pbData );
            Marshal.FreeHGlobal( dinp_cipherText.pbData );
            Marshal.FreeHGlobal( dinp_entropy.pbData );
         }
         if( decByteArray != null )
         {
            retVal = decByteArray;
         }

         return retVal;
      }
      #endregion
   }
}
