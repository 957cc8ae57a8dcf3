namespace DORDEBEX_Model.Models
{
    /// <summary>入库单明细（历史）</summary>
    public class Dt_InboundOrderDetail_Hty : Dt_InboundOrderDetail
    {
    }
}
