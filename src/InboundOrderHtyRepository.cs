/*
 * Generic SqlSugar repository for order history rows, registered by Program's scan under its
 * interface.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_IInboundRepository;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace GalvaRex
{
    public class InboundOrderHtyRepository : RepositoryBase<Dt_InboundOrder_Hty>, IInboundOrderHtyRepository
    {
        public InboundOrderHtyRepository(ISqlSugarClient db) : base(db)
        {
        }
    }
}
