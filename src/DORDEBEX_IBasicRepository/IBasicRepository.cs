/*
 * Typed repository contracts for location and materiel master data, each bound to its class by
 * Program's scan.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_Model.Models;

namespace DORDEBEX_IBasicRepository
{
    public interface ILocationInfoRepository : IRepository<Dt_LocationInfo> { }

    public interface IMaterielInfoRepository : IRepository<Dt_MaterielInfo> { }
}
