/*
 * Offers a composer's output to clipboard or drag-and-drop consumers as RTF, plain or Unicode
 * text, or as the composer object itself under its full type name. A text request uses a Word
 * instance under the mouse pointer when there is one: the composed document is matched to Word's
 * current selection and then converted. Without such a Word instance, the composer writes the text
 * format directly. Any other format puts the composer into the base store the first time and then
 * reads from there.
 */
using ZenlaNia.Citavi.Composition;
using ZenlaNia.WordProcessing;
using Microsoft.Office.Interop.Word;
using System;
using System.Linq;

namespace ZenlaNia.Citavi.Shell
{
	public class ComposerDataObject<T> : JsonDataObject where T : class, IComposer
	{
		#region Fields

		T _composer;

		#endregion Fields

		#region Constructors

		public ComposerDataObject(T composer) => _composer = composer;

		#endregion Constructors

		#region Methods

		public override object GetData(string format, bool autoConvert)
		{
			if (autoConvert)
			{
				switch (format)
				{
					case "Rich Text Format":
					case "Text":
					case "UnicodeText":
						var composer = _composer as ReferenceCollectionComposer;
						// Grouping is turned off on a reference collection composer before any
						// text output. The flag is never reset here, so it stays set on the shared
						// composer.
						if (composer != null) composer.SuppressGrouping = true;

						dynamic word = WordApplication.IsUnderMousePointer ? WordApplication.RunningInstance : null;

						if (word == null)
						{
							TextFormat textFormat = format == "Rich Text Format" ? TextFormat.Rtf : TextFormat.Text;
							return _composer.Compose(textFormat);
						}

						var document = _composer.ComposeDocument();

						if (word.Selection != null)
						{
							AsposeWordsUtility.MatchToWord(document, word.Selection.Range as Range);
						}

						return format == "Rich Text Format" ? RtfUtility.DocumentToRtf(document, null) : document.ToString(Aspose.Words.SaveFormat.Text);
				}
			}

			// The composer is stored only while the base holds no formats yet, so later non-text
			// requests reuse that entry.
			if (!base.GetFormats(false).Any()) SetData(_composer);
			return base.GetData(format, autoConvert);
		}

		public override bool GetDataPresent(string format, bool autoConvert)
		{
			if (autoConvert)
			{
				switch (format)
				{
					case "Rich Text Format":
					case "UnicodeText":
					case "Text":
						return true;
				}
			}

			return format.Equals(_composer.GetType().FullName, StringComparison.Ordinal);
		}

		public override string[] GetFormats(bool autoConvert) => new[] { "Rich Text Format", "UnicodeText", "Text", _composer.GetType().FullName };
		#endregion Methods
	}
}
