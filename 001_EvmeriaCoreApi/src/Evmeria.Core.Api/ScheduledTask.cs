/*
 * Describes a scheduled task in two forms that share one state. ScheduledTask stores the payload
 * as a raw string and is the form used in collections and responses. ScheduledTask<TPayload> wraps
 * a ScheduledTask and forwards every property to it, converting only Payload between JSON and
 * TPayload. Because the wrapper writes straight through, a change made through either form shows
 * in the other, except for the cached typed payload.
 */
using Evmeria.Core.Shared.Enums;
using System;
using Evmeria.Core.Api.Enums;
using Newtonsoft.Json;
using Evmeria.Core.Extensions;

namespace Evmeria.Core.Api
{
    public class ScheduledTask : IScheduledTask<string>
    {
        /// <summary>
        /// New tasks start at Low priority unless it is set.
        /// </summary>
        public virtual ScheduledTaskPriority Priority { get; set; } = ScheduledTaskPriority.Low;

        public Guid Id { get; set; }

        public Guid SystemDefId { get; set; }

        public virtual string Task { get; set; }
        
        public virtual string Name { get; set; }
        
        public string Description { get; set; }
        
        public DateTime StartDate { get; set; }
        
        public DateTime? EndDate { get; set; }
        
        public string Payload { get; set; }
        
        public string Message { get; set; }
        
        public string Extra1 { get; set; }
        
        public string Extra2 { get; set; }
        
        public string Extra3 { get; set; }
        
        public ScheduledTaskState Status { get; set; }
    }

    public class ScheduledTask<TPayload> : IScheduledTask<TPayload>
    {
        /// <summary>
        /// The wrapped task holds all the state; the wrapper adds only the cached payload.
        /// </summary>
        private readonly ScheduledTask _scheduledTask;
        private TPayload _payload;

        public ScheduledTask()
        {
            _scheduledTask = new ScheduledTask();
        }

        /// <summary>
        /// Wraps the given instance without copying it, so every setter here changes the caller's
        /// object.
        /// </summary>
        public ScheduledTask(ScheduledTask scheduledTask)
        {
            _scheduledTask = scheduledTask;
        }

        public Guid Id
        {
            get { return _scheduledTask.Id; }
            set { _scheduledTask.Id = value; }
        }

        public Guid SystemDefId
        {
            get { return _scheduledTask.SystemDefId; }
            set { _scheduledTask.SystemDefId = value; }
        }

        public virtual string Task
        {
            get { return _scheduledTask.Task; }
            set { _scheduledTask.Task = value; }
        }

        public virtual string Name
        {
            get { return _scheduledTask.Name; }
            set { _scheduledTask.Name = value; }
        }

        public string Description
        {
            get { return _scheduledTask.Description; }
            set { _scheduledTask.Description = value; }
        }

        public DateTime StartDate
        {
            get { return _scheduledTask.StartDate; }
            set { _scheduledTask.StartDate = value; }
        }

        public DateTime? EndDate
        {
            get { return _scheduledTask.EndDate; }
            set { _scheduledTask.EndDate = value; }
        }

        public TPayload Payload
        {
            get
            {
                // Deserialized on the first read and then cached; a null result is read again next
                // time. Once a value is cached, changes made directly to the wrapped task's string
                // Payload are not seen here until Payload is set through this wrapper.
                return _payload ?? (_payload = !_scheduledTask.Payload.IsNullOrEmpty()
                    ? _scheduledTask.Payload.FromJSON<TPayload>()
                    : default(TPayload));
            }
            set
            {
                // Writes the JSON string first and then the cache, so both forms agree. Assigning
                // null clears the string.
                _scheduledTask.Payload = value?.ToJSON();
                _payload = value;
            }
        }

        public string Message
        {
            get { return _scheduledTask.Message; }
            set { _scheduledTask.Message = value; }
        }

        public string Extra1
        {
            get { return _scheduledTask.Extra1; }
            set { _scheduledTask.Extra1 = value; }
        }

        public string Extra2
        {
            get { return _scheduledTask.Extra2; }
            set { _scheduledTask.Extra2 = value; }
        }

        public string Extra3
        {
            get { return _scheduledTask.Extra3; }
            set { _scheduledTask.Extra3 = value; }
        }

        public ScheduledTaskState Status
        {
            get { return _scheduledTask.Status; }
            set { _scheduledTask.Status = value; }
        }

        public virtual ScheduledTaskPriority Priority
        {
            get
            {
                return _scheduledTask.Priority;
            }
            set
            {
                _scheduledTask.Priority = value;
            }
        }
    }
}
