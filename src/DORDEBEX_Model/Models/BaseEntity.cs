/*
 * Base for every table; Id plus creation fields that SqlSugar writes on insert but leaves out of
 * updates, and CreateDate defaults to construction time.
 */
using SqlSugar;

namespace DORDEBEX_Model.Models
{
    /// <summary>实体基类</summary>
    public class BaseEntity
    {
        public int Id { get; set; }

        [SugarColumn(IsOnlyIgnoreUpdate = true)]
        public string Creater { get; set; }

        [SugarColumn(IsOnlyIgnoreUpdate = true)]
        public DateTime CreateDate { get; set; } = DateTime.Now;
    }
}
