using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;

namespace OpenSunTracker.RestClient.Extensions
{
    /// <summary>
    /// Helpers for reading a web response into text.
    /// </summary>
    public static class StreamExtensions
    {

        #region ReadMethods
        /// <summary>
        /// Reads the whole body as UTF-8 and closes both the reader and the response, so the
        /// response can't be read again.
        /// </summary>
        public static string ReadAllText(this WebResponse response)
        {
            var stream = response.GetResponseStream();
            // Pipe the stream to a higher level stream reader with the required encoding format.
            var encoding = Encoding.GetEncoding("utf-8");
            var readStream = new StreamReader(stream, encoding);
            char[] read = new Char[256];
            var str = new StringBuilder();

            try
            {
                // Read 256 charcters at a time.    
                int count = readStream.Read(read, 0, 256);

                // Read returns zero only at the end of the stream, so partial reads just go round the
                // loop again.
                while (count > 0)
                {
                    str.Append(read, 0, count);
                    count = readStream.Read(read, 0, 256);
                }

                System.Console.WriteLine("");
            }
            finally
            {
                // Release the resources of stream object.
                readStream.Close();

                // Release the resources of response object.
                response.Close();
            }

            return str.ToString();
        }
        #endregion
    }
}
