/*
 * Pallet stock row whose details hang off a one-to-many navigation.
 */
using SqlSugar;

namespace DORDEBEX_Model.Models
{
    /// <summary>托盘库存</summary>
    public class Dt_StockInfo : BaseEntity
    {
        public string PalletCode { get; set; }
        public string LocationCode { get; set; }
        public int StockStatus { get; set; }

        /// <summary>
        /// Rows link where StockId equals this Id; Includes, InsertNav and UpdateNav in
        /// StockInfoService follow this property.
        /// </summary>
        [Navigate(NavigateType.OneToMany, nameof(Dt_StockInfoDetail.StockId))]
        public List<Dt_StockInfoDetail> Details { get; set; }
    }
}
