namespace allanor
{
    using Newtonsoft.Json.Linq;

    public class Funlist
    {
        public class Async
        {
        }

        public static class Zrjv
        {
            /// <summary>The value under key as text, "" when the object or the key is missing.</summary>
            public static string GetValue(JObject o, string key)
            {
                return o?[key]?.ToString() ?? "";
            }
        }
    }
}
