/*
 * Drives the inbound order API over HTTP and checks outcomes both in the JSON replies and by
 * reading the database through the container. Each test uses its own order numbers because every
 * test in the collection shares one database.
 */
using DORDEBEX_Model.Models;
using Microsoft.Extensions.DependencyInjection;
using SqlSugar;
using Xunit;

namespace GalvaRex.Tests
{
    public class InboundOrderTests : AppTest
    {
        public InboundOrderTests(AppFactory factory) : base(factory) { }

        [Fact]
        public void AddData_stores_order_with_lines_and_reserves_location()
        {
            // One line names the seeded location L01 and the other gives an empty location code,
            // so the request mixes a line with a location and one without.
            var result = Post("AddData", new
            {
                MainData = new { OrderNo = "A1", UpperOrderNo = "UA1", OrderType = 100 },
                DetailData = new[] { new { MaterielCode = "M001", BatchNo = "B01", OrderQuantity = 10m, LocationCode = "L01" }, new { MaterielCode = "M002", BatchNo = "B01", OrderQuantity = 5m, LocationCode = "" } }
            });

            Assert.True((bool)result["status"], (string)result["message"]);
            Assert.Equal("UA1", (string)Get("api/InboundOrder/QueryOrderInfo?pageNo=1&orderNo=A1")["data"].Single()["upperOrderNo"]);
            Assert.Equal(new[] { "M001", "M002" }, Order("A1").Details.Select(x => x.MaterielCode).OrderBy(x => x));
            // Adding the order sets L01's LocationStatus to 1.
            Assert.Equal(1, Use(s => s.GetRequiredService<ISqlSugarClient>().Queryable<Dt_LocationInfo>().First(x => x.LocationCode == "L01").LocationStatus));
        }

        [Fact]
        public void AddData_refuses_unknown_type_unknown_material_used_upstream_number_and_unknown_location()
        {
            // A2 is stored first so that its upstream number UP-A2 exists; each later body differs
            // in a single field from type 100, no upstream number, M001 and no location.
            AddOrder("A2", ("M001", "B01", 1));
            object Body(int type, string upper, string material, string location) => new
            {
                MainData = new { OrderNo = "A2X", UpperOrderNo = upper, OrderType = type },
                DetailData = new[] { new { MaterielCode = material, BatchNo = "B01", OrderQuantity = 1m, LocationCode = location } }
            };

            Assert.Equal("未找到该单据类型", (string)Post("AddData", Body(7, "", "M001", null))["message"]);
            Assert.Equal("有物料信息未录入，请录入物料信息", (string)Post("AddData", Body(100, "", "M404", null))["message"]);
            Assert.Equal("单据已存在", (string)Post("AddData", Body(100, "UP-A2", "M001", null))["message"]);
            Assert.Equal("货位【L404】不存在", (string)Post("AddData", Body(100, "", "M001", "L404"))["message"]);
            // None of the refused requests may leave an order A2X behind.
            Assert.Null(Order("A2X"));
        }

        [Fact]
        public void UpdateData_changes_adds_and_deletes_lines()
        {
            AddOrder("A3", ("M001", "B01", 10), ("M002", "B01", 5));
            Dt_InboundOrder order = Order("A3");
            Dt_InboundOrderDetail kept = order.Details.Single(x => x.MaterielCode == "M001"), deleted = order.Details.Single(x => x.MaterielCode == "M002");

            // The kept line carries its Id and a new quantity, the M003 line has no Id and so is
            // added, and DelKeys names the M002 line to remove.
            var result = Post("UpdateData", new
            {
                MainData = new { order.Id, order.OrderNo, order.UpperOrderNo, order.OrderType },
                DetailData = new object[] { new { kept.Id, kept.MaterielCode, kept.BatchNo, OrderQuantity = 12m }, new { MaterielCode = "M003", BatchNo = "B03", OrderQuantity = 4m } },
                DelKeys = new[] { deleted.Id }
            });

            Assert.True((bool)result["status"], (string)result["message"]);
            Dt_InboundOrder saved = Order("A3");
            Assert.Equal(new[] { "M001:12", "M003:4" }, saved.Details.OrderBy(x => x.MaterielCode).Select(x => $"{x.MaterielCode}:{x.OrderQuantity:0}"));
            // The creation date must survive the update even though MainData does not send it.
            Assert.Equal(order.CreateDate, saved.CreateDate);
        }

        [Fact]
        public void DelData_removes_orders_with_their_lines()
        {
            AddOrder("A4", ("M001", "B01", 1), ("M002", "B01", 1));
            Dt_InboundOrder order = Order("A4");

            Assert.True((bool)Post("DelData", new[] { order.Id })["status"]);
            Assert.Null(Order("A4"));
            // Lines are read straight from the detail table to show they went with their header.
            Assert.Empty(Use(s => s.GetRequiredService<ISqlSugarClient>().Queryable<Dt_InboundOrderDetail>().Where(x => x.OrderId == order.Id).ToList()));
        }

        [Fact]
        public void QueryOrderInfo_lists_newest_first_and_finds_by_number()
        {
            AddOrder("A5", ("M001", "B01", 1));
            AddOrder("A6", ("M001", "B01", 1));

            // An empty orderNo lists every order, newest first; only the first two are checked
            // because earlier tests add orders too, and tests in one collection run one at a time,
            // so A6 is the newest here.
            var all = Get("api/InboundOrder/QueryOrderInfo?pageNo=1&orderNo=")["data"];
            Assert.Equal(new[] { "A6", "A5" }, all.Take(2).Select(x => (string)x["orderNo"]));
            Assert.Equal("A5", (string)Get("api/InboundOrder/QueryOrderInfo?pageNo=1&orderNo=A5")["data"].Single()["orderNo"]);
        }

        [Fact]
        public void UpdateData_and_DelData_refuse_orders_whose_grouping_started()
        {
            AddOrder("A7", ("M001", "B01", 5), ("M002", "B01", 5));
            // Grouping one unit of M001 onto pallet PA7 is what starts the order.
            Post("PdaAddStockInfo", new { OrderNo = "A7", PalletCode = "PA7", MaterielCode = "M001", BatchNo = "B01", ReceiptQuantity = 1 });
            Dt_InboundOrder order = Order("A7");
            Dt_InboundOrderDetail grouped = order.Details.Single(x => x.MaterielCode == "M001");
            object Edit(int status, int delKey) => new
            {
                MainData = new { order.Id, order.OrderNo, order.OrderType },
                DetailData = new[] { new { grouped.Id, grouped.MaterielCode, grouped.BatchNo, grouped.OrderQuantity, OrderDetailStatus = status } },
                DelKeys = new[] { delKey }
            };

            // Sending status 1 with a key of 0, then status 0 with the grouped line's Id to
            // delete, gives two different refusals; deleting the whole order is refused as well.
            Assert.Equal("订单已开始组盘入库", (string)Post("UpdateData", Edit(1, 0))["message"]);
            Assert.Equal("存在已组盘工单，已先解盘", (string)Post("UpdateData", Edit(0, grouped.Id))["message"]);
            Assert.Equal("入库单存在组盘入库信息", (string)Post("DelData", new[] { order.Id })["message"]);
            // Both lines remain, so no refused call removed a line.
            Assert.Equal(2, Order("A7").Details.Count);
        }
    }
}
