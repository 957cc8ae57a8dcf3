#:sdk Microsoft.NET.Sdk.Web
#:property PublishAot=false
#:property Nullable=disable
// WCS（仓库控制系统）的替身：真实的 WCS 是指挥堆垛机的服务器，这里只接收任务，非空任务列表答 Status:true，空列表答 Status:false。
using System.Text.Json;

var app = WebApplication.Create(args);
app.MapPost("/api/Task/ReceiveTask", (List<JsonElement> tasks) => Results.Json(tasks.Count > 0
    ? new { Status = true, Message = $"已接收{tasks.Count}个任务", Data = (object)tasks }
    : new { Status = false, Message = "任务为空", Data = (object)null }, new JsonSerializerOptions()));
app.Run();
