/*
 * Spreads an incoming quantity over inbound order detail rows in list order, filling each row's
 * remaining order quantity before moving to the next. Both methods change the passed detail
 * objects in place. The receipt method returns the rows it changed, while the over-receipt method
 * returns nothing. Data access comes from the base service via the injected repository.
 */
using DORDEBEX_Core.BaseServices;
using DORDEBEX_Core.Enums;
using DORDEBEX_Core.Helper;
using DORDEBEX_IInboundRepository;
using DORDEBEX_IInboundService;
using DORDEBEX_Model.Models;

namespace GalvaRex
{
    /// <summary>
    /// 入库单详细service层
    /// </summary>
    public class InboundOrderDetailService : ServiceBase<Dt_InboundOrderDetail, IInboundOrderDetailRepository>, IInboundOrderDetailService
    {
        /// <summary>
        /// Exposes the base service's repository to callers of this service.
        /// </summary>
        public IInboundOrderDetailRepository Repository => BaseDal;

        public InboundOrderDetailService(IInboundOrderDetailRepository BaseDal) : base(BaseDal)
        {

        }

        /// <summary>
        /// 更新拆垛数量
        /// </summary>
        /// <param name="inboundOrderDetails"></param>
        /// <param name="receiptQuantity"></param>
        /// <returns></returns>
        public List<Dt_InboundOrderDetail> UpdateReceiptQuantity(List<Dt_InboundOrderDetail> inboundOrderDetails, decimal receiptQuantity)
        {
            // Only rows not yet fully received take part, so a completed row never absorbs any
            // quantity.
            var orderDetails = inboundOrderDetails.Where(x => x.ReceiptQuantity < x.OrderQuantity).ToList();
            List<Dt_InboundOrderDetail> updateOrderDetails = new List<Dt_InboundOrderDetail>();
            // Example: 10 received over open rows needing 4 and 8 finishes the first row (surplus
            // 6), then adds 6 to the second, which stays unfinished.
            decimal surplus = receiptQuantity;
            for (int i = 0; i < orderDetails.Count; i++)
            {
                // The loop runs to the end, but once surplus reaches zero the remaining rows are
                // skipped and left out of the result.
                if (surplus > 0)
                {
                    var detailSurplus = orderDetails[i].OrderQuantity - orderDetails[i].ReceiptQuantity;
                    if (detailSurplus < surplus)
                    {
                        orderDetails[i].ReceiptQuantity = orderDetails[i].OrderQuantity;
                        orderDetails[i].OrderDetailStatus = (int)OrderDetailStatusEnum.Finish;
                        surplus -= detailSurplus;
                    }
                    else
                    {
                        orderDetails[i].ReceiptQuantity += surplus;
                        // An exact fill finishes the row; a partial fill leaves its status
                        // unchanged.
                        if (surplus == detailSurplus) orderDetails[i].OrderDetailStatus = (int)OrderDetailStatusEnum.Finish;
                        surplus = 0;
                    }
                    updateOrderDetails.Add(orderDetails[i]);
                }
            }
            return updateOrderDetails;
        }

        /// <summary>
        /// 更新超收数量
        /// </summary>
        /// <param name="inboundOrderDetails"></param>
        /// <param name="overInQuantity"></param>
        public void UpdateOverInQuantity(List<Dt_InboundOrderDetail> inboundOrderDetails, decimal overInQuantity)
        {
            // Over-receipt is capped per row at its order quantity, so rows already at that cap
            // are excluded.
            var orderDetails = inboundOrderDetails.Where(x => x.OverInQuantity < x.OrderQuantity).ToList();
            decimal surplus = overInQuantity;
            for (int i = 0; i < orderDetails.Count && surplus > 0; i++)
            {
                var detailSurplus = orderDetails[i].OrderQuantity - orderDetails[i].OverInQuantity;
                // Example: 5 over-received against a row with order quantity 3 and none yet adds
                // 3, marks it OverIn, and carries 2 to the next row.
                var quantity = Math.Min(detailSurplus, surplus);
                orderDetails[i].OverInQuantity += quantity;
                if (quantity == detailSurplus) orderDetails[i].OrderDetailStatus = (int)OrderDetailStatusEnum.OverIn;
                surplus -= quantity;
            }
        }
    }
}
