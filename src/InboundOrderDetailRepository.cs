/*
 * Generic SqlSugar repository for inbound order details, registered by Program's scan under its
 * interface.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_IInboundRepository;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace GalvaRex
{
    public class InboundOrderDetailRepository : RepositoryBase<Dt_InboundOrderDetail>, IInboundOrderDetailRepository
    {
        public InboundOrderDetailRepository(ISqlSugarClient db) : base(db)
        {
        }
    }
}
