namespace WinGuiV5.Utilities.Timed
{
    /// <summary>
    /// Delegate for handling task changing events. 
    /// </summary>
    public delegate void TaskChangedEventHandler(ITimedTask t);

    /// <summary>
    /// Base interface for classes that are run by the <see cref="TaskScheduler"/>.
    /// </summary>
    public interface ITimedTask
    {
        /// <summary>
        /// The name of the task. Used only for debug purposes.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Should be called by TaskScheduler only. Checks if the task needs to run and runs it if it needs to be.
        /// </summary>
        /// <param name="currentTime">The current time, which is taken from the static class <see cref="Timekeeper"/>.</param>
        /// <param name="ran">Is set true if and only if the task runs.</param>
        /// <returns>When task starts next, expressed in seconds from current time.</returns>
        [System.Obsolete("This method is obsolete. Only TaskScheduler.RunTasks should call this. Use next run changing methods instead.")]
        int RunIfNeeded(int currentTime, out bool ran);

        /// <summary>
        /// Raised when the task changes or is finished.
        /// </summary>
        /// <remarks>
        /// Will typically result in the scheduler reordering tasks.
        /// </remarks>
        event TaskChangedEventHandler RunRequest;
    }
}
