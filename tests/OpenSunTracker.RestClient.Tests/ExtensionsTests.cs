/*
 * Checks that the RestClient extension methods carry an object through unchanged. One test sends a
 * SunPosition by a write request and by a read request to a loopback HttpListener that echoes each
 * body. The other test writes a list of log entries to XML and parses it back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using OpenSunTracker.RestClient;
using OpenSunTracker.RestClient.Extensions;
using Xunit;

namespace OpenSunTracker.RestClient.Tests
{
    public class ExtensionsTests
    {
        [Fact]
        public async Task WriteAndReadRequests_SendTheObjectWhole()
        {
            // Borrows the free-port helper from the client tests so the echo listener gets its own
            // loopback prefix; an HttpListener prefix needs the trailing slash.
            var url = "http://127.0.0.1:" + OpenSunTrackerClientTests.FreePort() + "/";
            var sent = new SunPosition { Timestamp = "2026-12-13 12:00:00", Azimut = 180.5, Elevation = 20.25 };
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // echoes each request's body
                var echo = Task.Run(() =>
                {
                    // Exactly two requests are served, one for each call below, so the task ends
                    // once both have been echoed.
                    for (int i = 0; i < 2; i++)
                    {
                        var context = listener.GetContext();
                        context.Request.InputStream.CopyTo(context.Response.OutputStream);
                        context.Response.Close();
                    }
                });

                // Each call gets back the bytes it sent, so equal ToString forms show the object
                // survived being written and parsed, once by PUT and once by the read request that
                // carries the object.
                var written = RestExtensions.Try2ConvertResponse<SunPosition>(url.ExecuteWriteRequest("PUT", sent));
                var read = RestExtensions.Try2ConvertResponse<SunPosition>(RestExtensions.ExecuteReadRequest(url, sent));
                // Awaiting only after both calls lets an exception thrown in the echo task fail
                // the test.
                await echo;

                foreach (var back in new[] { written, read })
                {
                    Assert.Equal(sent.ToString(), back.ToString());
                }
            }
        }

        [Fact]
        public void ToTypesFromXmlString_ReadsBackAWrittenList()
        {
            var logs = new List<LogEntry>
            {
                new LogEntry { Title = "/motor/init", PublicationDate = "Sun, 13 Dec 2026 12:00:00 GMT" },
                new LogEntry { Title = "started", PublicationDate = "Sun, 13 Dec 2026 11:00:00 GMT" },
            };

            // The two entries are written to XML and parsed back as a list; the comparison is by
            // ToString and in sequence, so their order must also survive.
            var back = logs.ToXmlString().ToTypesFromXmlString<LogEntry>();

            Assert.Equal(logs.Select(l => l.ToString()), back.Select(l => l.ToString()));
        }
    }
}
