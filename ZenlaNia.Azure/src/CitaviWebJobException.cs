/*
 * Exception for a failed job that carries the job id; FromProperties builds one from a string
 * property bag.
 */
using System;
using System.Collections.Generic;

namespace ZenlaNia.Azure
{
    public class CitaviWebJobException : Exception
    {
        public string JobId { get; private set; }

        public CitaviWebJobException(string message, string jobId): base(message)
        {
            JobId = jobId;
        }

        public static CitaviWebJobException FromProperties(IDictionary<string, string> properties)
        {
            // A missing ErrorMessage falls back to a localized unknown-error text, but a missing
            // JobId throws ArgumentNullException instead of yielding an exception without an id.
            if (!properties.TryGetValue("ErrorMessage", out string errorMessage))
                errorMessage = Resources.Strings.CitaviCloudException_Unknown;

            if (!properties.TryGetValue("JobId", out string jobId))
                throw new ArgumentNullException("JobId");

            return new CitaviWebJobException(errorMessage, jobId);
        }
    }
}
