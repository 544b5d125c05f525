namespace BelraTro.BraleRia
{
	/// <summary>
	/// Behavior of a task
	/// </summary>
	public enum ChoiceTaskType
	{	Random,					/// 0 Task will be used for estimation
		/// <summary>
		/// Fixed has the implicit value 1 and Random has 0, because the values follow
		/// declaration order. Anything that stores or casts these as integers depends on that
		/// order, so add new task types after this member rather than before it.
		/// </summary>
		Fixed					/// 1 Task will not be used for estimation, it is here for experimenter's completeness
	}

	/// <summary>
	/// Interface for choice task management
	/// </summary>
	public interface IChoiceTaskInfo
	{
		/// <summary>
		/// Determine how many task management blocks we have
		/// </summary>
		int				GetTaskCount();

		/// <summary>
		/// Get the name of a task
		/// </summary>
		string			GetTaskLabel(int iTask);

		/// <summary>
		/// Set the name of a task
		/// </summary>
		bool			SetTaskLabel(int iTask, string strLabel);

		/// <summary>
		/// Get the type of this task
		/// </summary>
		ChoiceTaskType	GetTaskType(int iTask);

		/// <summary>
		/// Set the type of this task
		/// </summary>
		/// <param name="iTask"></param>
		/// <param name="type">The type of this task</param>
		bool			SetTaskType(int iTask, ChoiceTaskType type);

		/// <summary>
		/// Get the inclusion flag for a task
		/// </summary>
		bool			GetIncludeTask(int iTask);

		/// <summary>
		/// Set the inclusion flag for a task
		/// </summary>
		bool			SetIncludeTask(int iTask, bool bInclude);


		/// <summary>
		/// Create the task list from the data in the import file
		/// </summary>
		bool			BuildTaskListFromDataFile();

		/// <summary>
		/// Add a new task block
		/// </summary>
		bool			AddTask(string strLabel, ChoiceTaskType type, bool bInclude);

		/// <summary>
		/// Remove a task from the project
		/// </summary>
		bool			RemoveTask(int iTask);
	}
}
