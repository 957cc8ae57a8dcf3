/*
 * Declares pallet stock services for lookup, empty-pallet creation, saving grouped stock and
 * serial-number checks, plus an aggregate exposing two of them.
 */
using DORDEBEX_Core.BaseServices;
using DORDEBEX_IStockRepository;
using DORDEBEX_Model.Models;

namespace DORDEBEX_IStockService
{
    public interface IStockService
    {
        IStockInfoService StockInfoService { get; }
        IStockInfoDetailService StockInfoDetailService { get; }
    }

    public interface IStockInfoService : IService<Dt_StockInfo>
    {
        IStockInfoRepository Repository { get; }
        Dt_StockInfo GetStockByPalletCode(string palletCode);
        /// <summary>
        /// Adds a pallet row with no details.
        /// </summary>
        bool AddStockEmpty(string palletCode);
        /// <summary>
        /// Inserts or updates a pallet together with its details.
        /// </summary>
        bool AddMaterielGroup(Dt_StockInfo stockInfo);
    }

    public interface IStockInfoDetailService : IService<Dt_StockInfoDetail>
    {
        bool ExistSerialNumbers(List<string> serialNumbers);
    }
}
