/*
 * Holds the logger's shared names and formats: file names and layout templates used to build
 * targets, the property names each log event carries, and the parameter names a configuration may
 * enable.
 */
namespace Evmeria.Core.Logger
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Define constants internal values
    /// </summary>
    internal static class Constants
    {
        public const string DefaultLogFileName = "Evmeria.Core.Logger.log";
        public const string ArchiveDateFormat = "yyyyMMdd";
        public const string NewlineSeparatorFormat = "{newline}";
        /// <summary>
        /// Template for a target parameter's layout: the CustomPropertyFormat placeholder is
        /// replaced by a parameter name, so TraceId gives ${event-properties:item=TraceId}, which
        /// reads the value NLogService sets under that name.
        /// </summary>
        public const string CustomPropertyLayoutFormat = "${event-properties:item={CustomProperty}}";
        public const string CustomPropertyFormat = "{CustomProperty}";
        public const string CallsiteLayoutFormat = "${callsite}";
        public const string DateLayoutFormat = "${date}";
        public const string DefaultValueMessageParam = "-";

        public const string DateParam = "Date";
        public const string MachineNameParam = "MachineName";
        public const string LevelParam = "Level";
        public const string LoggerParam = "Logger";
        public const string CallsiteParam = "Callsite";
        public const string TraceIdParam = "TraceId";
        public const string SystemNameParam = "SystemName";
        public const string ProcessNameParam = "ProcessName";
        public const string SubProcessNameParam = "SubProcessName";
        public const string PayloadParam = "Payload";
        public const string Extra1Param = "Extra1";
        public const string Extra2Param = "Extra2";
        public const string Extra3Param = "Extra3";
        public const string MessageParam = "Message";
        public const string ExceptionParam = "Exception";
        /// <summary>
        /// Not in AllowedLogParameters, so no configuration can enable it; NLogService adds it
        /// itself as a line of 100 of the character below.
        /// </summary>
        public const string NewlineSeparatorParam = "NewlineSeparator";
        public const char DefaultCharValueNewlineSeparatorParam = '-';
        public const string CreatedAtIntParam = "CreatedAtInt";
        public const string CreatedAtIntFormat = "yyyyMMddHH";

        /// <summary>
        /// Every parameter name a configuration may enable, 16 in all; LoggerBase rejects other
        /// names, DatabaseLogger requires all of them, and NLogService seeds its property
        /// dictionary from this list.
        /// </summary>
        public static readonly List<string> AllowedLogParameters = new List<string>() { DateParam, MachineNameParam, LevelParam, LoggerParam, CallsiteParam, TraceIdParam, SystemNameParam, ProcessNameParam, SubProcessNameParam, PayloadParam, Extra1Param, Extra2Param, Extra3Param, MessageParam, ExceptionParam, CreatedAtIntParam };

        public const string DefaultTableName = "LogTrace";
    }
}
