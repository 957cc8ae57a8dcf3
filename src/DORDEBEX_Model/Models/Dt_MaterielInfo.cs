/*
 * Materiel master row looked up by MaterielCode in MaterielInfoService.
 */
namespace DORDEBEX_Model.Models
{
    /// <summary>物料信息</summary>
    public class Dt_MaterielInfo : BaseEntity
    {
        public string MaterielCode { get; set; }
        public string MaterielName { get; set; }
        public bool IsMixMateriel { get; set; }
    }
}
