/*
 * Wraps compiler errors for an error list. ErrorListEventArgs carries one error to event handlers.
 * CompilerErrorProxy exposes an error's line, column and text, and picks an icon for it.
 * CompilerErrorProxyCollection turns a whole CompilerErrorCollection into proxies.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using ZenlaNia.Citavi.Shell.Properties;

namespace ZenlaNia.Citavi.Shell.Scripting
{
	public class ErrorListEventArgs : EventArgs
	{
		CompilerError _compilerError;

		public ErrorListEventArgs(CompilerError compilerError)
		{
			_compilerError = compilerError;
		}

		public CompilerError CompilerError
		{
			get { return _compilerError; }
		}
	}

	class CompilerErrorProxy
	{
		CompilerError _innerError;

		public CompilerErrorProxy(CompilerError innerError)
		{
			_innerError = innerError;
		}

		public int Column
		{
			get { return _innerError.Column; }
		}

		public string ErrorText
		{
			get { return _innerError.ErrorText; }
		}

		public Bitmap Icon
		{
			get
			{
				// A warning gets the exclamation bitmap; every other entry counts as an error and
				// gets the error bitmap.
				if (_innerError.IsWarning)
					return Properties.Resources.WindowsExclamation;
				return Properties.Resources.Error32;
			}
		}

		internal CompilerError InnerError
		{
			get { return _innerError; }
		}

		public int Line
		{
			get { return _innerError.Line; }
		}
	}

	class CompilerErrorProxyCollection : List<CompilerErrorProxy>
	{
		/// <summary>
		/// Adds one proxy per error, in enumeration order, so an empty collection gives an empty
		/// list.
		/// </summary>
		public CompilerErrorProxyCollection(CompilerErrorCollection compilerErrors)
		{
			foreach (CompilerError compilerError in compilerErrors)
			{
				Add(new CompilerErrorProxy(compilerError));
			}
		}
	}
}
