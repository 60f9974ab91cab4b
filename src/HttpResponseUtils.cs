/*
 * Builds and reads the code/message/data dictionary envelope used for HTTP responses;
 * ParseResponse turns a read envelope back into a NovaHttpError plus its data.
 */
using System.Collections.Generic;
using CoreHelper.Class;

namespace CoreHelper
{
    public class HttpResponseUtils
    {
        public static Dictionary<string, object> ResponseJson(HttpError error, object data)
        {
            // A null error yields code 0 and message "Success".
            if (error == null)
                error = NovaHttpError.Success;

            Dictionary<string, object> table = new Dictionary<string, object>();
            table["code"] = error.Code();
            table["message"] = error.Message();
            table["data"] = data;
            return table;
        }

        public static bool ParseResponse(Dictionary<string, object> responseTable, out HttpError error, out object data)
        {
            error = null;
            data = null;

            // All three keys must exist; otherwise both outputs stay null.
            if (!responseTable.ContainsKey("code") || !responseTable.ContainsKey("message") || !responseTable.ContainsKey("data"))
                return false;

            // Going through ToString accepts either a boxed number or a numeric string; uint.Parse
            // throws on negative or non-numeric values.
            uint code = uint.Parse(responseTable["code"].ToString());
            string message = responseTable["message"].ToString();

            error = new NovaHttpError(code, message);
            data = responseTable["data"];
            return true;
        }
    }
}
