using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    /// <summary>
    /// Helpers shared by the logic classes: password decryption, input checks, quoting and the settings XML.
    /// </summary>
    public static class DBCommon
    {
        /// <summary>The settings XML that ships beside the library.</summary>
        public static readonly string SettingFile = Path.Combine(AppContext.BaseDirectory, "AsDBSetting.xml");

        // 3DES key and IV of the stored passwords
        internal static readonly byte[] TDesKey = Encoding.ASCII.GetBytes("LorvolinAsxAsDBTDesKey24");
        internal static readonly byte[] TDesIV = Encoding.ASCII.GetBytes("AsDBTDes");

        /// <summary>Decrypts Base64 3DES text; throws on text that isn't.</summary>
        public static void TDesToString(string encrypted, out string plain)
        {
            using (TripleDES tdes = TripleDES.Create())
            using (ICryptoTransform decryptor = tdes.CreateDecryptor(TDesKey, TDesIV))
            {
                byte[] data = Convert.FromBase64String(encrypted);
                plain = Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>0 when the text's length is within [minLength, maxLength], else 1.</summary>
        public static int InputCheck(string value, int maxLength, int minLength)
        {
            int length = value == null ? 0 : value.Length;
            return (length < minLength || length > maxLength) ? 1 : 0;
        }

        /// <summary>0 when the value is at least min, else 1.</summary>
        public static int InputCheck(int value, int min)
        {
            return value < min ? 1 : 0;
        }

        /// <summary>Doubles the single quotes of a text.</summary>
        public static string ConvertSingleQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>The int value of setting keys[index] in the settings XML.</summary>
        public static int GetIntValueFromXml(string[] keys, int index)
        {
            return GetIntValueFromXml(keys[index]);
        }

        internal static int GetIntValueFromXml(string key)
        {
            XElement element = XDocument.Load(SettingFile).Root.Element(key);
            if (element == null)
            {
                throw new ArgumentException("no setting " + key, "key");
            }
            return int.Parse(element.Value.Trim());
        }
    }
}

namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>The system's constants, read from the settings XML.</summary>
    public class ConstantManager
    {
        private static readonly ConstantManager _instance = new ConstantManager();

        public static ConstantManager Instance
        {
            get { return _instance; }
        }

        public int GetAsInt(string name)
        {
            return Lorvolin.Bus.Asx.Logic.AsDB.DBCommon.GetIntValueFromXml(name);
        }
    }
}
