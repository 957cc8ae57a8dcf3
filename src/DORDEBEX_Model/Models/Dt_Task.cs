/*
 * Task row; mapping to WMSTaskDTO copies the routing and state fields, but OrderNo, Dispatchertime
 * and the BaseEntity fields stay behind. Dispatchertime is nullable, so a task can exist without
 * one.
 */
namespace DORDEBEX_Model.Models
{
    /// <summary>任务</summary>
    public class Dt_Task : BaseEntity
    {
        public int TaskNum { get; set; }
        public string PalletCode { get; set; }
        public string Roadway { get; set; }
        public int TaskType { get; set; }
        public int TaskState { get; set; }
        public string SourceAddress { get; set; }
        public string TargetAddress { get; set; }
        public string CurrentAddress { get; set; }
        public string NextAddress { get; set; }
        public string OrderNo { get; set; }
        public DateTime? Dispatchertime { get; set; }
    }
}
