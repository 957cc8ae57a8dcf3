/*
 * Declares the generic SqlSugar data-access contract for BaseEntity types, a wrapper for one page
 * of rows, and a begin/commit/rollback transaction contract.
 */
using System.Linq.Expressions;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace DORDEBEX_Core.BaseRepository
{
    public interface IRepository<T> where T : BaseEntity, new()
    {
        ISqlSugarClient Db { get; }
        List<T> QueryData(Expression<Func<T, bool>> whereExpression);
        T QueryFirst(Expression<Func<T, bool>> whereExpression);
        /// <summary>
        /// Each orderBy key is a property name and its value the direction; the implementation
        /// applies entries in dictionary order.
        /// </summary>
        PageGridData<T> QueryPage(Expression<Func<T, bool>> whereExpression, int pageIndex, int pageSize, Dictionary<string, OrderByType> orderBy);
        bool AddData(T entity);
        bool UpdateData(T entity);
        bool UpdateData(List<T> entities);
        bool DeleteData(object[] ids);
    }

    /// <summary>分页数据</summary>
    public class PageGridData<T>
    {
        /// <summary>
        /// Holds only the rows of the requested page; no total count is carried.
        /// </summary>
        public List<T> Rows { get; set; }
    }

    /// <summary>工作单元（事务）</summary>
    public interface IUnitOfWorkManage
    {
        void BeginTran();
        void CommitTran();
        void RollbackTran();
    }
}
