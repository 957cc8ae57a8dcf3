/*
 * Static holder for the WCS task endpoint, set from configuration at startup.
 */
namespace DORDEBEX_Core.Const
{
    /// <summary>
    /// WCS接口地址，启动时从配置读取
    /// </summary>
    public static class WCSInterfaceAddress
    {
        public static string ReceiveTask { get; set; }
    }
}
