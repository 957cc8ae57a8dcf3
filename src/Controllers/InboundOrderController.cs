/*
 * Exposes inbound order endpoints under api/InboundOrder/{action}. Each action forwards its bound
 * input to IInboundOrderService and returns that service's WebResponseContent unchanged, so status
 * and message come from the service. The class has no [ApiController] attribute, so bodies are
 * bound through the explicit [FromBody] markers and invalid models get no automatic 400 response.
 */
using DORDEBEX_Core;
using DORDEBEX_DTO.Inbound;
using DORDEBEX_IInboundService;
using Microsoft.AspNetCore.Mvc;

namespace GalvaRex.Controllers
{
    /// <summary>
    /// 入库单
    /// </summary>
    [Route("api/InboundOrder/[action]")]
    public class InboundOrderController : ControllerBase
    {
        /// <summary>
        /// Resolved per request through Program's interface scan, which registers the inbound order
        /// service class under this interface.
        /// </summary>
        private readonly IInboundOrderService _service;

        public InboundOrderController(IInboundOrderService service)
        {
            _service = service;
        }

        [HttpPost]
        public WebResponseContent AddData([FromBody] SaveModel saveModel) => _service.AddData(saveModel);

        [HttpPost]
        public WebResponseContent UpdateData([FromBody] SaveModel saveModel) => _service.UpdateData(saveModel);

        [HttpPost]
        public WebResponseContent DelData([FromBody] object[] keys) => _service.DeleteData(keys);

        [HttpGet]
        public WebResponseContent QueryOrderInfo(int pageNo, string orderNo) => _service.QueryOrderInfo(pageNo, orderNo);

        [HttpPost]
        public WebResponseContent PdaAddStockInfo([FromBody] PdaMaterielGroupDTO materielGroupDTO) => _service.PdaAddStockInfo(materielGroupDTO);

        [HttpPost]
        public WebResponseContent MaterielGroup([FromBody] MaterielGroupDTO materielGroupDTO) => _service.MaterielGroup(materielGroupDTO);

        [HttpPost]
        public WebResponseContent PdaAddEmptyStockInfo([FromBody] PdaMaterielGroupDTO materielGroupDTO) => _service.PdaAddEmptyStockInfo(materielGroupDTO);
    }
}
