/*
 * Declares the inbound order service and services for its details and history tables. The order
 * service adds order lookup, master-detail save, pallet grouping from PDA or serial numbers, and
 * paged query. Two history services expose their typed repository for direct access.
 */
using DORDEBEX_Core;
using DORDEBEX_Core.BaseServices;
using DORDEBEX_DTO.Inbound;
using DORDEBEX_IInboundRepository;
using DORDEBEX_Model.Models;

namespace DORDEBEX_IInboundService
{
    /// <summary>
    /// Implemented by the service the inbound order controller forwards to.
    /// </summary>
    public interface IInboundOrderService : IService<Dt_InboundOrder>
    {
        Dt_InboundOrder GetInboundOrder(string inboundOrderNo);
        bool UpdateDataWithDetail(Dt_InboundOrder inboundOrder);
        WebResponseContent PdaAddEmptyStockInfo(PdaMaterielGroupDTO materielGroupDTO);
        WebResponseContent PdaAddStockInfo(PdaMaterielGroupDTO pdaMaterielGroupDTO);
        WebResponseContent MaterielGroup(MaterielGroupDTO materielGroupDTO);
        WebResponseContent QueryOrderInfo(int pageNo, string orderNo);
    }

    public interface IInboundOrderDetailService : IService<Dt_InboundOrderDetail>
    {
        List<Dt_InboundOrderDetail> UpdateReceiptQuantity(List<Dt_InboundOrderDetail> inboundOrderDetails, decimal receiptQuantity);
        void UpdateOverInQuantity(List<Dt_InboundOrderDetail> inboundOrderDetails, decimal overInQuantity);
    }

    public interface IInboundOrderHtyService : IService<Dt_InboundOrder_Hty>
    {
        /// <summary>
        /// Exposes the typed history repository directly.
        /// </summary>
        IInboundOrderHtyRepository Repository { get; }
    }

    public interface IInboundOrder_HtyService : IService<Dt_InboundOrder_Hty> { }

    public interface IInboundOrderDetailHtyService : IService<Dt_InboundOrderDetail_Hty> { }

    public interface IInboundOrderDetail_HtyService : IService<Dt_InboundOrderDetail_Hty>
    {
        /// <summary>
        /// Exposes the typed detail history repository directly.
        /// </summary>
        IInboundOrderDetail_HtyRepository Repository { get; }
    }
}
