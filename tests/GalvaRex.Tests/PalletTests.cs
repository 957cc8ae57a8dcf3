/*
 * Tests loading goods onto pallets: single items, scanned serial codes, how received quantities
 * spread over order lines, and empty-pallet tasks sent to the WCS. Outcomes are checked through
 * the stock service and the order, refusals by their message text.
 */
using System.Diagnostics;
using DORDEBEX_IInboundService;
using DORDEBEX_IStockService;
using DORDEBEX_Model.Models;
using Microsoft.Extensions.DependencyInjection;
using SqlSugar;
using Xunit;

namespace GalvaRex.Tests
{
    public class PalletTests : AppTest
    {
        public PalletTests(AppFactory factory) : base(factory) { }

        private Dt_StockInfo Stock(string palletCode) => Use(s => s.GetRequiredService<IStockService>().StockInfoService.GetStockByPalletCode(palletCode));

        private static object Item(string orderNo, string pallet, string material, string batch = "B01") => new { OrderNo = orderNo, PalletCode = pallet, MaterielCode = material, BatchNo = batch, ReceiptQuantity = 3 };

        /// <summary>
        /// Each code is material, batch, quantity and serial joined by commas; the tests treat a
        /// null message as success.
        /// </summary>
        private string Scan(string orderNo, string pallet, params string[] codes) => (string)Post("MaterielGroup", new { OrderNo = orderNo, PalletCode = pallet, SerialNumbers = codes })["message"];

        [Fact]
        public void PdaAddStockInfo_puts_one_item_on_a_new_pallet()
        {
            AddOrder("P1", ("M001", "B01", 5), ("M002", "B01", 5));

            var result = Post("PdaAddStockInfo", Item("P1", "PP1", "M001"));

            Assert.True((bool)result["status"], (string)result["message"]);
            Dt_StockInfoDetail line = Stock("PP1").Details.Single();
            Assert.Equal(("M001", "B01", 3m, "P1"), (line.MaterielCode, line.BatchNo, line.StockQuantity, line.OrderNo));
            Dt_InboundOrder order = Order("P1");
            // Though 3 units were posted, the order line records a receipt of 1, and both line and
            // order move to status 1.
            Dt_InboundOrderDetail detail = order.Details.Single(x => x.MaterielCode == "M001");
            Assert.Equal((1m, 1, 1), (detail.ReceiptQuantity, detail.OrderDetailStatus, order.OrderStatus));
        }

        [Fact]
        public void PdaAddStockInfo_refuses_busy_pallets_and_wrong_items()
        {
            AddOrder("P2", ("M001", "B01", 1));
            // PP2T gets an empty-pallet task while the WCS is down, and grouping PP2S adds 1 to
            // the line's receipt, filling its quantity of 1, which is why the last call is
            // refused. Later refusals use the unused pallet PP2N.
            Post("PdaAddEmptyStockInfo", new { PalletCode = "PP2T" });
            Post("PdaAddStockInfo", Item("P2", "PP2S", "M001"));

            Assert.Equal("该托盘号已有任务", (string)Post("PdaAddStockInfo", Item("P2", "PP2T", "M001"))["message"]);
            Assert.Equal("已组盘的托盘不能再次组盘", (string)Post("PdaAddStockInfo", Item("P2", "PP2S", "M001"))["message"]);
            Assert.Equal("有物料信息未录入，请录入物料信息", (string)Post("PdaAddStockInfo", Item("P2", "PP2N", "M404"))["message"]);
            Assert.Equal("单据不存在", (string)Post("PdaAddStockInfo", Item("P404", "PP2N", "M001"))["message"]);
            Assert.Equal("物料或批次号有误", (string)Post("PdaAddStockInfo", Item("P2", "PP2N", "M001", "B09"))["message"]);
            Assert.Equal("组盘超出单据数量", (string)Post("PdaAddStockInfo", Item("P2", "PP2N", "M001"))["message"]);
        }

        [Fact]
        public void MaterielGroup_creates_and_extends_pallet_and_spreads_quantities()
        {
            AddOrder("P3", ("M001", "B01", 4), ("M001", "B01", 6), ("M002", "B01", 5));

            // Lines are M001 4, M001 6 and M002 5: the first scan splits M001's 5 into 4 and 1 and
            // puts 2 on M002, then the second adds 1 to the second M001 line, giving 4, 2, 2.
            Assert.Null(Scan("P3", "PP3", "M001,B01,5,0001", "M002,B01,2,0002"));
            Assert.Null(Scan("P3", "PP3", "M001,B01,1,0003"));

            Assert.Equal(new[] { "M001,B01,1,0003", "M001,B01,5,0001", "M002,B01,2,0002" }, Stock("PP3").Details.Select(x => x.SerialNumber).OrderBy(x => x));
            Dt_InboundOrder order = Order("P3");
            Assert.Equal(new[] { 4m, 2m, 2m }, order.Details.OrderBy(x => x.Id).Select(x => x.ReceiptQuantity));
            Assert.Equal(1, order.OrderStatus);
        }

        [Fact]
        public void MaterielGroup_refuses_known_serials_foreign_materials_forbidden_mixing_and_bad_codes()
        {
            AddOrder("P4", ("M001", "B01", 9), ("M003", "B01", 9));
            // Serial 0041 is now in stock, so reusing it is refused; M003 was seeded without
            // mixing allowed, and a code without a quantity field fails the quantity check.
            Scan("P4", "PP4", "M001,B01,1,0041");

            Assert.Equal("有序列号在库存中已存在", Scan("P4", "PP4B", "M001,B01,1,0041"));
            Assert.Equal("有物料不在单据内", Scan("P4", "PP4B", "M002,B01,1,0042"));
            Assert.Equal("有物料不可混料组盘", Scan("P4", "PP4B", "M001,B01,1,0043", "M003,B01,1,0044"));
            Assert.Equal("数量必须大于0", Scan("P4", "PP4B", "M001,B01"));
            Assert.Null(Stock("PP4B"));
        }

        [Fact]
        public void UpdateReceiptQuantity_tops_up_carries_on_and_finishes_an_exact_fit()
        {
            // 7 tops the first line up by 4 to 10 and gives the remaining 3 to the second, an
            // exact fit; both reach status 2 and are returned, while the third gets nothing.
            var lines = new List<Dt_InboundOrderDetail> { new() { Id = 1, OrderQuantity = 10, ReceiptQuantity = 6 }, new() { Id = 2, OrderQuantity = 3 }, new() { Id = 3, OrderQuantity = 5 } };

            var changed = Use(s => s.GetRequiredService<IInboundOrderDetailService>().UpdateReceiptQuantity(lines, 7));

            Assert.Equal(new[] { 1, 2 }, changed.Select(x => x.Id));
            Assert.Equal(new[] { 10m, 3m, 0m }, lines.Select(x => x.ReceiptQuantity));
            Assert.Equal(new[] { 2, 2, 0 }, lines.Select(x => x.OrderDetailStatus));
        }

        [Fact]
        public void PdaAddEmptyStockInfo_reports_timeout_then_resends_the_stored_task_to_the_WCS()
        {
            Assert.Equal("向WCS下发空托入库任务超时", (string)Post("PdaAddEmptyStockInfo", new { PalletCode = "PP5" })["message"]);

            // Walks up from the test output folder to the directory holding stubs, then runs the
            // WCS program there on the configured address.
            string root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root);
            using Process wcs = Process.Start(new ProcessStartInfo("dotnet", $"run {Path.Combine(root, "stubs/WCS/Program.cs")} --urls {AppFactory.WcsUrl}") { RedirectStandardOutput = true });
            try
            {
                // Blocks until the program prints its start-up line, so the next request finds it
                // listening.
                while (!wcs.StandardOutput.ReadLine().Contains("Application started")) { }
                var result = Post("PdaAddEmptyStockInfo", new { PalletCode = "PP5" });

                Assert.True((bool)result["status"], (string)result["message"]);
                // A single task for PP5 shows the second call resent the one stored by the
                // timed-out first call instead of adding another.
                Dt_Task task = Use(s => s.GetRequiredService<ISqlSugarClient>().Queryable<Dt_Task>().Where(x => x.PalletCode == "PP5").ToList()).Single();
                Assert.Equal(200, task.TaskType);
                Assert.Empty(Stock("PP5").Details);
            }
            finally
            {
                // Kills the whole process tree, since dotnet run starts the app as a child
                // process.
                wcs.Kill(true);
            }
        }
    }
}
