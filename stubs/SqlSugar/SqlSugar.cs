// SqlSugar ORM 的替身：本机的包源没有 SqlSugar，这里只写出本项目调用的成员，读写交给 EF Core（SQLite）完成。
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.EntityFrameworkCore;

namespace SqlSugar
{
    public enum DbType { Sqlite }

    public enum OrderByType { Asc, Desc }

    public enum NavigateType { OneToMany }

    public class ConnectionConfig
    {
        /// <summary>
        /// DbType is never read in this stub, so the client always opens SQLite, whereas SqlSugar
        /// picks its database provider from DbType.
        /// </summary>
        public DbType DbType { get; set; }
        public string ConnectionString { get; set; }
    }

    /// <summary>一对多导航，Name 为明细表的外键</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class Navigate : Attribute
    {
        /// <summary>
        /// The navigation type is ignored and every Navigate property is mapped as one-to-many,
        /// while SqlSugar also supports one-to-one and many-to-many navigations.
        /// </summary>
        public Navigate(NavigateType navigateType, string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumn : Attribute
    {
        public bool IsOnlyIgnoreUpdate { get; set; }
    }

    public interface IAdo
    {
        void BeginTran();
        void CommitTran();
        void RollbackTran();
    }

    public interface ICodeFirst
    {
        void InitTables(params Type[] entityTypes);
    }

    public interface ISqlSugarClient
    {
        IAdo Ado { get; }
        ICodeFirst CodeFirst { get; }
        SugarQueryable<T> Queryable<T>() where T : class;
        SugarCommand<T> Insertable<T>(T entity) where T : class;
        SugarCommand<T> InsertNav<T>(T entity) where T : class;
        SugarCommand<T> Updateable<T>(T entity) where T : class;
        SugarCommand<T> Updateable<T>(List<T> entities) where T : class;
        SugarCommand<T> UpdateNav<T>(T entity) where T : class;
        SugarCommand<T> Deleteable<T>(Expression<Func<T, bool>> expression) where T : class;
        SugarCommand<object> DeleteableByObject(object entities);
    }

    public class SqlSugarClient : DbContext, ISqlSugarClient, IAdo, ICodeFirst
    {
        private static readonly List<Type> EntityTypes = new List<Type>();

        public SqlSugarClient(ConnectionConfig config) : base(new DbContextOptionsBuilder().UseSqlite(config.ConnectionString).Options)
        {
        }

        public IAdo Ado => this;
        public ICodeFirst CodeFirst => this;

        public void BeginTran()
        {
            if (Database.CurrentTransaction == null) Database.BeginTransaction();
        }

        public void CommitTran() => Database.CurrentTransaction?.Commit();

        public void RollbackTran()
        {
            Database.CurrentTransaction?.Rollback();
            ChangeTracker.Clear();
        }

        public void InitTables(params Type[] entityTypes)
        {
            // Unlike SqlSugar, which creates or alters tables for the given types, EF builds this
            // context's model once and EnsureCreated does nothing when the database already has
            // tables, so types registered after the first call get no table.
            lock (EntityTypes) EntityTypes.AddRange(entityTypes.Except(EntityTypes));
            Database.EnsureCreated();
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            foreach (Type type in EntityTypes)
            {
                var entity = modelBuilder.Entity(type);
                if (EntityTypes.Contains(type.BaseType)) entity.HasBaseType((Type)null);
                foreach (PropertyInfo property in type.GetProperties())
                {
                    Navigate navigate = property.GetCustomAttribute<Navigate>();
                    if (navigate == null) continue;
                    if (property.DeclaringType != type) entity.Ignore(property.Name);
                    else entity.HasMany(property.PropertyType.GetGenericArguments()[0], property.Name).WithOne().HasForeignKey(navigate.Name);
                }
            }
        }

        public SugarQueryable<T> Queryable<T>() where T : class => new SugarQueryable<T>(Set<T>().AsNoTracking());
        public SugarCommand<T> Insertable<T>(T entity) where T : class => new SugarCommand<T>(() => { Add(entity); return Save(); });
        public SugarCommand<T> InsertNav<T>(T entity) where T : class => Insertable(entity);
        public SugarCommand<T> Updateable<T>(T entity) where T : class => new SugarCommand<T>(() => { Update(entity); return Save(); });
        public SugarCommand<T> Updateable<T>(List<T> entities) where T : class => new SugarCommand<T>(() => { UpdateRange(entities); return Save(); });
        public SugarCommand<T> UpdateNav<T>(T entity) where T : class => Updateable(entity);
        public SugarCommand<T> Deleteable<T>(Expression<Func<T, bool>> expression) where T : class => new SugarCommand<T>(() => Set<T>().Where(ContainsVisitor.Fix(expression)).ExecuteDelete());
        public SugarCommand<object> DeleteableByObject(object entities) => new SugarCommand<object>(() => { RemoveRange(((IEnumerable)entities).Cast<object>()); return Save(); });

        /// <summary>保存跟踪的改动；IsOnlyIgnoreUpdate 的列在更新时不写</summary>
        private int Save()
        {
            foreach (var entry in ChangeTracker.Entries().Where(x => x.State == EntityState.Modified))
                foreach (var property in entry.Properties.Where(x => x.Metadata.PropertyInfo?.GetCustomAttribute<SugarColumn>()?.IsOnlyIgnoreUpdate == true))
                    property.IsModified = false;
            int count = SaveChanges();
            ChangeTracker.Clear();
            return count;
        }
    }

    public class SugarQueryable<T> where T : class
    {
        private readonly IQueryable<T> _query;

        public SugarQueryable(IQueryable<T> query) { _query = query; }

        public SugarQueryable<T> Where(Expression<Func<T, bool>> expression) => new SugarQueryable<T>(_query.Where(ContainsVisitor.Fix(expression)));
        public SugarQueryable<T> Includes<TNav>(Expression<Func<T, TNav>> navigate) => new SugarQueryable<T>(_query.Include(navigate));

        public SugarQueryable<T> OrderByPropertyName(string propertyName, OrderByType orderByType)
        {
            Expression<Func<T, object>> key = x => EF.Property<object>(x, propertyName);
            return new SugarQueryable<T>(orderByType == OrderByType.Desc ? _query.OrderByDescending(key) : _query.OrderBy(key));
        }

        public T First(Expression<Func<T, bool>> expression) => Where(expression)._query.FirstOrDefault();
        public List<T> ToList() => _query.ToList();
        public List<T> ToPageList(int pageIndex, int pageSize) => _query.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList();
    }

    public class SugarCommand<T>
    {
        private readonly Func<int> _execute;

        public SugarCommand(Func<int> execute) { _execute = execute; }

        /// <summary>EF 随实体一起保存导航里的明细</summary>
        public SugarCommand<T> Include<TNav>(Expression<Func<T, TNav>> navigate) => this;
        /// <summary>
        /// Returns true when at least one row changed, where SqlSugar's Insertable, Updateable and
        /// Deleteable give the affected row count as an int.
        /// </summary>
        public bool ExecuteCommand() => _execute() > 0;
    }

    /// <summary>把 object 集合的 Contains（如 JSON 来的主键）换成列类型的数组，交给 EF 翻译成 IN</summary>
    internal class ContainsVisitor : ExpressionVisitor
    {
        public static Expression<Func<T, bool>> Fix<T>(Expression<Func<T, bool>> expression) => (Expression<Func<T, bool>>)new ContainsVisitor().Visit(expression);

        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            Expression source = node.Object ?? node.Arguments[0];
            if (node.Method.Name != "Contains" || node.Arguments[^1] is not UnaryExpression { NodeType: ExpressionType.Convert } item || item.Type != typeof(object) || source.Type == typeof(string))
                return base.VisitMethodCall(node);
            object[] values = ((IEnumerable)Expression.Lambda(source).Compile().DynamicInvoke()).Cast<object>().ToArray();
            Array array = Array.CreateInstance(item.Operand.Type, values.Length);
            for (int i = 0; i < values.Length; i++) array.SetValue(Convert.ChangeType(values[i], item.Operand.Type), i);
            return Expression.Call(typeof(Enumerable), nameof(Enumerable.Contains), new[] { item.Operand.Type }, Expression.Constant(array), item.Operand);
        }
    }
}
