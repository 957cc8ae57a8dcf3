/*
 * Inbound order header whose detail rows hang off a one-to-many navigation.
 */
using SqlSugar;

namespace DORDEBEX_Model.Models
{
    /// <summary>入库单</summary>
    public class Dt_InboundOrder : BaseEntity
    {
        public string OrderNo { get; set; }
        public string UpperOrderNo { get; set; }
        public int OrderType { get; set; }
        public int OrderStatus { get; set; }

        /// <summary>
        /// Rows link where OrderId equals this Id; ServiceBase.UpdateData finds this property by
        /// the attribute.
        /// </summary>
        [Navigate(NavigateType.OneToMany, nameof(Dt_InboundOrderDetail.OrderId))]
        public List<Dt_InboundOrderDetail> Details { get; set; }
    }
}
