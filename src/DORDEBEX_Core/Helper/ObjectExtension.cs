/*
 * Converts values through Newtonsoft JSON, so dictionary keys match model properties by JSON name.
 */
using Newtonsoft.Json;

namespace DORDEBEX_Core.Helper
{
    public static class ObjectExtension
    {
        /// <summary>
        /// Null or unparsable values give 0, e.g. "12" gives 12 but "1.5" gives 0.
        /// </summary>
        public static int ObjToInt(this object thisValue) => thisValue != null && int.TryParse(thisValue.ToString(), out int value) ? value : 0;

        public static string ToJson(this object thisValue) => JsonConvert.SerializeObject(thisValue);

        public static T DicToModel<T>(this Dictionary<string, object> dic) => JsonConvert.DeserializeObject<T>(dic.ToJson());

        public static List<T> DicToIEnumerable<T>(this List<Dictionary<string, object>> dics) => JsonConvert.DeserializeObject<List<T>>(dics.ToJson());
    }
}
