/*
 * Request bodies for creating inbound orders and for grouping stock onto pallets, plus the shape a
 * scanned code is parsed into. Attributes here are enforced only when ModelValidate or another
 * validator runs on them.
 */
using System.ComponentModel.DataAnnotations;

namespace DORDEBEX_DTO.Inbound
{
    /// <summary>新增入库单</summary>
    public class InboundOrderAddDTO
    {
        /// <summary>
        /// Required also rejects empty and whitespace-only strings by default.
        /// </summary>
        [Required(ErrorMessage = "单据号不能为空")]
        public string OrderNo { get; set; }
        public string UpperOrderNo { get; set; }
        public int OrderType { get; set; }

        /// <summary>
        /// Required rejects only null; an empty list passes, and detail items are not validated
        /// along with the order.
        /// </summary>
        [Required(ErrorMessage = "单据明细不能为空")]
        public List<InboundOrderDetailAddDTO> Details { get; set; }
    }

    /// <summary>新增入库单明细</summary>
    public class InboundOrderDetailAddDTO
    {
        [Required(ErrorMessage = "物料编号不能为空")]
        public string MaterielCode { get; set; }

        [Required(ErrorMessage = "批次号不能为空")]
        public string BatchNo { get; set; }

        /// <summary>
        /// The bounds are doubles checked against a decimal; 0 fails and 0.0001 passes.
        /// </summary>
        [Range(0.0001, double.MaxValue, ErrorMessage = "数量必须大于0")]
        public decimal OrderQuantity { get; set; }
        public string LocationCode { get; set; }
        public int OrderDetailStatus { get; set; }
    }

    /// <summary>PDA组盘</summary>
    public class PdaMaterielGroupDTO
    {
        /// <summary>
        /// No validation attributes, so every value is accepted.
        /// </summary>
        public string OrderNo { get; set; }
        public string PalletCode { get; set; }
        public string MaterielCode { get; set; }
        public string BatchNo { get; set; }
        public decimal ReceiptQuantity { get; set; }
    }

    /// <summary>序列号组盘</summary>
    public class MaterielGroupDTO
    {
        [Required(ErrorMessage = "单据号不能为空")]
        public string OrderNo { get; set; }

        [Required(ErrorMessage = "托盘号不能为空")]
        public string PalletCode { get; set; }

        /// <summary>
        /// A null list fails; an empty list passes.
        /// </summary>
        [Required(ErrorMessage = "序列号不能为空")]
        public List<string> SerialNumbers { get; set; }
    }

    /// <summary>条码解析出的物料序列号</summary>
    public class MatSerialNumberDTO
    {
        /// <summary>
        /// Holds the whole scanned code, as filled by CodeAnalysisHelper.
        /// </summary>
        public string SerialNumber { get; set; }

        [Required(ErrorMessage = "物料编号不能为空")]
        public string MaterielCode { get; set; }

        [Required(ErrorMessage = "批次号不能为空")]
        public string BatchNo { get; set; }

        /// <summary>
        /// Copied into StockQuantity by the AutoMapper profile.
        /// </summary>
        [Range(0.0001, double.MaxValue, ErrorMessage = "数量必须大于0")]
        public decimal Quantity { get; set; }
    }
}
