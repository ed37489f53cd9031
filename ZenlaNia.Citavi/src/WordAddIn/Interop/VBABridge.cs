using System;
using System.Globalization;
using Microsoft.Office.Interop.Word;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// Runs the add-in's VBA macros in the Word instance that holds a document, with the document as the
	/// macro's first argument before the caller's ones. A failing run does not
	/// throw: it is kept in <see cref="LastException"/> and the run gives the default value, so callers
	/// check the result and then the exception.
	/// </summary>
	public static class VBABridge
	{
		#region Properties

		/// <summary>
		/// The exception of the last failed run; null after a run that succeeded.
		/// </summary>
		public static Exception LastException { get; internal set; }

		#endregion

		#region Methods

		public static void RunMacro(Document document, WordMacro macro, params object[] args)
		{
			Run(document, macro, args);
		}

		/// <summary>
		/// Runs the macro and converts what it gives to T: arrays element by element (Word hands back
		/// untyped arrays), simple values by conversion. Null or a failed run gives default(T).
		/// </summary>
		public static T RunMacro<T>(Document document, WordMacro macro, params object[] args)
		{
			var result = Run(document, macro, args);

			try
			{
				return (T)ConvertResult(result, typeof(T));
			}
			catch (Exception ex)
			{
				LastException = ex;
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat, ("Macro", macro.ToString()));
				return default(T);
			}
		}

		private static object ConvertResult(object result, Type type)
		{
			if (result == null || result is DBNull)
				return type.IsValueType ? Activator.CreateInstance(type) : null;

			if (type.IsInstanceOfType(result))
				return result;

			if (type.IsArray && result is Array array)
			{
				var elementType = type.GetElementType();
				var typedArray = Array.CreateInstance(elementType, array.Length);
				var i = 0;

				foreach (var item in array)
					typedArray.SetValue(ConvertResult(item, elementType), i++);

				return typedArray;
			}

			if (type.IsEnum)
				return Enum.ToObject(type, Convert.ToInt32(result, CultureInfo.InvariantCulture));

			return Convert.ChangeType(result, type, CultureInfo.InvariantCulture);
		}

		private static object Run(Document document, WordMacro macro, object[] args)
		{
			LastException = null;

			try
			{
				if (document == null)
					throw new ArgumentNullException(nameof(document));

				var arguments = new object[(args?.Length ?? 0) + 1];
				arguments[0] = document;
				args?.CopyTo(arguments, 1);

				return document.Application.Run(macro.ToString(), arguments);
			}
			catch (Exception ex)
			{
				LastException = ex;
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat, ("Macro", macro.ToString()));
				return null;
			}
		}

		#endregion
	}
}
