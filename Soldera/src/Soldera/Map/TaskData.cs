/*
 * Wraps a task DTO in the ITaskData interface, converting its type, rewards and army once in
 * FromDto and exposing them as properties. TaskTypeUtility maps between the local and DTO TaskType
 * enums. The source DTO is kept so ToDto can return it unchanged.
 */
using Com.NordeVo.Calls.Dto;
using Shop;
using Troops;
using TroopArmy = Troops.TroopArmy;

namespace SOLDERA.Map
{
    public class TaskData : ITaskData
    {
        /// <summary>
        /// Kept as received; ToDto returns this same instance, so a later TaskRewards assignment
        /// does not show up in it.
        /// </summary>
        private Com.NordeVo.Calls.Dto.Task _dto;
        
        private string _id;
        private TaskType _type;
        private Transaction _rewards;
        private int _durationSeconds;
        private int _dangerosityIdx;
        private TroopArmy _army;
        private int _influencePoints;

        public TaskData()
        {
        }

        public static TaskData FromDto(Com.NordeVo.Calls.Dto.Task dto, ITroopLogicProvider troopLogicProvider)
        {
            // A null DTO gives a null task instead of an empty one.
            if (dto == null)
            {
                return null;
            }

            return new TaskData { 
                _dto = dto
                , _type = TaskTypeUtility.FromDto(dto.type)
                , _rewards = Transaction.FromDto(dto.earnings)
                , _id = dto.id
                , _durationSeconds = dto.timed_duration_sec 
                , _dangerosityIdx = dto.dangerosity_index
                , _army = TroopArmy.FromDto(dto.army, troopLogicProvider)
                , _influencePoints = dto.influence_points
            };
        }
        
        public Com.NordeVo.Calls.Dto.Task ToDto()
        {
            return _dto;
        }
        
        public int InfluencePoints { get { return _influencePoints; } }
        public string TaskId { get { return _id; } }
        public TaskType TaskType { get { return _type; } }
        /// <summary>
        /// The only settable property; it replaces the converted rewards but leaves the stored
        /// DTO's earnings as they were.
        /// </summary>
        public Transaction TaskRewards { get { return _rewards; } set { _rewards = value; } }
        public int TaskDurationSeconds { get { return _durationSeconds; } }
        public int TaskDangerosityIndex { get { return _dangerosityIdx; } }
        public global::Troops.ITroopArmy TaskArmy { get { return _army; } }

        /// <summary>
        /// A task of type NONE is neither instant nor timed.
        /// </summary>
        public bool IsInstantTask { get { return TaskType == TaskType.ZOMBIE_ATTACK; } }
        public bool IsTimedTask { get { return TaskType == TaskType.DANGEROUS_SPOT; } }
    }
    
    public static class TaskTypeUtility {
        public static Com.NordeVo.Calls.Dto.TaskType ToDto(TaskType type)
        {
            switch (type)
            {
                case TaskType.ZOMBIE_ATTACK:
                    return Com.NordeVo.Calls.Dto.TaskType.ZOMBIE_ATTACK;
                case TaskType.DANGEROUS_SPOT:
                    return Com.NordeVo.Calls.Dto.TaskType.DANGEROUS_SPOT;
                // Any other value, including NONE, maps to ZOMBIE_ATTACK, so NONE does not survive
                // a round trip through ToDto and FromDto.
                default:
                    return Com.NordeVo.Calls.Dto.TaskType.ZOMBIE_ATTACK;
            };
        }

        public static TaskType FromDto(Com.NordeVo.Calls.Dto.TaskType dto)
        {
            switch (dto)
            {
                case Com.NordeVo.Calls.Dto.TaskType.ZOMBIE_ATTACK:
                    return TaskType.ZOMBIE_ATTACK;
                case Com.NordeVo.Calls.Dto.TaskType.DANGEROUS_SPOT:
                    return TaskType.DANGEROUS_SPOT;
                // An unrecognised DTO type becomes NONE, which makes both IsInstantTask and
                // IsTimedTask false.
                default:
                    return TaskType.NONE;
            };
        }
    }
}
