/*
 * Holds an RSA object built from imported key parameters, plus byte helpers that frame data with a
 * trailing length. Encrypt appends the data's length as 4 little-endian bytes, and Decrypt reads
 * that length back to cut out the payload. The two must stay in step on the 4-byte format written
 * by intToByte and read by bytesToInt.
 */
using System;

namespace Destiny.Framework
{
    public class RSAWrapper
    {
        System.Security.Cryptography.RSA m_rsaObj;


        /// <summary>
        /// Free-form label; the class itself never reads it.
        /// </summary>
        public string Tag;
        public RSAWrapper(byte[] exponent, byte[] modulus)
        {
            m_rsaObj = System.Security.Cryptography.RSA.Create();
            // Only exponent and modulus are imported here, which makes a public key.
            System.Security.Cryptography.RSAParameters param = new System.Security.Cryptography.RSAParameters();
            param.Exponent = exponent;
            param.Modulus = modulus;
            m_rsaObj.ImportParameters(param);
        }

        public RSAWrapper(byte[] exponent, byte[] modulus, byte[] D)
        {
            m_rsaObj = System.Security.Cryptography.RSA.Create();
            System.Security.Cryptography.RSAParameters param = new System.Security.Cryptography.RSAParameters();
            param.Exponent = exponent;
            param.Modulus = modulus;
            param.D = D;
            m_rsaObj.ImportParameters(param);
        }

        public byte[] Encrypt(byte[] data)
        {
            var lenBuffer = intToByte(data.Length);
            int newArrayLength = data.Length + lenBuffer.Length;
            byte[] newArray = new byte[newArrayLength];
            Array.Copy(data, 0, newArray, 0, data.Length);
            // Example: data {7, 8, 9} becomes {7, 8, 9, 3, 0, 0, 0}.
            Array.Copy(lenBuffer, 0, newArray, data.Length, lenBuffer.Length);
            return newArray;
        }

        public byte[] Decrypt(byte[] data)
        {
            if (data.Length > 4)
            {
                // The length comes from the last 4 bytes, and the payload is the length bytes just
                // before them; any bytes before offset are ignored. A buffer of 4 bytes or fewer,
                // or a length longer than the data, ends in the exception.
                int length = bytesToInt(data, data.Length - 4);
                int offset = data.Length - 4 - length;
                if (offset >= 0)
                {
                    byte[] array = new byte[length];
                    Array.Copy(data, offset, array, 0, length);
                    return array;
                }
            }
            throw new Exception("decrypt failed!");
        }

        public static byte[] intToByte(int i)
        {
            byte[] abyte0 = new byte[4];
            abyte0[0] = (byte)(0x000000FF & i); //低位到高位
            abyte0[1] = (byte)((0x0000FF00 & i) >> 8);
            abyte0[2] = (byte)((0x00FF0000 & i) >> 16);
            // The long mask keeps the top byte correct for negative values; 258 gives {2, 1, 0,
            // 0}.
            abyte0[3] = (byte)((0xFF000000L & i) >> 24);
            return abyte0;
        }

        public static int bytesToInt(byte[] bytes, int offset = 0)
        {
            // Reads 4 bytes little-endian from offset, so offset+3 must lie inside the array.
            int addr = bytes[offset] & 0xFF;
            addr |= ((bytes[offset + 1] << 8) & 0xFF00);
            addr |= ((bytes[offset + 2] << 16) & 0xFF0000);
            addr |= (int)((bytes[offset + 3] << 24) & 0xFF000000L);
            return addr;
        }

    }
}
