/*
 * A scheduled task whose base payload is a QueuePaylod envelope holding a queue type and a typed
 * payload. The Type and Payload properties read that envelope and write it back to the base
 * payload after each change. The task name is exposed read-only, and the priority is always High.
 */
using Evmeria.Core.Api.Enums;
using Evmeria.Core.Shared.Enums;
using Newtonsoft.Json;

namespace Evmeria.Core.Api
{
    public class QueueScheduledTask<TPayload> : ScheduledTask<QueuePaylod<TPayload>> where TPayload : class
    {
        private const string TaskName = "QueueSchedulerTask";

        /// <summary>
        /// A new task gets an empty envelope and a fixed task name. A wrapped task keeps whatever
        /// it already has.
        /// </summary>
        public QueueScheduledTask() : this(new ScheduledTask())
        {
            base.Payload = new QueuePaylod<TPayload>();
            base.Task = TaskName;
            Name = TaskName;
        }

        public QueueScheduledTask(ScheduledTask scheduledTask) : base(scheduledTask)
        {
        }

        /// <summary>
        /// Both values already live inside the base payload, so they are left out of JSON to avoid
        /// writing them twice.
        /// </summary>
        [JsonIgnore]
        public QueueType Type
        {
            get { return base.Payload.Type; }
            set { var payload = base.Payload; payload.Type = value; base.Payload = payload; }
        }

        [JsonIgnore]
        new public TPayload Payload
        {
            get { return base.Payload.Payload; }
            set { var payload = base.Payload; payload.Payload = value; base.Payload = payload; }
        }

        [JsonIgnore]
        new public string Task
        {
            get
            {
                return base.Task;
            }
        }

        public override ScheduledTaskPriority Priority
        {
            get { return ScheduledTaskPriority.High; }
        }
    }
}
