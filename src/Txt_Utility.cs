/*
 * Small text helpers: whole seconds since the Unix epoch, a lowercase hex MD5 digest of a UTF-8
 * string, and a loose check on email shape.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace GameSDK_QuabeVia
{
    public static class Txt_Utility
    {
        static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Unix 時間(秒)
        /// </summary>
        public static string GetTimeStamp(DateTime _time)
        {
            // Converting to UTC first makes a local and a UTC DateTime for the same instant give
            // equal seconds; the long cast drops any fraction of a second.
            return ((long)(_time.ToUniversalTime() - UNIX_EPOCH).TotalSeconds).ToString();
        }

        /// <summary>
        /// MD5 (UTF-8), 32 位小寫 hex
        /// </summary>
        public static string SetHash_Md5(string _str)
        {
            StringBuilder hash = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                // Each of the 16 digest bytes becomes two lowercase hex digits, so the result is
                // always 32 characters.
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(_str)))
                    hash.Append(b.ToString("x2"));
            }

            return hash.ToString();
        }

        public static bool Is_Email(string _email)
        {
            // This needs exactly one @, no whitespace, and a dot after the @ with text on both
            // sides; a null input makes Regex.IsMatch throw.
            return Regex.IsMatch(_email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
