using Newtonsoft.Json;

namespace Frame.Utilities.Helper
{
    public class JsonUtils
    {
        /// <summary>
        /// Deserializes JSON text into T; the text null gives null.
        /// </summary>
        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
