/*
 * Binds Dt_InboundOrder_Hty to IInboundOrder_HtyRepository through ServiceBase; unlike the detail
 * service, it exposes no public Repository property.
 */
using DORDEBEX_Core.BaseServices;
using DORDEBEX_IInboundRepository;
using DORDEBEX_IInboundService;
using DORDEBEX_Model.Models;

namespace GalvaRex
{
    public class InboundOrder_HtyService : ServiceBase<Dt_InboundOrder_Hty, IInboundOrder_HtyRepository>, IInboundOrder_HtyService
    {
        public InboundOrder_HtyService(IInboundOrder_HtyRepository BaseDal) : base(BaseDal)
        {
        }
    }
}
