/*
 * Computes a file's MD5 digest as a 32-character lowercase hex string. The file is read through a
 * stream, two hex digits per digest byte.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace GalnoRex.Model
{
    public class Md5
    {
        public static string GetHash(string pathSrc)
        {
            StringBuilder sb = new StringBuilder();
            MD5 md5Instance = MD5.Create();
            using (var stream = File.OpenRead(pathSrc))
            {
                foreach (byte b in md5Instance.ComputeHash(stream))
                    sb.Append(b.ToString("x2").ToLower());
            }
            return sb.ToString();
        }
    }
}
