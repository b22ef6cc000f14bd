using System;

namespace Ingest.Services.FolderWatcher.WorkFlow
{
	internal delegate void WorkItemFinishtHandler(IMtsWorkItem item, object prms, MtsWorkItemResult result);
	internal delegate void WorkItemStartHandler(IMtsWorkItem item, object prms);

	internal enum MtsWorkItemResult
	{
		/// <summary>
		/// The spelling Scucceeded is part of the member name, and callers must match it as
		/// written.
		/// </summary>
		None = 0, Scucceeded = 1, Failed = 2, Cancelled = 3, Queued = 4, RejectedQueueFull = 5
	}

	internal enum MtsWorkItemPlace
	{
		/// <summary>
		/// Marks a work item's place in a chain of work items; First is 0.
		/// </summary>
		First = 0, Intermediate = 1, Last = 2
	}

	/// <summary>
	/// Working item in file work flow
	/// <para>This work item definition can introduce dead lock in IO work for the way it works.Be carefull!! </para>
	/// </summary>
	internal interface IMtsWorkItem : IDisposable
	{
		event WorkItemStartHandler ItemStarted;
		event WorkItemFinishtHandler ItemFinished;

		object CurrentParameters { get; }

		/// <summary>
		/// Gets/sets successful work item
		/// </summary>
		IMtsWorkItem SuccessWork { get; set; }
		/// <summary>
		/// Gets/sets unsuccessful work item
		/// </summary>
		IMtsWorkItem FailedWork { get; set; }

		MtsWorkItemPlace WorkPlace { get; set; }

		/// <summary>
		/// Runs with the given parameters and returns the outcome; CurrentParameters exposes the
		/// parameters the item holds.
		/// </summary>
		MtsWorkItemResult Work(object prms);

		void Cancel();
	}
}
