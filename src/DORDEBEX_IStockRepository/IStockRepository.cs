/*
 * Stock repository contracts; the pallet contract adds a lookup by pallet code.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_Model.Models;

namespace DORDEBEX_IStockRepository
{
    public interface IStockInfoRepository : IRepository<Dt_StockInfo>
    {
        /// <summary>
        /// Returns the pallet only when it has at least one detail row; otherwise null.
        /// </summary>
        Dt_StockInfo GetStockInfo(string palletCode);
    }

    public interface IStockInfoDetailRepository : IRepository<Dt_StockInfoDetail> { }
}
