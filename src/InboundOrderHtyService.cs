/*
 * Historical inbound order service that adds no logic of its own and exposes the injected
 * repository through a public property.
 */
using DORDEBEX_Core.BaseServices;
using DORDEBEX_IInboundRepository;
using DORDEBEX_IInboundService;
using DORDEBEX_Model.Models;

namespace GalvaRex
{
    /// <summary>
    /// 入库单service层（历史）
    /// </summary>
    public class InboundOrderHtyService : ServiceBase<Dt_InboundOrder_Hty, IInboundOrderHtyRepository>, IInboundOrderHtyService
    {
        /// <summary>
        /// Public access to the base data layer for callers of this service.
        /// </summary>
        public IInboundOrderHtyRepository Repository => base.BaseDal;
 
        public InboundOrderHtyService(IInboundOrderHtyRepository BaseDal) : base(BaseDal)
        {
        }
    }
}
