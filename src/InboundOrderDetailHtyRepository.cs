/*
 * Generic SqlSugar repository for detail history rows; Program's name scan registers it under its
 * non-generic interface.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_IInboundRepository;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace GalvaRex
{
    public class InboundOrderDetailHtyRepository : RepositoryBase<Dt_InboundOrderDetail_Hty>, IInboundOrderDetailHtyRepository
    {
        public InboundOrderDetailHtyRepository(ISqlSugarClient db) : base(db)
        {
        }
    }
}
