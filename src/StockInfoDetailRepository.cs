/*
 * Generic SqlSugar repository for pallet detail rows, registered by Program's scan per request.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_IStockRepository;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace GalvaRex
{
    public class StockInfoDetailRepository : RepositoryBase<Dt_StockInfoDetail>, IStockInfoDetailRepository
    {
        public StockInfoDetailRepository(ISqlSugarClient db) : base(db)
        {
        }
    }
}
