/*
 * Describes a task list as a protobuf-net message whose five members are all optional: the
 * available tasks with a list start time and an int duration, and a running task with its start
 * time. ToString prints the list section only when the list is non-null, and always prints the
 * other four members.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Com.NordeVo.Calls.Dto
{
	[global::ProtoBuf.ProtoContract()]
	public class UserTasksList 
	{
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="available_tasks")]
		public List<Task> available_tasks;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="available_tasks_list_start_time")]
		public long available_tasks_list_start_time;

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="available_tasks_list_duration_sec")]
		public int available_tasks_list_duration_sec;

		/// <summary>
		/// A null running_task is not written, and it prints as "running_task: " with nothing after
		/// it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="running_task")]
		public Task running_task;

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="running_task_start_time")]
		public long running_task_start_time;


		public UserTasksList()
		{
		}

		public override string ToString()
		{
			// For an empty available_tasks list the output still holds "available_tasks:[" and
			// "]", unlike a null list, which adds nothing.
			string res = "{\n";
			if (available_tasks != null) 
			{
				res += "available_tasks:[\n";
				foreach (Task i in available_tasks) {
					res += " " + i;
					res += '\n';
				}
				res += "]\n";
			}
			res += "available_tasks_list_start_time:" + " " + available_tasks_list_start_time;
			res += '\n';
			res += "available_tasks_list_duration_sec:" + " " + available_tasks_list_duration_sec;
			res += '\n';
			res += "running_task:" + " " + running_task;
			res += '\n';
			res += "running_task_start_time:" + " " + running_task_start_time;
			res += '\n';
			res += "}\n";
			return res;
		}
	}
}
