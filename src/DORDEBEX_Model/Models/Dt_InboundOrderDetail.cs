/*
 * One line of an inbound order; OrderId ties it to its header through the header's Navigate
 * attribute, and quantities are decimals.
 */
namespace DORDEBEX_Model.Models
{
    /// <summary>入库单明细</summary>
    public class Dt_InboundOrderDetail : BaseEntity
    {
        public int OrderId { get; set; }
        public string MaterielCode { get; set; }
        public string BatchNo { get; set; }
        public decimal OrderQuantity { get; set; }
        public decimal ReceiptQuantity { get; set; }
        public decimal OverInQuantity { get; set; }
        public int OrderDetailStatus { get; set; }
    }
}
