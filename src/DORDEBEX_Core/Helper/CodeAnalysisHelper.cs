/*
 * Turns scanned codes into objects through a dictionary and a JSON round trip.
 */
using DORDEBEX_Core.Enums;

namespace DORDEBEX_Core.Helper
{
    public static class CodeAnalysisHelper
    {
        /// <summary>
        /// 解析条码：整码为序列号，逗号分隔依次为物料编号、批次号、数量、流水号
        /// </summary>
        public static List<T> CodeAnalysis<T>(AnalysisCode analysisCode, List<string> codes)
        {
            string[] names = { "MaterielCode", "BatchNo", "Quantity" };
            return codes.Select(code =>
            {
                string[] parts = code.Split(',');
                // The whole scanned code is kept as the serial number.
                Dictionary<string, object> dic = new Dictionary<string, object> { { "SerialNumber", code } };
                // Fills fields by position, e.g. "A1,B7,5,0009" gives MaterielCode A1, BatchNo B7
                // and Quantity "5"; the fourth part is dropped, and a code with fewer parts leaves
                // later fields unset.
                for (int i = 0; i < Math.Min(names.Length, parts.Length); i++) dic[names[i]] = parts[i];
                return dic.DicToModel<T>();
            }).ToList();
        }
    }
}
