/*
 * Carries a main row keyed by property name, detail rows in the same form, and the ids of detail
 * rows to delete.
 */
namespace DORDEBEX_Core
{
    /// <summary>
    /// 主从表保存参数
    /// </summary>
    public class SaveModel
    {
        public Dictionary<string, object> MainData { get; set; }
        public List<Dictionary<string, object>> DetailData { get; set; }
        public List<object> DelKeys { get; set; }
    }
}
