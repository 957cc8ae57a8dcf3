/*
 * Generic SqlSugar repository for order history rows under the second, underscored interface name.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_IInboundRepository;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace GalvaRex
{
    public class InboundOrder_HtyRepository : RepositoryBase<Dt_InboundOrder_Hty>, IInboundOrder_HtyRepository
    {
        public InboundOrder_HtyRepository(ISqlSugarClient db) : base(db)
        {
        }
    }
}
