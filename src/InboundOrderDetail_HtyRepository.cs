/*
 * Generic SqlSugar repository for detail history rows under the second, underscored interface
 * name.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_IInboundRepository;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace GalvaRex
{
    public class InboundOrderDetail_HtyRepository : RepositoryBase<Dt_InboundOrderDetail_Hty>, IInboundOrderDetail_HtyRepository
    {
        public InboundOrderDetail_HtyRepository(ISqlSugarClient db) : base(db)
        {
        }
    }
}
