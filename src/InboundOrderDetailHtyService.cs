/*
 * Historical inbound order detail service; all data access goes through the base service, using
 * the repository handed to the constructor, with no extra logic added here.
 */
using DORDEBEX_Core.BaseServices;
using DORDEBEX_IInboundRepository;
using DORDEBEX_IInboundService;
using DORDEBEX_Model.Models;

namespace GalvaRex
{
    /// <summary>
    /// 入库单详细service层（历史）
    /// </summary>
    public class InboundOrderDetailHtyService : ServiceBase<Dt_InboundOrderDetail_Hty, IInboundOrderDetailHtyRepository>, IInboundOrderDetailHtyService
    {
        public InboundOrderDetailHtyService(IInboundOrderDetailHtyRepository BaseDal) : base(BaseDal)
        {

        }
    }
}
