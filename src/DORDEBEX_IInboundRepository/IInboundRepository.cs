/*
 * Typed repository contracts for inbound orders, their details and their history. The two history
 * entities each have two interfaces differing only in name, and Program's scan binds each
 * interface to its own class.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_Model.Models;

namespace DORDEBEX_IInboundRepository
{
    public interface IInboundOrderRepository : IRepository<Dt_InboundOrder> { }

    public interface IInboundOrderDetailRepository : IRepository<Dt_InboundOrderDetail> { }

    public interface IInboundOrderHtyRepository : IRepository<Dt_InboundOrder_Hty> { }

    public interface IInboundOrder_HtyRepository : IRepository<Dt_InboundOrder_Hty> { }

    public interface IInboundOrderDetailHtyRepository : IRepository<Dt_InboundOrderDetail_Hty> { }

    public interface IInboundOrderDetail_HtyRepository : IRepository<Dt_InboundOrderDetail_Hty> { }
}
