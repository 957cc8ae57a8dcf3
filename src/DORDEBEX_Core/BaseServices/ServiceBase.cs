/*
 * Gives every entity service default create, update and delete behaviour on top of its repository.
 * Dictionary input from SaveModel becomes an entity through a JSON round trip. The master-detail
 * update works out the detail collection by reflection and runs deletes and the navigation update
 * inside one transaction on the repository's client.
 */
using System.Reflection;
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_Core.Helper;
using DORDEBEX_Model.Models;
using Newtonsoft.Json;
using SqlSugar;

namespace DORDEBEX_Core.BaseServices
{
    public class ServiceBase<T, TRepository> : IService<T> where T : BaseEntity, new() where TRepository : IRepository<T>
    {
        /// <summary>
        /// Typed repository; Db is taken from it, so the service and its repository share one
        /// client and one transaction.
        /// </summary>
        public TRepository BaseDal { get; }
        public ISqlSugarClient Db => BaseDal.Db;

        public ServiceBase(TRepository BaseDal)
        {
            this.BaseDal = BaseDal;
        }

        public virtual WebResponseContent AddData(SaveModel saveModel)
        {
            // Only MainData is used; DetailData and DelKeys are ignored on add.
            BaseDal.AddData(saveModel.MainData.DicToModel<T>());
            return WebResponseContent.Instance.OK();
        }

        /// <summary>
        /// 保存主表及明细：无Id的明细新增，有Id的更新，DelKeys中的明细删除
        /// </summary>
        public virtual WebResponseContent UpdateData(SaveModel saveModel)
        {
            try
            {
                T entity = saveModel.MainData.DicToModel<T>();
                // Takes the first property declared directly on T that carries [Navigate]; for
                // Dt_InboundOrder that is Details. Inherited properties are skipped, so for a
                // subclass such as Dt_InboundOrder_Hty nothing is found and only the main row is
                // saved.
                PropertyInfo details = typeof(T).GetProperties().FirstOrDefault(x => x.DeclaringType == typeof(T) && x.GetCustomAttribute<Navigate>() != null);
                Db.Ado.BeginTran();
                if (details != null && saveModel.DetailData != null)
                    details.SetValue(entity, JsonConvert.DeserializeObject(saveModel.DetailData.ToJson(), details.PropertyType));
                if (details != null && saveModel.DelKeys?.Count > 0)
                    Db.DeleteableByObject(JsonConvert.DeserializeObject(saveModel.DelKeys.Select(x => new { Id = x }).ToJson(), details.PropertyType)).ExecuteCommand();
                // Saves the main row together with the detail list attached to its navigation
                // property.
                Db.UpdateNav(entity).ExecuteCommand();
                Db.Ado.CommitTran();
                return WebResponseContent.Instance.OK();
            }
            catch (Exception ex)
            {
                // Any exception undoes the detail deletes and the update; the message is returned
                // instead of being rethrown.
                Db.Ado.RollbackTran();
                return WebResponseContent.Instance.Error(ex.Message);
            }
        }

        public virtual WebResponseContent UpdateData(T entity)
        {
            // The repository's result is not checked, so OK is returned whenever no exception is
            // thrown.
            BaseDal.UpdateData(entity);
            return WebResponseContent.Instance.OK();
        }

        public virtual WebResponseContent UpdateData(List<T> entities)
        {
            BaseDal.UpdateData(entities);
            return WebResponseContent.Instance.OK();
        }

        public virtual WebResponseContent DeleteData(object[] keys)
        {
            BaseDal.DeleteData(keys);
            return WebResponseContent.Instance.OK();
        }
    }
}
