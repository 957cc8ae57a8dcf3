/*
 * Calls the inbound order and history services directly from the container instead of over HTTP,
 * while orders themselves are still created through the API by AddOrder. Each step resolves its
 * service in a fresh scope, so objects move between scopes as detached values.
 */
using DORDEBEX_Core;
using DORDEBEX_IInboundService;
using DORDEBEX_Model.Models;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace GalvaRex.Tests
{
    public class InProcessTests : AppTest
    {
        public InProcessTests(AppFactory factory) : base(factory) { }

        [Fact]
        public void GetInboundOrder_and_UpdateDataWithDetail_read_and_save_order_with_lines()
        {
            AddOrder("I1", ("M001", "B01", 4), ("M002", "B01", 6));
            // The order is read in one scope and saved by UpdateDataWithDetail in another, so this
            // checks that a detached order and its lines are written back.
            Dt_InboundOrder order = Order("I1");
            order.OrderStatus = 1;
            order.Details.ForEach(x => x.ReceiptQuantity = 2);

            Assert.True(Use(s => s.GetRequiredService<IInboundOrderService>().UpdateDataWithDetail(order)));

            Dt_InboundOrder saved = Order("I1");
            Assert.Equal(1, saved.OrderStatus);
            Assert.Equal(new[] { 2m, 2m }, saved.Details.Select(x => x.ReceiptQuantity));
        }

        [Fact]
        public void UpdateOverInQuantity_fills_a_line_carries_the_rest_and_leaves_a_partial_line_open()
        {
            // The first line is already full, so 7 goes 4 to the second (5 of 5, status 3) and the
            // remaining 3 to the third, which stays at status 0 because 3 of 6 is only partial.
            var lines = new List<Dt_InboundOrderDetail> { new() { OrderQuantity = 4, OverInQuantity = 4, OrderDetailStatus = 3 }, new() { OrderQuantity = 5, OverInQuantity = 1 }, new() { OrderQuantity = 6 } };

            Use(s => s.GetRequiredService<IInboundOrderDetailService>().UpdateOverInQuantity(lines, 7));

            Assert.Equal(new[] { 4m, 5m, 3m }, lines.Select(x => x.OverInQuantity));
            Assert.Equal(new[] { 3, 3, 0 }, lines.Select(x => x.OrderDetailStatus));
        }

        [Fact]
        public void InboundOrderHtyService_adds_updates_and_deletes_history()
        {
            Use(s =>
            {
                IInboundOrderHtyService service = s.GetRequiredService<IInboundOrderHtyService>();
                // MainData is a plain dictionary, and the numbers in it are given as long values.
                Assert.True(service.AddData(new SaveModel { MainData = new() { { "OrderNo", "H1" }, { "OrderType", 100L } } }).Status);
                Dt_InboundOrder_Hty hty = service.Repository.QueryFirst(x => x.OrderNo == "H1");
                hty.OrderStatus = 2;
                service.UpdateData(hty);
                Assert.Equal(2, service.Repository.QueryFirst(x => x.OrderNo == "H1").OrderStatus);
                // The key is passed boxed as a long inside an object array.
                service.DeleteData(new object[] { (long)hty.Id });
                Assert.Empty(service.Repository.QueryData(x => x.OrderNo == "H1"));
            });
        }

        [Fact]
        public void InboundOrderDetail_HtyService_adds_updates_and_deletes_line_history()
        {
            Use(s =>
            {
                IInboundOrderDetail_HtyService service = s.GetRequiredService<IInboundOrderDetail_HtyService>();
                Assert.True(service.AddData(new SaveModel { MainData = new() { { "OrderId", 1L }, { "MaterielCode", "H2" }, { "OrderQuantity", 5L } } }).Status);
                Dt_InboundOrderDetail_Hty hty = service.Repository.QueryFirst(x => x.MaterielCode == "H2");
                // Updates by Id through a SaveModel; the quantity sent as a long is read back as
                // the decimal 8.
                Assert.True(service.UpdateData(new SaveModel { MainData = new() { { "Id", (long)hty.Id }, { "MaterielCode", "H2" }, { "OrderQuantity", 8L } } }).Status);
                Assert.Equal(8m, service.Repository.QueryFirst(x => x.MaterielCode == "H2").OrderQuantity);
                service.DeleteData(new object[] { (long)hty.Id });
                Assert.Null(service.Repository.QueryFirst(x => x.MaterielCode == "H2"));
            });
        }
    }
}
