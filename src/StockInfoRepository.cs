/*
 * Pallet stock repository adding a lookup that returns a pallet with its details loaded.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_IStockRepository;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace GalvaRex
{
    public class StockInfoRepository : RepositoryBase<Dt_StockInfo>, IStockInfoRepository
    {
        public StockInfoRepository(ISqlSugarClient db) : base(db)
        {
        }

        /// <summary>
        /// 获取托盘的组盘信息（有明细的库存）
        /// </summary>
        public Dt_StockInfo GetStockInfo(string palletCode)
        {
            // A pallet with no detail rows, such as one made by AddStockEmpty, gives null here.
            return Db.Queryable<Dt_StockInfo>().Includes(x => x.Details).First(x => x.PalletCode == palletCode && x.Details.Any());
        }
    }
}
