/*
 * Declares service-level saves and deletes that return WebResponseContent, plus the client used
 * for transactions.
 */
using DORDEBEX_Model.Models;
using SqlSugar;

namespace DORDEBEX_Core.BaseServices
{
    public interface IService<T> where T : BaseEntity, new()
    {
        ISqlSugarClient Db { get; }
        WebResponseContent AddData(SaveModel saveModel);
        WebResponseContent UpdateData(SaveModel saveModel);
        WebResponseContent UpdateData(T entity);
        WebResponseContent UpdateData(List<T> entities);
        WebResponseContent DeleteData(object[] keys);
    }
}
