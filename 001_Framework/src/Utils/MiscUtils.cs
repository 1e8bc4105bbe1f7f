/*
 * Hashes a string's UTF-8 bytes with MD5 and returns 32 lowercase hex characters.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Framework.Utils
{
    public static class MiscUtils
    {
        public static string MD5String(string s)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s)));
        }
    }
}
