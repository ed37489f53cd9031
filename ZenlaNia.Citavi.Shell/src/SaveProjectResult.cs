/*
 * Result of a project save: a success flag, an optional exception, a message, and a feedback value
 * the constructor derives from the flag.
 */
using System;

namespace ZenlaNia.Citavi.Shell
{
    internal class SaveProjectResult
    {
        #region Constructors

        internal SaveProjectResult(bool success, ProjectSaveFeedback feedback = ProjectSaveFeedback.Empty, Exception error = null, string message = null)
        {
            Success = success;
            Error = error;

            // An empty message falls back to the error's text. For example, success false with
            // only an exception gives that exception's Message and Feedback Error; an explicit
            // non-Empty feedback is kept as passed.
            if (string.IsNullOrEmpty(message)) { if (error != null) message = error.Message; }
            Message = message;

            if (success) { Feedback = feedback == ProjectSaveFeedback.Empty ? ProjectSaveFeedback.Success : feedback; }
            else { Feedback = feedback == ProjectSaveFeedback.Empty ? ProjectSaveFeedback.Error : feedback; }
        }

        #endregion

        #region Properties

        public Exception Error { get; internal set; }
        public ProjectSaveFeedback Feedback { get; internal set; }
        public string Message { get; private set; }
        public bool Success { get; internal set; }

        #endregion
    }
}
