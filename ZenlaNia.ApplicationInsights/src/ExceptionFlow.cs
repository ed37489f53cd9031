namespace ZenlaNia.ApplicationInsights
{
	/// <summary>
	/// Tells how the program goes on after a tracked exception; it is sent with the item as its
	/// "ExceptionFlow" property.
	/// </summary>
	public enum ExceptionFlow
	{
		Unspecified = 0,
		Abort,
		Asynchronous,
		CheckSoftware,
		Continuable,
		Continue,
		Continues,
		Crash,
		DBServerManager,
		Eat,
		Expected,
		Fallback,
		Gotcha,
		Handled,
		HandledException,
		HandledGracefully,
		HandledWithLogging,
		Ignore,
		Ignored,
		Independent,
		Info,
		Informative,
		Intercepted,
		InternalAPI,
		MightEffectProjectData,
		Misc,
		Recursable,
		RequestAndContinue,
		Resume,
		Rethrow,
		ReturnAfter,
		Sequential,
		Show,
		Suppress,
		Suppressed,
		Swallow,
		Swallowed,
		Terminal,
		Terminating,
		Tool,
		Triage,
		Unexpected,
		Unhandled,
		UnhandledException,
		User,
		UserInformed,
		UserOperational,
		Warning
	}
}
