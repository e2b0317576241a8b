using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace mellarel.WS
{
    /// <summary>
    /// WSClient's responses kept under the cache path, one file per request
    /// </summary>
    internal static class WSCache
    {
        private static readonly log4net.ILog log = Logger.GetLog(typeof(WSCache));

        internal static string CachePath { get; set; }

        /// <summary>
        /// Copies the cached response of the request to outStream; false where there is none
        /// </summary>
        internal static bool GetFile(string urlPath, string urlParamString, Stream outStream)
        {
            string filename = GetFilename(urlPath, urlParamString);
            if (filename == null || !File.Exists(filename))
                return false;
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                fs.CopyTo(outStream);
            return true;
        }

        /// <summary>
        /// Keeps the response of the request: all of the stream, wherever it is positioned
        /// </summary>
        internal static void UpdateCache(string urlPath, string urlParamString, Stream response)
        {
            string filename = GetFilename(urlPath, urlParamString);
            if (filename == null || !response.CanSeek)
                return;
            try
            {
                long position = response.Position;
                response.Position = 0;
                using (var fs = new FileStream(filename + ".tmp", FileMode.Create, FileAccess.Write))
                    response.CopyTo(fs);
                response.Position = position;
                File.Copy(filename + ".tmp", filename, true);
                File.Delete(filename + ".tmp");
            }
            catch (IOException ex)
            {
                log.Error(ex.Message + ex.StackTrace);
            }
        }

        private static string GetFilename(string urlPath, string urlParamString)
        {
            if (string.IsNullOrEmpty(CachePath))
                return null;
            using (var sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(urlPath + urlParamString));
                return Path.Combine(CachePath, BitConverter.ToString(hash).Replace("-", "") + ".cache");
            }
        }
    }
}
