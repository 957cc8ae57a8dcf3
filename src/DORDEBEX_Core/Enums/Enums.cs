namespace DORDEBEX_Core.Enums
{
    /// <summary>入库单状态</summary>
    public enum InboundStatusEnum { Create = 0, InPart = 1, Finish = 2 }

    /// <summary>入库单明细状态</summary>
    public enum OrderDetailStatusEnum { Create = 0, InPart = 1, Finish = 2, OverIn = 3 }

    /// <summary>入库单类型</summary>
    public enum InOrderTypeEnum { Purchase = 100, Allocate = 101, Return = 102 }

    /// <summary>货位状态</summary>
    public enum LocationStatusEnum { InStock = 1 }

    /// <summary>任务类型</summary>
    public enum TaskTypeEnum { EmptyStockIn = 200 }

    /// <summary>入库任务状态</summary>
    public enum InTaskStatusEnum { Start = 100 }

    /// <summary>库存状态</summary>
    public enum StockStatusEmun { InStock = 1 }

    /// <summary>条码解析规则</summary>
    public enum AnalysisCode { BarCode }
}
