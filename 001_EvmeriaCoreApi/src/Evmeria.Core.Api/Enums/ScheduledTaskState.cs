namespace Evmeria.Core.Api.Enums
{
    /// <summary>
    /// <list type="bullet">
    /// <item>
    ///     <term><see cref="ScheduledTaskState.Undefined"/></term>
    ///     <description>Represents an undefined scheduled task state.</description>
    /// </item>
    /// <item>
    ///     <term><see cref="ScheduledTaskState.Created"/></term>
    ///     <description>Represents a scheduled task has been created but not yet started.</description>
    /// </item>
    /// <item>
    ///     <term><see cref="ScheduledTaskState.InProgress"/></term>
    ///     <description>Represents a scheduled task state has been started and is running.</description>
    /// </item>
    /// <item>
    ///     <term><see cref="ScheduledTaskState.Successful"/></term>
    ///     <description>Represents a scheduled task completed successfully.</description>
    /// </item>
    /// <item>
    ///     <term><see cref="ScheduledTaskState.Error"/></term>
    ///     <description>Represents a scheduled task has encountered an error and not been completed successfully.</description>
    /// </item>
    /// <item>
    ///     <term><see cref="ScheduledTaskState.ErrorRetry"/></term>
    ///     <description>Represents a scheduled task has encountered an error and is retrying.</description>
    /// </item>
    /// </list>
    /// </summary>
    [Flags]
    public enum ScheduledTaskState
    {
        /// <summary>
        /// Each member is its own bit so states can be combined, e.g. Error | ErrorRetry gives 48.
        /// Zero has no name, yet it is what a default value holds.
        /// </summary>
        Undefined =     1,
        Created =       2,
        InProgress =    4,
        Successful =    8,
        Error =         16,
        /// <summary>
        /// A new member needs the next power of two, 64, to keep bits distinct.
        /// </summary>
        ErrorRetry =    32
    }
}
