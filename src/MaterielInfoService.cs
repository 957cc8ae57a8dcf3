/*
 * Materiel service offering existence checks and lookups by code, each one query through the
 * repository.
 */
using DORDEBEX_Core.BaseServices;
using DORDEBEX_IBasicRepository;
using DORDEBEX_IBasicService;
using DORDEBEX_Model.Models;

namespace GalvaRex
{
    public class MaterielInfoService : ServiceBase<Dt_MaterielInfo, IMaterielInfoRepository>, IMaterielInfoService
    {
        public MaterielInfoService(IMaterielInfoRepository BaseDal) : base(BaseDal)
        {
        }

        /// <summary>
        /// 物料是否都已录入
        /// </summary>
        public bool ExsitMateriels(List<string> materielCodes)
        {
            List<Dt_MaterielInfo> materielInfos = GetMaterielInfos(materielCodes);
            // Compares codes, not counts: [M1, M1] with one M1 row gives true, and an empty list
            // gives true because All holds on no items.
            return materielCodes.All(x => materielInfos.Any(v => v.MaterielCode == x));
        }

        /// <summary>
        /// Null when no row matches.
        /// </summary>
        public Dt_MaterielInfo GetMaterielInfo(string materielCode) => BaseDal.QueryFirst(x => x.MaterielCode == materielCode);

        public List<Dt_MaterielInfo> GetMaterielInfos(List<string> materielCodes) => BaseDal.QueryData(x => materielCodes.Contains(x.MaterielCode));
    }
}
