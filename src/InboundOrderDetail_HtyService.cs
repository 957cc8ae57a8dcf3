/*
 * Binds Dt_InboundOrderDetail_Hty to its repository through ServiceBase, adding only public access
 * to that repository.
 */
using DORDEBEX_Core.BaseServices;
using DORDEBEX_IInboundRepository;
using DORDEBEX_IInboundService;
using DORDEBEX_Model.Models;

namespace GalvaRex
{
    public class InboundOrderDetail_HtyService : ServiceBase<Dt_InboundOrderDetail_Hty, IInboundOrderDetail_HtyRepository>, IInboundOrderDetail_HtyService
    {
        /// <summary>
        /// Returns BaseDal from ServiceBase; the constructor hands the injected repository to
        /// ServiceBase.
        /// </summary>
        public IInboundOrderDetail_HtyRepository Repository { get => BaseDal; }

        public InboundOrderDetail_HtyService(IInboundOrderDetail_HtyRepository BaseDal) : base(BaseDal)
        {
        }
    }
}
