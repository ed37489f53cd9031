using System;
using System.Globalization;
using System.Text;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Base of the preprocessed text templates (SQL scripts, HTML snippets): the template's
	/// TransformText writes its text into GenerationEnvironment and returns it.
	/// </summary>
	public abstract class TextTemplateBase
	{
		#region Fields

		StringBuilder _generationEnvironment;
		readonly ToStringInstanceHelper _toStringHelper = new ToStringInstanceHelper();

		#endregion

		#region Properties

		protected StringBuilder GenerationEnvironment
		{
			get => _generationEnvironment ?? (_generationEnvironment = new StringBuilder());
			set => _generationEnvironment = value;
		}

		public ToStringInstanceHelper ToStringHelper => _toStringHelper;

		#endregion

		#region Methods

		public void Write(string textToAppend)
		{
			if (string.IsNullOrEmpty(textToAppend)) return;
			GenerationEnvironment.Append(textToAppend);
		}

		#endregion

		#region ToStringInstanceHelper

		/// <summary>
		/// Turns the values a template inserts into text, with the invariant culture unless another
		/// format provider is set, so numbers in SQL keep their dot.
		/// </summary>
		public class ToStringInstanceHelper
		{
			IFormatProvider _formatProvider = CultureInfo.InvariantCulture;

			public IFormatProvider FormatProvider
			{
				get => _formatProvider;
				set
				{
					if (value != null) _formatProvider = value;
				}
			}

			public string ToStringWithCulture(object objectToConvert)
			{
				if (objectToConvert == null) throw new ArgumentNullException(nameof(objectToConvert));

				if (objectToConvert is IConvertible convertible) return convertible.ToString(_formatProvider);
				if (objectToConvert is IFormattable formattable) return formattable.ToString(null, _formatProvider);
				return objectToConvert.ToString();
			}
		}

		#endregion
	}
}
