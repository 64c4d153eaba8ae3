/*
 * Hashing, random key generation, symmetric encryption and compact number encoding helpers. The
 * object-level helpers (MD5<T>, Encrypt<T>, Decrypt<T>) first turn a value into bytes with
 * SerializationHelper, then pass them to the byte-level MD5Encrypt or AESEncrypt/AESDecrypt.
 * Encrypt and decrypt must therefore use the same key, salt and serialized type. Text becomes
 * bytes through a different encoding per method: UTF-16 in Encrypt, UTF-8 in MD5Text and the AES
 * salt, ASCII in HMACSHA1 and the TripleDES pair. Hex output is uppercase throughout.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
namespace Destiny.Framework
{
    /// <summary>
    /// 用于加密和解密的帮助类
    /// </summary>
    public static class EncryptHelper
    {
        private static List<char> tinyEncryptList = new List<char>() { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };

        /// <summary>
        /// 创建一个随机的salt
        /// </summary>
        /// <returns>密码盐值</returns>
        public static string CreatePasswordSalt()
        {
            // Eight random bytes encode to a 12-character Base64 string ending in one '='.
            var numArray = new byte[8];
            var rngCryptoServiceProvider = new RNGCryptoServiceProvider();
            rngCryptoServiceProvider.GetBytes(numArray);
            return System.Convert.ToBase64String(numArray);
        }

        /// <summary>
        /// 使用加密算法进行md5
        /// </summary>
        /// <param name="cleanString"></param>
        /// <returns></returns>
        public static string Encrypt(string cleanString, string salt)
        {
            // A null or empty salt is treated as no salt; a null cleanString still throws on Trim.
            if (String.IsNullOrEmpty(salt))
            {
                salt = string.Empty;
            }
            var algorithm = HashAlgorithm.Create("MD5");
            var encoding = Encoding.Unicode;
            // The salt is lowercased and trimmed and the text trimmed before hashing, so " Abc"
            // and "Abc", or salts "XY" and "xy", give the same result.
            var bytes = encoding.GetBytes(salt.ToLower().Trim() + cleanString.Trim());
            var array = algorithm.ComputeHash(bytes);
            // BitConverter gives 16 uppercase hex pairs joined by hyphens, 47 characters, unlike
            // the unhyphenated output of MD5Encrypt.
            return BitConverter.ToString(array);
        }

        /// <summary>
        /// MD5加密
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <param name="encryptkey"></param>
        /// <returns></returns>
        public static string MD5<T>(T data, string encryptKey) where T : IEncryptData
        {
            // The key is stored on data before it is serialized and hashed; for a reference type
            // the caller's object keeps the key afterwards.
            data.EncryptKey = encryptKey;
            return MD5<T>(data);
        }

        public static string MD5<T>(T data)
        {
            var buffer = SerializationHelper.Serialize<T>(data);
            return MD5Encrypt(buffer);
        }

        /// <summary>
        /// 32位小写
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string MD5Text(string text, bool is32bit = true)
        {
            return MD5Encrypt(Encoding.UTF8.GetBytes(text), is32bit);
        }

        private static string MD5Encrypt(byte[] data, bool is32bit = true)
        {
            //转换成字符串，并取消- 
            var sb = new StringBuilder();
            // Full digest: 16 bytes as 32 uppercase hex characters.
            if (is32bit)
            {
                var md5 = System.Security.Cryptography.MD5.Create();
                var s = md5.ComputeHash(data);
                for (int i = 0; i < s.Length; i++)
                {
                    sb.Append(s[i].ToString("X2"));
                }

                return sb.ToString();
            }
            else
            {
                var md5 = new MD5CryptoServiceProvider();
                var s = md5.ComputeHash(data);
                // Short form: digest bytes 4 through 11, which give 16 hex characters once the
                // hyphens are removed.
                sb.Append(BitConverter.ToString(s, 4, 8)); //位数由后面两个参数控制
                return sb.Replace("-", string.Empty).ToString();
            }


        
        }

        public static byte[] HMACSHA1(string content, string key)
        {
            var hmacsha1 = new HMACSHA1();
            // Key and content are ASCII-encoded, so non-ASCII characters become '?' before
            // hashing.
            hmacsha1.Key = Encoding.ASCII.GetBytes(key);

            var cs = new CryptoStream(System.IO.Stream.Null, hmacsha1, CryptoStreamMode.Write);
            var bytes = Encoding.ASCII.GetBytes(content);
            cs.Write(bytes, 0, bytes.Length);
            // Closing the CryptoStream pushes the final block through the HMAC, and that is what
            // fills Hash, so Hash must be read only after Close. The result is 20 bytes.
            cs.Close();

            return hmacsha1.Hash;
        }

        /// <summary>
        /// 将一个数字压缩成36进制字符串
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string TinyEncrypt(int index)
        {
            // Zero maps to "-". The sign is dropped, so n and -n encode alike, and Math.Abs throws
            // OverflowException for int.MinValue.
            if (index == 0)
            {
                return "-";
            }
            index = Math.Abs(index);
            int i = tinyEncryptList.Count;
            int x = 0;
            StringBuilder sb = new StringBuilder();
            // Emits the least significant digit first while the value exceeds 34, then writes the
            // remaining value 1..34 as list[value-1]. Example: 35 yields '1' with 1 left, then
            // '0', giving "10"; 34 skips the loop and gives "Z".
            while (index > i)
            {
                x = index % i;
                sb.Append(tinyEncryptList[x]);
                index = (index - x) / i;
            }
            sb.Append(tinyEncryptList[index - 1]);
            return sb.ToString();
        }

        public static string GetMachinekey()
        {
            // 64 and 32 random bytes give 128 and 64 hex characters for the machineKey element's
            // validationKey and decryptionKey.
            string validationKey = GetRandomKey(64);
            string decryptionKey = GetRandomKey(32);

            string machineKey = string.Format("<machineKey validationKey=\"{0}\" decryptionKey=\"{1}\" validation=\"SHA1\" decryption=\"AES\"/>",
                                                     validationKey, decryptionKey);
            return machineKey;
        }
        private static string GetRandomKey(int bytelength)
        {
            // Returns bytelength random bytes as uppercase hex, two characters per byte.
            int resultLen = bytelength * 2;

            byte[] buff = new byte[resultLen / 2];
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            rng.GetBytes(buff);

            StringBuilder sb = new StringBuilder(resultLen);

            for (int i = 0; i < buff.Length; i++)
            {
                sb.Append(string.Format("{0:X2}", buff[i]));
            }
            return sb.ToString();
        }

        public static string DES3Encrypt(string data, string key)
        {
            TripleDESCryptoServiceProvider des3 = new TripleDESCryptoServiceProvider();
            // The ASCII key must be 16 or 24 bytes, the sizes TripleDES accepts, or the Key setter
            // throws; ECB mode needs no IV.
            des3.Key = System.Text.Encoding.ASCII.GetBytes(key);
            des3.Mode = CipherMode.ECB;
            des3.Padding = PaddingMode.PKCS7;

            ICryptoTransform ct = des3.CreateEncryptor();
            byte[] input = Encoding.ASCII.GetBytes(data);
            return Convert.ToBase64String(ct.TransformFinalBlock(input, 0, input.Length));
        }
        public static string DES3Decrypt(string data, string key)
        {
            TripleDESCryptoServiceProvider des3 = new TripleDESCryptoServiceProvider();
            des3.Key = System.Text.Encoding.ASCII.GetBytes(key);
            des3.Mode = CipherMode.ECB;
            des3.Padding = PaddingMode.PKCS7;

            ICryptoTransform ct = des3.CreateDecryptor();
            string strResult = string.Empty;

            // Bad Base64, a wrong key or broken padding all yield an empty string instead of an
            // exception. Key errors from the setter above are outside the try and still throw.
            try
            {
                byte[] input = Convert.FromBase64String(data);
                strResult = Encoding.ASCII.GetString(ct.TransformFinalBlock(input, 0, input.Length));
            }
            catch (System.Exception)
            {
            }

            return strResult;
        }

        public static byte[] AESEncrypt(byte[] data, string keyString, string saltString)
        {
            var aesSalt = Encoding.UTF8.GetBytes(saltString);
            var aesAlg = new AesManaged();

            // PBKDF2 derives key material from the password and the UTF-8 salt; a salt shorter
            // than 8 bytes makes the constructor throw.
            var aesPbkdf2 = new Rfc2898DeriveBytes(keyString, aesSalt);
            // For AES these are a 128-bit block and a 256-bit key. Key and IV are drawn one after
            // the other from the same derived stream, so a given password and salt always produce
            // the same pair.
            aesAlg.BlockSize = aesAlg.LegalBlockSizes[0].MaxSize;
            aesAlg.KeySize = aesAlg.LegalKeySizes[0].MaxSize;
            aesAlg.Key = aesPbkdf2.GetBytes(aesAlg.KeySize / 8);
            aesAlg.IV = aesPbkdf2.GetBytes(aesAlg.BlockSize / 8);
            var encryptor = aesAlg.CreateEncryptor();
            byte[] encrypted;
            using (var msEncrypt = new System.IO.MemoryStream())
            {
                var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
                csEncrypt.Write(data, 0, data.Length);
                // Close writes the final padded block into the MemoryStream, so ToArray must come
                // after it.
                csEncrypt.Close();
                encrypted = msEncrypt.ToArray();
            }
            return encrypted;
        }
        
        public static byte[] AESDecrypt(byte[] encryptBytes, string keyString, string saltString)
        {
            var aesSalt = Encoding.UTF8.GetBytes(saltString);
            var aesAlg = new AesManaged();

            // Same derivation as AESEncrypt, so only the identical password and salt rebuild the
            // key and IV.
            var aesPbkdf2 = new Rfc2898DeriveBytes(keyString, aesSalt);
            aesAlg.BlockSize = aesAlg.LegalBlockSizes[0].MaxSize;
            aesAlg.KeySize = aesAlg.LegalKeySizes[0].MaxSize;
            aesAlg.Key = aesPbkdf2.GetBytes(aesAlg.KeySize / 8);
            aesAlg.IV = aesPbkdf2.GetBytes(aesAlg.BlockSize / 8);
            var decryptor = aesAlg.CreateDecryptor();

            byte[] decrypted;
            using (var msDecrypt = new System.IO.MemoryStream())
            {

                var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);
                csDecrypt.Write(encryptBytes, 0, encryptBytes.Length);
                // Closing removes the padding; a wrong key or corrupt input usually throws here.
                csDecrypt.Close();
                decrypted = msDecrypt.ToArray();
            }
            return decrypted;
        }

        public static byte[] Encrypt<T>(this T t, string encryptKey, string salt)
        {
            var buffer = SerializationHelper.Serialize<T>(t);
            var data = AESEncrypt(buffer, encryptKey, salt);
            return data;
        }
        public static T Decrypt<T>(this byte[] encryptData, string encryptKey, string salt)
        {
            byte[] buffer;
            try
            {
                buffer = AESDecrypt(encryptData, encryptKey, salt);
                return SerializationHelper.Deserialize<T>(buffer);
            }
            catch
            {
                // Any failure in decryption or deserialization is swallowed and returns
                // default(T), which is null for reference types. A caller therefore can't tell bad
                // input from a stored default.
                return default(T);
            }
        }
    }
}
