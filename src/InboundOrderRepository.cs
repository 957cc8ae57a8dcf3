/*
 * Generic SqlSugar repository for inbound order headers, registered by Program's scan per request.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_IInboundRepository;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace GalvaRex
{
    public class InboundOrderRepository : RepositoryBase<Dt_InboundOrder>, IInboundOrderRepository
    {
        public InboundOrderRepository(ISqlSugarClient db) : base(db)
        {
        }
    }
}
