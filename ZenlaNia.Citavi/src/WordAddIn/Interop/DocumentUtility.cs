using System;
using Microsoft.Office.Interop.Word;

namespace ZenlaNia.Citavi.WordAddIn.Interop
{
	/// <summary>
	/// Runs the add-in's macros on a document (see <see cref="VBABridge"/>) and answers questions about it.
	/// </summary>
	public static class DocumentUtility
	{
		#region Methods

		/// <summary>
		/// Whether the document has a style of that (local) name.
		/// </summary>
		public static bool HasStyle(this Document document, string styleName)
		{
			foreach (Style style in document.Styles)
			{
				if (string.Equals(style.NameLocal, styleName, StringComparison.Ordinal))
					return true;
			}

			return false;
		}

		public static void RunMacro(this Document document, WordMacro macro, params object[] args)
		{
			VBABridge.RunMacro(document, macro, args);
		}

		public static T RunMacro<T>(this Document document, WordMacro macro, params object[] args)
		{
			return VBABridge.RunMacro<T>(document, macro, args);
		}

		#endregion
	}
}
