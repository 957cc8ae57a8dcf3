/*
 * Boots the web host. It wires controllers with Newtonsoft JSON, AutoMapper, a per-request SQLite
 * SqlSugar client, and every service and repository found by name. It then reads the WCS endpoint
 * and creates tables for all model types before serving requests.
 */
using DORDEBEX_Core.Const;
using DORDEBEX_Model.Models;
using SqlSugar;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllers().AddNewtonsoftJson();
builder.Services.AddAutoMapper(typeof(Program));
// Each request scope gets its own client, so services in one request share its connection and
// transaction.
builder.Services.AddScoped<ISqlSugarClient>(s => new SqlSugarClient(new ConnectionConfig { DbType = DbType.Sqlite, ConnectionString = s.GetRequiredService<IConfiguration>().GetConnectionString("Default") }));
// Registers each class named *Service, *Repository or UnitOfWorkManage under each non-generic
// interface it implements; generic ones such as IRepository<T> are skipped.
foreach (Type type in typeof(Program).Assembly.GetTypes().Where(x => x.IsClass && (x.Name.EndsWith("Service") || x.Name.EndsWith("Repository") || x.Name == "UnitOfWorkManage")))
    foreach (Type face in type.GetInterfaces().Where(x => !x.IsGenericType))
        builder.Services.AddScoped(face, type);

var app = builder.Build();

// Set before Run, so the static value is in place before any request.
WCSInterfaceAddress.ReceiveTask = app.Configuration["WCS:ReceiveTask"];
using (var scope = app.Services.CreateScope())
    scope.ServiceProvider.GetRequiredService<ISqlSugarClient>().CodeFirst.InitTables(typeof(BaseEntity).Assembly.GetTypes().Where(x => x.Namespace == typeof(BaseEntity).Namespace && x != typeof(BaseEntity)).ToArray());

app.MapControllers();
app.Run();
