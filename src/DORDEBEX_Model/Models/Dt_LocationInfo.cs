/*
 * Storage location; LocationStatus is set by LocationInfoService.UpdateStatus.
 */
namespace DORDEBEX_Model.Models
{
    /// <summary>货位信息</summary>
    public class Dt_LocationInfo : BaseEntity
    {
        public string LocationCode { get; set; }
        public int LocationStatus { get; set; }
    }
}
