/*
 * Builds a "Shared publicKey:signature" authorization value. The signature is a Base64
 * HMAC-SHA256, keyed by the private key, over the public key, HTTP verb, current Unix time in
 * seconds and URI path. The time used is handed back through utcDate so the caller can send the
 * same instant.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace mellarel
{
    public static class AuthGenerator
    {
        /// <summary>
        /// Calculates a signature using a HMAC SHA-256 hash
        /// </summary>
        /// <returns>Base64 encoded string of HMAC SHA-256 hash</returns>
        public static string GetAuthorizationHeader(string privateKey, string publicKey, string httpVerb, string uriPath, out DateTime utcDate)
        {
            return "Shared" + " " + publicKey + ":" + GenerateSignature(privateKey, publicKey, httpVerb, uriPath, out utcDate);
        }

        private static string GenerateSignature(string privateKey, string publicKey, string httpVerb, string uriPath, out DateTime utcDate)
        {
            long epoch = GetEpoch(out utcDate);
            // The fields are joined with newlines in this fixed order, so any change to the order
            // or the separators changes the signature.
            string data = publicKey + "\n" + httpVerb + "\n" + epoch + "\n" + uriPath;
            byte[] dataByteBuffer = new ASCIIEncoding().GetBytes(data);
            HMAC hash = HMAC.Create();
            hash.HashName = "SHA256";
            hash.Key = new ASCIIEncoding().GetBytes(privateKey);
            byte[] hashByteBuffer = hash.ComputeHash(dataByteBuffer);
            return Convert.ToBase64String(hashByteBuffer);
        }

        private static long GetEpoch(out DateTime utcDate)
        {
            utcDate = DateTime.Now.ToUniversalTime();
            TimeSpan span = (utcDate - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            // Only whole seconds count: a span of 1 day, 2 h, 3 min and 4.7 s gives
            // ((24+2)*60+3)*60+4 = 93784, and the fraction is dropped.
            double totalSecs = (((span.Days * 24 + span.Hours) * 60) + span.Minutes) * 60 + span.Seconds;
            return Convert.ToInt64(totalSecs);
        }
    }
}
