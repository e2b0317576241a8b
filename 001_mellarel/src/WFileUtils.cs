/*
 * Provides file helpers for writing generated output: a UTF-8 append extension and a create-only
 * file opener. StreamFileWithLock uses the opener so that an output file that already exists
 * counts as cached and is not rewritten.
 */
using log4net;
using System;
using System.IO;
using System.Text;

namespace mellarel
{
    public static class WFileUtils
    {
        public static void Append(this FileStream fs, string input)
        {
            // GetBytes emits no byte-order mark, so repeated appends make one continuous UTF-8
            // stream.
            byte[] encodedMessage = Encoding.UTF8.GetBytes(input);
            fs.Write(encodedMessage, 0, encodedMessage.Length);
        }

        internal static FileStream GetFileStream(string path)
        {
            FileStream fs = null;
            try
            {
                // CreateNew fails when the file exists; with FileShare.None, no other stream can
                // open the file while it is being written.
                fs = new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.None);
            }
            catch
            {
                if (fs != null) { fs.Close(); }
                // Any failure, including an existing file, gives null instead of an exception.
                return null;
            }
            return fs;
        }

        internal static void RemoveFile(string filename)
        {
            try
            {
                File.Delete(filename);
            }
            catch { }
        }

        internal static void StreamFileWithLock(string outFilename, Action<FileStream> callbackMethod, bool allowCache = true)
        {
            if (!allowCache)
            {
                // With caching off, the old file is removed first so that CreateNew can succeed.
                RemoveFile(outFilename);
            }
            using (var fs = GetFileStream(outFilename))
            {
                if (fs != null && callbackMethod!=null)
                {
                    callbackMethod(fs);
                }
            }
        }
    }//EOC
}//EON
