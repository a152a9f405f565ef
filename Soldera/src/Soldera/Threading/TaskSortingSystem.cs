/*
 * Policies for reordering tasks: never, when a task is added, or when it is executed.
 */
namespace SOLDERA.Threading {

	public enum TaskSortingSystem {
		NeverReorder,
		ReorderWhenAdded,
		ReorderWhenExecuted
	}
}
