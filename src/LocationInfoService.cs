/*
 * Location service that changes status for a set of location codes, but only when every code
 * exists.
 */
using DORDEBEX_Core;
using DORDEBEX_Core.BaseServices;
using DORDEBEX_IBasicRepository;
using DORDEBEX_IBasicService;
using DORDEBEX_Model.Models;

namespace GalvaRex
{
    public class LocationInfoService : ServiceBase<Dt_LocationInfo, ILocationInfoRepository>, ILocationInfoService
    {
        public LocationInfoService(ILocationInfoRepository BaseDal) : base(BaseDal)
        {
        }

        /// <summary>
        /// 更新货位状态
        /// </summary>
        public WebResponseContent UpdateStatus(List<string> locationCodes, int status)
        {
            List<Dt_LocationInfo> locationInfos = BaseDal.QueryData(x => locationCodes.Contains(x.LocationCode));
            // Finds the first requested code with no row, e.g. [A1, A2] with only A1 stored names
            // A2 and updates nothing.
            string missing = locationCodes.FirstOrDefault(x => !locationInfos.Any(v => v.LocationCode == x));
            if (missing != null)
                return WebResponseContent.Instance.Error($"货位【{missing}】不存在");
            locationInfos.ForEach(x => x.LocationStatus = status);
            // Uses the base list update, which returns OK once no exception is thrown.
            return UpdateData(locationInfos);
        }
    }
}
