/*
 * Checks the response envelope from both ends: HttpResponseUtils.ResponseJson builds a table with
 * "code", "message" and "data" keys, ParseResponse reads such a table back into an HttpError and a
 * data value, and RestHelper.ProcessResponse turns a reply body into data text. The tests expect
 * code 0 with message "Success" for a null error, and an empty data string for each failing body.
 */
using System.Collections.Generic;
using CoreHelper;
using CoreHelper.Class;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CoreHelper.Tests
{
    public class EnvelopeTests
    {
        [Fact]
        public void ResponseJsonBuildsTheEnvelope()
        {
            object data = new object();
            Dictionary<string, object> success = HttpResponseUtils.ResponseJson(null, data);
            Assert.Equal(0u, success["code"]);
            Assert.Equal("Success", success["message"]);
            Assert.Same(data, success["data"]);

            // The two text arguments of NovaHttpError are expected to be joined with a hyphen, so
            // "a" and "b" give the message "a-b".
            Dictionary<string, object> failure = HttpResponseUtils.ResponseJson(new NovaHttpError(5, "a", "b"), null);
            Assert.Equal(5u, failure["code"]);
            Assert.Equal("a-b", failure["message"]);
        }

        [Theory]
        [InlineData("code")]
        [InlineData("message")]
        [InlineData("data")]
        public void ParseResponseNeedsEveryKey(string missing)
        {
            Dictionary<string, object> table = new Dictionary<string, object> { ["code"] = 0, ["message"] = "m", ["data"] = 1 };
            // Each case removes one of the three keys, and a table lacking any one of them must
            // make ParseResponse return false with both outputs left null.
            table.Remove(missing);
            HttpError error;
            object data;
            Assert.False(HttpResponseUtils.ParseResponse(table, out error, out data));
            Assert.Null(error);
            Assert.Null(data);
        }

        [Fact]
        public void ParseResponseReadsCodeGivenAsString()
        {
            // The code arrives as the string "3" and must still be read as the unsigned 3; the
            // test expects true despite the nonzero code.
            Dictionary<string, object> table = new Dictionary<string, object> { ["code"] = "3", ["message"] = "m", ["data"] = 1 };
            HttpError error;
            object data;
            Assert.True(HttpResponseUtils.ParseResponse(table, out error, out data));
            Assert.Equal(3u, error.Code());
            Assert.Equal("m", error.Message());
            Assert.Equal(1, data);
        }

        [Fact]
        public void ProcessResponseGivesNestedDataAsJson()
        {
            // Nested data is serialized back to JSON text, so the test compares parsed trees
            // instead of raw strings, which would depend on key order and spacing.
            string body = JsonConvert.SerializeObject(HttpResponseUtils.ResponseJson(null, new { name = "x", ids = new[] { 1, 2 } }));
            string data;
            Assert.True(RestHelper.ProcessResponse(body, out data));
            Assert.True(JToken.DeepEquals(JObject.Parse("{\"name\":\"x\",\"ids\":[1,2]}"), JObject.Parse(data)));
        }

        /// <summary>
        /// The first body is a well-formed envelope whose code is 7, and it is expected to fail
        /// just like an empty body, the stub server's "Not Found" reply and text that is not JSON.
        /// </summary>
        [Theory]
        [InlineData("{\"code\":7,\"message\":\"error\",\"data\":1}")]
        [InlineData("")]
        [InlineData("Not Found")]
        [InlineData("not json")]
        public void ProcessResponseFails(string body)
        {
            string data;
            Assert.False(RestHelper.ProcessResponse(body, out data));
            Assert.Equal("", data);
        }

        [Fact]
        public void NovaHttpErrorDescribesAndSerializes()
        {
            // The one-argument constructor gives an empty description, and serialization writes
            // only the code and message fields.
            Assert.Equal("", new NovaHttpError(4).Description());
            Assert.Equal("{\"code\":3,\"message\":\"a\"}", JsonConvert.SerializeObject(new NovaHttpError(3, "a")));
        }
    }
}
