/*
 * Pairs an arbitrary value with display text. ToString returns the text, so list controls show the
 * text while the value stays attached.
 */
using System;

namespace ZenlaNia.Installer.Controls
{
	internal class ComboBoxHelper
	{
		#region Constructors

		internal ComboBoxHelper(object value, string text)
		{
			_value = value;
			_text = text;
		}

		#endregion
		#region Methods

		public override string ToString()
		{
			return _text;
		}

		#endregion
		#region Properties

		internal string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		internal object Value
		{
			get { return _value; }
			set { _value = value; }
		}

		#endregion
		#region Fields

		private object _value;
		private string _text = String.Empty;

		#endregion
	}
}
