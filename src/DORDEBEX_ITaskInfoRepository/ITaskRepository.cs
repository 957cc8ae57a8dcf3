/*
 * Task repository contract adding a task-number lookup by sequence name.
 */
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_Model.Models;

namespace DORDEBEX_ITaskInfoRepository
{
    public interface ITaskRepository : IRepository<Dt_Task>
    {
        int GetTaskNum(string sequenceName);
    }
}
