/*
 * Generic SqlSugar repository for materiel master rows, registered by Program's scan per request.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_IBasicRepository;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace GalvaRex
{
    public class MaterielInfoRepository : RepositoryBase<Dt_MaterielInfo>, IMaterielInfoRepository
    {
        public MaterielInfoRepository(ISqlSugarClient db) : base(db)
        {
        }
    }
}
