using System;
using System.Text;

namespace ZALTARA.Classes
{
    public class clsEncryptDecrypt
    {
        // The text's bytes in the given encoding, as hex (how the accounts server takes user names and passwords).
        public static string Convert_StringvalueToHexvalue(string text, Encoding encoding)
        {
            // Gives two uppercase hex digits per byte with no separators: "Ab" in UTF-8 gives
            // "4162".
            return BitConverter.ToString(encoding.GetBytes(text)).Replace("-", "");
        }
    }
}
