/*
 * Concrete error holding a numeric code and a text joined from message parts, plus a shared
 * zero-code Success instance; Newtonsoft.Json serializes the two private fields under the names
 * "code" and "message".
 */
using Newtonsoft.Json;

namespace CoreHelper.Class
{
    public class NovaHttpError : HttpError
    {
        [JsonProperty(PropertyName = "code")]
        uint _code = 0;

        [JsonProperty(PropertyName = "message")]
        string _desc = "";

        /// <summary>
        /// With messages, the parts are joined by "-", so (5, "a", "b") gives "a-b"; with no
        /// messages the text is empty.
        /// </summary>
        public NovaHttpError(uint code, params string[] messages)
        {
            if (messages.Length != 0)
            {
                _code = code;
                _desc = string.Join("-", messages);
            }
            else
            {
                _code = code;
                _desc = "";
            }
        }

        /// <summary>
        /// Code 0 is the value callers treat as success.
        /// </summary>
        static public HttpError Success = new NovaHttpError(0, "Success");

        public uint GetCode()
        {
            return _code;
        }

        public uint Code()
        {
            return _code;
        }

        public string String()
        {
            if (_desc.Length > 0)
            {
                return _desc;
            }

            return "";
        }

        public string Message()
        {
            return String();
        }

        public string Error()
        {
            return String();
        }

        public string Description()
        {
            return _desc;
        }

    }
}
