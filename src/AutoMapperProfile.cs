/*
 * Maps inbound order DTOs to order entities, parsed serial numbers to stock detail rows, and task
 * rows to the DTO sent to WCS.
 */
using AutoMapper;
using DORDEBEX_DTO.Inbound;
using DORDEBEX_DTO.WCSInfo;
using DORDEBEX_Model.Models;

namespace GalvaRex
{
    public class AutoMapperProfile : Profile
    {
        public AutoMapperProfile()
        {
            CreateMap<InboundOrderAddDTO, Dt_InboundOrder>();
            CreateMap<InboundOrderDetailAddDTO, Dt_InboundOrderDetail>();
            // The names differ, so Quantity is mapped to StockQuantity explicitly; all other
            // members map by matching name.
            CreateMap<MatSerialNumberDTO, Dt_StockInfoDetail>().ForMember(x => x.StockQuantity, o => o.MapFrom(s => s.Quantity));
            CreateMap<Dt_Task, WMSTaskDTO>();
        }
    }
}
