/*
 * One item on a pallet; StockId ties it to Dt_StockInfo, StockQuantity can come from a parsed
 * Quantity, and SerialNumber is what ExistSerialNumbers searches.
 */
namespace DORDEBEX_Model.Models
{
    /// <summary>托盘库存明细</summary>
    public class Dt_StockInfoDetail : BaseEntity
    {
        public int StockId { get; set; }
        public string OrderNo { get; set; }
        public string MaterielCode { get; set; }
        public string MaterielName { get; set; }
        public string BatchNo { get; set; }
        public string SerialNumber { get; set; }
        public decimal StockQuantity { get; set; }
        public int Status { get; set; }
    }
}
