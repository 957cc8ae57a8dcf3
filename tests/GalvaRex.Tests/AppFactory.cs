/*
 * Runs the real application in memory against a fresh SQLite file and a fixed local WCS address,
 * seeds reference data, and gives test classes helpers for HTTP calls and scoped services. All
 * test classes share one factory through the "App" collection, so data persists across tests,
 * which is why each test uses its own order and pallet codes.
 */
using DORDEBEX_IInboundService;
using DORDEBEX_Model.Models;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SqlSugar;
using Xunit;

namespace GalvaRex.Tests
{
    /// <summary>真实的 Program，临时 SQLite 文件，WCS 指向本机端口；启动后录入物料和货位</summary>
    public class AppFactory : WebApplicationFactory<Program>
    {
        /// <summary>
        /// Nothing listens on this port until a test starts the WCS program there, so WCS calls
        /// fail before that.
        /// </summary>
        public const string WcsUrl = "http://127.0.0.1:19291";

        public AppFactory()
        {
            using IServiceScope scope = Services.CreateScope();
            // Reading Services builds and starts the host, so ConfigureWebHost has already pointed
            // it at the temporary database. M001 and M002 may be mixed on a pallet and M003 may
            // not; L01 is the only location.
            ISqlSugarClient db = scope.ServiceProvider.GetRequiredService<ISqlSugarClient>();
            db.Insertable(new Dt_MaterielInfo { MaterielCode = "M001", MaterielName = "螺栓", IsMixMateriel = true }).ExecuteCommand();
            db.Insertable(new Dt_MaterielInfo { MaterielCode = "M002", MaterielName = "螺母", IsMixMateriel = true }).ExecuteCommand();
            db.Insertable(new Dt_MaterielInfo { MaterielCode = "M003", MaterielName = "垫片" }).ExecuteCommand();
            db.Insertable(new Dt_LocationInfo { LocationCode = "L01" }).ExecuteCommand();
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // A new GUID-named file in the temp folder for each factory, so every run starts from
            // an empty database.
            builder.UseSetting("ConnectionStrings:Default", $"Data Source={Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db")}");
            builder.UseSetting("WCS:ReceiveTask", WcsUrl + "/api/Task/ReceiveTask");
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFactory> { }

    [Collection("App")]
    public abstract class AppTest
    {
        protected readonly AppFactory Factory;

        protected AppTest(AppFactory factory)
        {
            Factory = factory;
        }

        protected JObject Post(string action, object body)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json");
            // Every action, including the pallet ones, is posted to the InboundOrder controller on
            // a new client, blocking on the result; the tests read camel-case keys such as status
            // and message from the reply.
            return JObject.Parse(Factory.CreateClient().PostAsync("api/InboundOrder/" + action, content).Result.Content.ReadAsStringAsync().Result);
        }

        protected JObject Get(string url) => JObject.Parse(Factory.CreateClient().GetStringAsync(url).Result);

        /// <summary>新增入库单，明细为 (物料, 批次, 数量)</summary>
        protected JObject AddOrder(string orderNo, params (string code, string batch, decimal quantity)[] lines) => Post("AddData", new
        {
            MainData = new { OrderNo = orderNo, UpperOrderNo = "UP-" + orderNo, OrderType = 100 },
            DetailData = lines.Select(x => new { MaterielCode = x.code, BatchNo = x.batch, OrderQuantity = x.quantity })
        });

        protected Dt_InboundOrder Order(string orderNo) => Use(s => s.GetRequiredService<IInboundOrderService>().GetInboundOrder(orderNo));

        /// <summary>在新的作用域里取程序容器中的服务</summary>
        protected T Use<T>(Func<IServiceProvider, T> use)
        {
            using IServiceScope scope = Factory.Services.CreateScope();
            // Each call gets a fresh scope, so an object read in one call is saved through
            // different scoped services in the next.
            return use(scope.ServiceProvider);
        }

        protected void Use(Action<IServiceProvider> use) => Use(s => { use(s); return 0; });
    }
}
