/*
 * Stores Dt_Task rows through the shared repository base and hands out task numbers per named
 * sequence.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_ITaskInfoRepository;
using DORDEBEX_Model.Models;
using SqlSugar;

namespace GalvaRex
{
    public class TaskRepository : RepositoryBase<Dt_Task>, ITaskRepository
    {
        private static readonly Dictionary<string, int> Sequences = new Dictionary<string, int>();

        public TaskRepository(ISqlSugarClient db) : base(db)
        {
        }

        /// <summary>
        /// 取序列的下一个任务号，大于已发出和已保存的任务号
        /// </summary>
        public int GetTaskNum(string sequenceName)
        {
            // Highest saved task number, or 0 on an empty table; the result beats both this and
            // the last number issued for the sequence, e.g. saved 5 and issued 7 gives 8. The
            // dictionary is static and shared by every instance, hence the lock.
            int maxTaskNum = QueryData(x => true).Select(x => x.TaskNum).DefaultIfEmpty().Max();
            lock (Sequences)
                return Sequences[sequenceName] = Math.Max(Sequences.GetValueOrDefault(sequenceName), maxTaskNum) + 1;
        }
    }
}
