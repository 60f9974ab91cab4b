/*
 * Runs RestHelper against the in-process stub server from RestServer.Program, started once on a
 * free loopback port. The tests check that a GET and a JSON POST reach its echo route, and that a
 * port with no listener gives empty content.
 */
using System.Net;
using System.Net.Sockets;
using CoreHelper;
using Newtonsoft.Json.Linq;
using RestSharp;
using Xunit;

namespace CoreHelper.Tests
{
    public class RestHelperTests
    {
        static readonly int Port = FreePort();
        /// <summary>
        /// Static initializers run in textual order, so Port is chosen before Server starts
        /// listening on it, the first time this class is used.
        /// </summary>
        static readonly HttpListener Server = RestServer.Program.Start(Port);

        static int FreePort()
        {
            // Binding to port 0 lets the operating system pick an unused port, which is read back
            // from the endpoint before the probe is stopped.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void GetContentReachesTheServer()
        {
            string data;
            Assert.True(RestHelper.ProcessResponse(RestHelper.GetContent("127.0.0.1", Port, "/echo/items").Content, out data));
            JObject echo = JObject.Parse(data);
            Assert.Equal("GET", (string)echo["method"]);
            Assert.Equal("/echo/items", (string)echo["path"]);
        }

        [Fact]
        public void GetPostContentSendsJson()
        {
            string data;
            Assert.True(RestHelper.ProcessResponse(RestHelper.GetPostContent("127.0.0.1", Port, "/echo", "{\"id\":1}").Content, out data));
            JObject echo = JObject.Parse(data);
            Assert.Equal("{\"id\":1}", (string)echo["body"]);
            Assert.Equal("application/json", (string)echo["contentType"]);
        }

        [Fact]
        public void NoServerGivesEmptyContent()
        {
            // A fresh port from FreePort has no listener, so the connection fails; Content is then
            // expected to be "", which ProcessResponse rejects.
            IRestResponse response = RestHelper.GetContent("127.0.0.1", FreePort(), "/echo");
            string data;
            Assert.Equal("", response.Content);
            Assert.False(RestHelper.ProcessResponse(response.Content, out data));
        }
    }
}
