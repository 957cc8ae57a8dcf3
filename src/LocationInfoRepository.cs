/*
 * Generic SqlSugar repository for storage locations, registered by Program's scan per request.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_IBasicRepository;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace GalvaRex
{
    public class LocationInfoRepository : RepositoryBase<Dt_LocationInfo>, ILocationInfoRepository
    {
        public LocationInfoRepository(ISqlSugarClient db) : base(db)
        {
        }
    }
}
