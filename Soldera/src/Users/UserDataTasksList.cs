using Com.NordeVo.Calls.Dto;
using Fight;
using SOLDERA.Map;
using Shop;
using System.Collections.Generic;
using System.Security;
using Troops;
using Task = Com.NordeVo.Calls.Dto.Task;

namespace Users
{
    /// <summary>
    /// Timed task list of a territory: the offered tasks with their availability window, plus the
    /// single task being run.
    /// </summary>
    public class UserDataTasksList
    {
		private List<Task> _availableTasks;
		private long _availableTasksListStartTimestamp;
		private int _availableTasksListDurationSeconds;

		private long _runningTaskStartTimestamp;
		private TaskData _runningTask;

		public static UserDataTasksList FromDto(UserTasksList dto)
		{
			// A missing task list stays null rather than becoming an empty object, so callers must
			// check for null.
			if (dto == null)
			{
				return null;
			}

			UserDataTasksList udTaskList = new UserDataTasksList();
			udTaskList._runningTask = TaskData.FromDto(dto.running_task, null);
			// With no running task the start timestamp is forced to -1, whatever the dto held, and
			// ToDto writes that -1 back.
			udTaskList._runningTaskStartTimestamp = (udTaskList._runningTask != null ? dto.running_task_start_time : -1);
			udTaskList._availableTasksListStartTimestamp = dto.available_tasks_list_start_time;
			udTaskList._availableTasksListDurationSeconds = dto.available_tasks_list_duration_sec;
			// The list is shared with the dto, not copied, so edits through AvailableTasks also
			// show in that dto and in dtos made by ToDto.
			udTaskList._availableTasks = dto.available_tasks;

			return udTaskList;
		}

		public UserTasksList ToDto()
		{
			UserTasksList userTaskList = new UserTasksList();
			userTaskList.available_tasks = _availableTasks;
			userTaskList.available_tasks_list_duration_sec = _availableTasksListDurationSeconds;
			userTaskList.available_tasks_list_start_time = _availableTasksListStartTimestamp;
			userTaskList.running_task = (RunningTask == null ? null : RunningTask.ToDto());
			userTaskList.running_task_start_time = _runningTaskStartTimestamp;
			return userTaskList;
		}

		/// <summary>
		/// Accesseur de lecture/écriture de la liste des tâches disponibles.
		/// </summary>
		public List<Task> AvailableTasks
		{
			get
			{
				return _availableTasks;
			}
			set
			{
				_availableTasks = value;
			}
		}

		/// <summary>
		/// Accesseur de lecture/écriture de la date de lancement de la liste des tâches
		/// disponibles.
		/// </summary>
		public long AvailableTasksListStartTimestamp
		{
			get
			{
				return _availableTasksListStartTimestamp;
			}
			set
			{
				_availableTasksListStartTimestamp = value;
			}
		}

		/// <summary>
		/// Accesseur de lecture/écriture de la durée en secondes de la liste des tâches
		/// disponibles.
		/// </summary>
		public int AvailableTasksListDurationSeconds
		{
			get
			{
				return _availableTasksListDurationSeconds;
			}
			set
			{
				_availableTasksListDurationSeconds = value;
			}
		}

		/// <summary>
		/// Accesseur de lecture/écriture de la date de lancement de la tâche en cours.
		/// </summary>
		public long RunningTaskStartTimestamp
		{
			get
			{
				return _runningTaskStartTimestamp;
			}
			set
			{
				_runningTaskStartTimestamp = value;
			}
		}

		/// <summary>
		/// Accesseur de lecture/écriture de la tâche en cours.
		/// </summary>
		public TaskData RunningTask
		{
			get
			{
				return _runningTask;
			}
			set
			{
				_runningTask = value;
			}
		}
	}
}
