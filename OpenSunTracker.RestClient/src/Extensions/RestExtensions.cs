/*
 * Provides extension methods over WebRequest for reading and writing. There are helpers to read an
 * RSS feed into LogEntry objects, send a UTF-8 text body or a DataContract-serialized XML body,
 * issue a GET, POST an object, and deserialize a response body. Each request method creates its
 * request and sets the HTTP method before any body is written. The body's length is set before the
 * request stream is opened. Every method returning a WebResponse leaves it open for the caller to
 * read and dispose, for example through ReadAllText.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace OpenSunTracker.RestClient.Extensions
{
    public static class RestExtensions
    {
        #region ReadRss

        /// <summary>
        /// Loads the feed into a DataSet, which turns each repeated XML element into a table, then
        /// maps every row of the "item" table to a LogEntry from its title and pubDate columns. A
        /// feed without any item element has no such table, so the call throws.
        /// </summary>
        public static List<LogEntry> ReadRss(this string uri)
        {
            var req = WebRequest.Create(uri);
            using (var response = req.GetResponse())
            {
                if (response == null)
                    return null;

                var set = new DataSet();
                // With DTDs ignored and no resolver set, the parser fetches no external DTD or
                // entity while reading the response.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (var reader = XmlReader.Create(response.GetResponseStream(), settings))
                {
                    set.ReadXml(reader);
                }

                return set.Tables["item"].AsEnumerable()
                    .Select(row => new LogEntry
                        {
                            Title = row.Field<string>("title"),
                            PublicationDate = row.Field<string>("pubDate"),
                        }).ToList();
            }
        }
        #endregion

        #region "WRITE/CALL Methods"
        public static WebResponse ExecuteWriteRequestString(
            this string uri,
            string httpMethod,
            string content
            )
        {
            var req = WebRequest.Create(uri);
            req.Method = httpMethod;
            // The byte count of the UTF-8 text, not its character count, goes into ContentLength.
            // For example, "°C" is 2 characters but 3 bytes.
            var bytes = Encoding.UTF8.GetBytes(content);
            req.ContentType = "text/plain";
            req.ContentLength = bytes.Length;
            // Closing the stream finishes the upload before GetResponse sends the request and
            // waits for the reply.
            using (var outstream = req.GetRequestStream())
            {
                outstream.Write(bytes, 0, bytes.Length);
            }

            return req.GetResponse();
        }

        public static WebResponse ExecuteWriteRequest<T>(
            this string uri,
            string httpMethod,
            T obj
            )
        {
            var req = WebRequest.Create(uri);
            req.Method = httpMethod;
            // The method must already be set here, because this call opens the request stream and
            // writes the body.
            obj.WriteContent2Request(req);
            return req.GetResponse();
        }


        /// <summary>
        /// Serializes obj for the declared type T into memory first, so the byte count is known
        /// before ContentLength is set and the request stream opened.
        /// </summary>
        public static void WriteContent2Request<T>(this T obj, WebRequest req)
        {
            var ser = new DataContractSerializer(typeof(T));
            var ms = new MemoryStream();
            ser.WriteObject(ms, obj);
            var bytes = ms.ToArray();
            req.ContentType = "text/xml";
            req.ContentLength = bytes.Length;
            using (var os = req.GetRequestStream())
            {
                os.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// This is not an extension method, so call it as
        /// RestExtensions.Try2ConvertResponse&lt;T&gt;(response). It leaves the response open for
        /// the caller.
        /// </summary>
        public static T Try2ConvertResponse<T>(WebResponse response)
        {
            var s = new DataContractSerializer(typeof(T));
            return (T)s.ReadObject(response.GetResponseStream());
        }
        #endregion

        #region "READ-Methods"
        /// <summary>
        /// Sends a plain GET with no body; the caller owns the returned response.
        /// </summary>
        public static WebResponse ExecuteReadRequest(
            this string uri
            )
        {
            var req = WebRequest.Create(uri);
            req.Method = "GET";
            req.ContentType = "text/xml";
            return req.GetResponse();
        }

        /// <summary>
        /// Sends obj as the body of a POST, since the runtime sends no body on a GET.
        /// </summary>
        public static WebResponse ExecuteReadRequest<T>(
            string uri,
            T obj
            )
        {
            var req = WebRequest.Create(uri);
            req.Method = "POST";
            req.ContentType = "text/xml";
            obj.WriteContent2Request(req);
            return req.GetResponse();
        }

        /// <summary>
        /// The overload that takes the object first, with the arguments swapped, so either receiver
        /// form can be used.
        /// </summary>
        public static void WriteContent2Request<T>(this WebRequest req, T obj)
        {
            // Because obj is not a WebRequest, this resolves to the object-first overload instead
            // of calling itself again.
            obj.WriteContent2Request(req);
        }
        #endregion
    }
}
