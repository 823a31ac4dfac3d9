// Stand-in for the host's CommonService library: JSON through Newtonsoft, settings from the
// environment and log lines to stderr.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace CommonService.Utils.Common
{
    public class JsonHelper
    {
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// The value of the named field as text, or "" when the field is missing.
        /// </summary>
        public static string GetJObjectValue(JObject obj, string name)
        {
            JToken value = obj[name];
            return value == null ? "" : value.ToString();
        }
    }

    public class ConfigUtils
    {
        /// <summary>
        /// A setting read from the environment; "" when it is not set.
        /// </summary>
        public static string GetConfigValue(string key)
        {
            return Environment.GetEnvironmentVariable(key) ?? "";
        }
    }

    public class LogHelper
    {
        public static void InfoInterface(string title, string text)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + title + text);
        }
    }
}
