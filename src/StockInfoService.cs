/*
 * Pallet stock service for loading a pallet with its details, adding an empty pallet and saving
 * grouped stock through SqlSugar's navigation insert or update.
 */
using DORDEBEX_Core.BaseServices;
using DORDEBEX_Core.Enums;
using DORDEBEX_IStockRepository;
using DORDEBEX_IStockService;
using DORDEBEX_Model.Models;

namespace GalvaRex
{
    public class StockInfoService : ServiceBase<Dt_StockInfo, IStockInfoRepository>, IStockInfoService
    {
        public IStockInfoRepository Repository => BaseDal;

        public StockInfoService(IStockInfoRepository BaseDal) : base(BaseDal)
        {
        }

        public Dt_StockInfo GetStockByPalletCode(string palletCode)
        {
            // Unlike GetStockInfo, this also returns pallets with no details.
            return Db.Queryable<Dt_StockInfo>().Includes(x => x.Details).First(x => x.PalletCode == palletCode);
        }

        /// <summary>
        /// 新增空托盘库存
        /// </summary>
        public bool AddStockEmpty(string palletCode)
        {
            // Creates the pallet as in stock, marked as created by System, with no location.
            return BaseDal.AddData(new Dt_StockInfo { PalletCode = palletCode, StockStatus = (int)StockStatusEmun.InStock, Creater = "System" });
        }

        /// <summary>
        /// 保存组盘：新托盘连同明细新增，已有托盘更新并追加明细
        /// </summary>
        public bool AddMaterielGroup(Dt_StockInfo stockInfo)
        {
            // Id 0 means the pallet was never saved, so it is inserted with its details; otherwise
            // the pallet is updated and its details saved.
            return stockInfo.Id == 0 ? Db.InsertNav(stockInfo).Include(x => x.Details).ExecuteCommand() : Db.UpdateNav(stockInfo).Include(x => x.Details).ExecuteCommand();
        }
    }
}
