/*
 * One log record holding a timestamp, machine, level, logger and call site, and a trace id. It
 * also has system, process and sub-process names, a payload, three extra text slots, a message,
 * exception text and a numeric creation value.
 */
using System;

namespace Evmeria.Core.Api.DTO.Entity
{
    public class LogTraceComplexDTO
    {
        public Guid Id { get; set; }
        public DateTime Date { get; set; }
        public string MachineName { get; set; }
        public string Level { get; set; }
        public string Logger { get; set; }
        public string Callsite { get; set; }
        public string TraceId { get; set; }
        public string SystemName { get; set; }
        public string ProcessName { get; set; }
        public string SubProcessName { get; set; }
        public string Payload { get; set; }
        public string Extra1 { get; set; }
        public string Extra2 { get; set; }
        public string Extra3 { get; set; }
        public string Message { get; set; }
        public string Exception { get; set; }
        /// <summary>
        /// A long kept next to Date; this class does not fix its unit.
        /// </summary>
        public long CreatedAtInt { get; set; }
    }
}
