// Stand-in for the REST API server that RestHelper calls, not the real server: it answers with the
// envelope that HttpResponseUtils.ResponseJson builds, so the library can be run and tested here.
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CoreHelper;
using CoreHelper.Class;
using Newtonsoft.Json;

namespace RestServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on http://127.0.0.1:port/ and answers each request until the listener is stopped.
        /// </summary>
        public static HttpListener Start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                    Answer(listener.GetContext());
            });
            return listener;
        }

        static void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            string body = new StreamReader(request.InputStream).ReadToEnd();
            uint code;
            string reply;

            if ((path + "/").StartsWith("/echo/"))
                reply = JsonConvert.SerializeObject(HttpResponseUtils.ResponseJson(null, new { method = request.HttpMethod, path, contentType = request.ContentType, body }));
            else if (path.StartsWith("/error/") && uint.TryParse(path.Substring("/error/".Length), out code))
                reply = JsonConvert.SerializeObject(HttpResponseUtils.ResponseJson(new NovaHttpError(code, "error"), null));
            else
            {
                context.Response.StatusCode = 404;
                reply = "Not Found";
            }

            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
