/*
 * Implements the repository contract directly on a SqlSugar client. Each method builds one query
 * or command and executes it at once. Transactions run on the same client, so work done through
 * repositories sharing one scoped client can be committed or rolled back together.
 */
using System.Linq.Expressions;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace DORDEBEX_Core.BaseRepository
{
    public class RepositoryBase<T> : IRepository<T> where T : BaseEntity, new()
    {
        public ISqlSugarClient Db { get; }

        public RepositoryBase(ISqlSugarClient db)
        {
            Db = db;
        }

        public List<T> QueryData(Expression<Func<T, bool>> whereExpression) => Db.Queryable<T>().Where(whereExpression).ToList();

        /// <summary>
        /// SqlSugar's First returns the default value, null for these entity classes, when no row
        /// matches.
        /// </summary>
        public T QueryFirst(Expression<Func<T, bool>> whereExpression) => Db.Queryable<T>().First(whereExpression);

        public PageGridData<T> QueryPage(Expression<Func<T, bool>> whereExpression, int pageIndex, int pageSize, Dictionary<string, OrderByType> orderBy)
        {
            SugarQueryable<T> query = Db.Queryable<T>().Where(whereExpression);
            // Each entry is appended as a further sort key, so the first entry is the primary
            // ordering.
            foreach (var item in orderBy) query = query.OrderByPropertyName(item.Key, item.Value);
            return new PageGridData<T> { Rows = query.ToPageList(pageIndex, pageSize) };
        }

        public bool AddData(T entity) => Db.Insertable(entity).ExecuteCommand();

        public bool UpdateData(T entity) => Db.Updateable(entity).ExecuteCommand();

        public bool UpdateData(List<T> entities) => Db.Updateable(entities).ExecuteCommand();

        /// <summary>
        /// Deletes every row whose Id appears in ids; ids with no row are ignored.
        /// </summary>
        public bool DeleteData(object[] ids) => Db.Deleteable<T>(x => ids.Contains(x.Id)).ExecuteCommand();
    }

    /// <summary>
    /// Wraps the client's Ado transaction calls; BeginTran must come before CommitTran or
    /// RollbackTran on the same client.
    /// </summary>
    public class UnitOfWorkManage : IUnitOfWorkManage
    {
        private readonly ISqlSugarClient _db;

        public UnitOfWorkManage(ISqlSugarClient db)
        {
            _db = db;
        }

        public void BeginTran() => _db.Ado.BeginTran();
        public void CommitTran() => _db.Ado.CommitTran();
        public void RollbackTran() => _db.Ado.RollbackTran();
    }
}
