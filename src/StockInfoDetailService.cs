/*
 * Stock detail service whose only added check asks whether any given serial number is already
 * stored.
 */
using DORDEBEX_Core.BaseServices;
using DORDEBEX_IStockRepository;
using DORDEBEX_IStockService;
using DORDEBEX_Model.Models;

namespace GalvaRex
{
    public class StockInfoDetailService : ServiceBase<Dt_StockInfoDetail, IStockInfoDetailRepository>, IStockInfoDetailService
    {
        public StockInfoDetailService(IStockInfoDetailRepository BaseDal) : base(BaseDal)
        {
        }

        /// <summary>
        /// 是否有序列号已在库存中
        /// </summary>
        public bool ExistSerialNumbers(List<string> serialNumbers)
        {
            // True if any one serial already has a row; an empty list matches nothing and gives
            // false.
            return BaseDal.QueryFirst(x => serialNumbers.Contains(x.SerialNumber)) != null;
        }
    }
}
