/*
 * Bundles the stock header and stock detail services passed to its constructor into one
 * IStockService and exposes them unchanged, with no logic of its own.
 */
using DORDEBEX_IStockService;

namespace GalvaRex
{
    public class StockService : IStockService
    {
        public IStockInfoService StockInfoService { get; }
        public IStockInfoDetailService StockInfoDetailService { get; }

        public StockService(IStockInfoService stockInfoService, IStockInfoDetailService stockInfoDetailService)
        {
            StockInfoService = stockInfoService;
            StockInfoDetailService = stockInfoDetailService;
        }
    }
}
