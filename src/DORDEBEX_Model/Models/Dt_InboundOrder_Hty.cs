namespace DORDEBEX_Model.Models
{
    /// <summary>入库单（历史）</summary>
    public class Dt_InboundOrder_Hty : Dt_InboundOrder
    {
    }
}
