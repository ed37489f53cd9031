/*
 * Gathers one task's type, due date, notes, importance and state from string field values and
 * gives them back as strings. Only Type decides whether IsValid passes.
 */
using ZenlaNia.ApplicationInsights;
using System;

namespace ZenlaNia.Citavi.DataExchange.Proxy
{
    internal class TaskProxy
    {
        /// <summary>
        /// The due date stays the raw string it was given; it is never parsed.
        /// </summary>
        public string DueDate = string.Empty;

        /// <summary>
        /// Null until SetValue parses an importance, so GetValue can tell an unset value from the
        /// enum's default.
        /// </summary>
        public TaskImportance? Importance;

        public string Notes = string.Empty;

        public TaskState? State;

        public string Type = string.Empty;

        public bool IsValid => Type != string.Empty;

        public string GetValue(ImportFieldType fieldType)
        {
            switch (fieldType)
            {
                case ImportFieldType.TaskDueDate:
                    return DueDate;

                case ImportFieldType.TaskImportance:
                    // A set value comes back as its enum member name, an unset one as an empty
                    // string.
                    return Importance.HasValue ? Importance.ToString() : string.Empty;

                case ImportFieldType.TaskNotes:
                    return Notes;

                case ImportFieldType.TaskState:
                    return State.HasValue ? State.ToString() : string.Empty;

                case ImportFieldType.TaskType:
                    return Type;

                default:
                    Telemetry.TrackTrace("Unsupported TaskField", SeverityLevel.Error, ("FieldType", fieldType));
                    return string.Empty;
            }
        }

        public void SetValue(ImportFieldType fieldType, string value)
        {
            switch (fieldType)
            {
                case ImportFieldType.TaskDueDate:
                    DueDate = value;
                    break;

                case ImportFieldType.TaskImportance:
                    // Enum.Parse is case-sensitive here and throws for null, empty or unknown
                    // names, while numeric strings are accepted as the underlying value; State is
                    // parsed the same way.
                    Importance = (TaskImportance)Enum.Parse(typeof(TaskImportance), value);
                    break;

                case ImportFieldType.TaskNotes:
                    Notes = value;
                    break;

                case ImportFieldType.TaskState:
                    State = (TaskState)Enum.Parse(typeof(TaskState), value);
                    break;

                case ImportFieldType.TaskType:
                    Type = value;
                    break;
            }
        }
    }
}
