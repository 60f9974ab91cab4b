using System;
using CoreHelper;
using RestSharp;

namespace Example
{
    /// <summary>
    /// Usage: IP PORT PATH [JSON]; sends a GET, or a POST of JSON when it is given, and reads the reply.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            IRestResponse response = args.Length > 3
                ? RestHelper.GetPostContent(args[0], int.Parse(args[1]), args[2], args[3])
                : RestHelper.GetContent(args[0], int.Parse(args[1]), args[2]);
            string data;
            bool success = RestHelper.ProcessResponse(response.Content, out data);
            Console.WriteLine("status: {0}", (int)response.StatusCode);
            Console.WriteLine("success: {0}", success);
            Console.WriteLine("data: {0}", data);
        }
    }
}
