/*
 * Declares services for locations and materiels plus an aggregate exposing both.
 */
using DORDEBEX_Core;
using DORDEBEX_Core.BaseServices;
using DORDEBEX_Model.Models;

namespace DORDEBEX_IBasicService
{
    public interface IBasicService
    {
        ILocationInfoService LocationInfoService { get; }
        IMaterielInfoService MaterielInfoService { get; }
    }

    public interface ILocationInfoService : IService<Dt_LocationInfo>
    {
        /// <summary>
        /// The implementation fails when any code has no location row and otherwise sets all of
        /// them to status.
        /// </summary>
        WebResponseContent UpdateStatus(List<string> locationCodes, int status);
    }

    public interface IMaterielInfoService : IService<Dt_MaterielInfo>
    {
        /// <summary>
        /// True only when every given code has a materiel row.
        /// </summary>
        bool ExsitMateriels(List<string> materielCodes);
        Dt_MaterielInfo GetMaterielInfo(string materielCode);
        List<Dt_MaterielInfo> GetMaterielInfos(List<string> materielCodes);
    }
}
