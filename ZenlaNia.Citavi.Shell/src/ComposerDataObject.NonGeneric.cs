using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi;
using ZenlaNia.WordProcessing;
using ZenlaNia.Citavi.Composition;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Wraps a composer so drop targets and the clipboard can get it as RTF or text, built only
	/// when asked for, and also under a "&lt;collected type&gt;Collection" format.
	/// </summary>
	public class ComposerDataObject : DataObject
	{
		//============================================================
		#region Fields
		//============================================================
		string _collectedTypeName;
		System.Type _composerType;
		#endregion

		//============================================================
		#region Constructors 
		//============================================================
		public ComposerDataObject(IComposer composer)
			: base(composer)
		{
			_collectedTypeName = composer.CollectedTypeName;
			_composerType = composer.GetType();
		}
		#endregion

		//============================================================
		#region Methods
		//============================================================
		public override object GetData(string format, bool autoConvert)
		{
			if (autoConvert)
			{
				switch (format)
				{
					case "Rich Text Format":
					case "Text":
					case "UnicodeText":
						// The composer is stored under a format whose name contains "Composer";
						// the first such format is taken as the original data.
						string innerFormat = GetFormats(false).Find(item => item.Contains("Composer")); // Find the value that was originally submitted
						// With no composer entry, text requests get an empty string rather than
						// null.
						if (innerFormat == null) return string.Empty; // If there is no format in it that refers to the original data, return an empty string

						var composer = base.GetData(innerFormat, false) as IComposer; // Get the composer from the dataobject (inner format is the orginal format)

						// Word is only used when it is under the mouse, so a drop onto Word gets
						// output matched to that Word instance; other targets get the composer's
						// own formatting.
						var wordApp = WordApplication.IsUnderMousePointer ? WordApplication.GetRunningApplication() : null; // Check if Microsoft Word is running under the mouse pointer

						// If no Word instance is running
						if (wordApp == null)
						{
							// Set the TextFormat
							TextFormat textFormat = format == DataFormats.Rtf ? TextFormat.Rtf : TextFormat.Text;
							return composer.Compose(textFormat);
						}
						else // If Word is running under the mouse pointer
						{
							var rtcDocument = composer.ComposeDocument();
							// Matching runs before conversion, so both the RTF and the plain text
							// come from the matched document.
							AsposeWordsUtility.MatchToWord(rtcDocument, wordApp);
							return format == DataFormats.Rtf ? RtfUtility.ToRtf(rtcDocument) : rtcDocument.DocumentToPlainText(); // Return RTF if the format is rich text, otherwise return plain text
						}

					default:
						// Otherwise check if the format is the collected type name plus the "Collection"
						// This is the case when dragging single records
						if (!string.IsNullOrEmpty(_collectedTypeName) && string.CompareOrdinal(format, _collectedTypeName + "Collection") == 0)
							// If yes then simply return the object and the type of the composer
							return base.GetData(_composerType);
						break;
				}
			}

			// Otherwise simply return the object
			return base.GetData(format, autoConvert);
		}

		/// <summary>
		/// Must report the same extra formats that GetData builds, because targets check for a
		/// format before they fetch it.
		/// </summary>
		public override bool GetDataPresent(string format, bool autoConvert)
		{
			if (autoConvert)
			{
				switch (format)
				{
					case "Rich Text Format":
					case "UnicodeText":
					case "Text": return true;
					default:
						if (!string.IsNullOrEmpty(_collectedTypeName) && string.CompareOrdinal(format, _collectedTypeName + "Collection") == 0)
							return true;
						break;
				}
			}

			return base.GetDataPresent(format, autoConvert);
		}

		public override string[] GetFormats(bool autoConvert)
		{
			// If auto convert is enabled
			if (autoConvert)
			{
				// Get the formats
				var formats = new System.Collections.Generic.List<string>(base.GetFormats(false));

				formats.Add(DataFormats.Rtf);
				formats.Add(DataFormats.UnicodeText);
				formats.Add(DataFormats.Text);
				// Add the collected type name plus the "Collection" if the collected type name is not empty
				// This is the case when dragging single records
				if (!string.IsNullOrEmpty(_collectedTypeName))
					formats.Add(_collectedTypeName + "Collection");

				return formats.ToArray();
			}

			return base.GetFormats(false);
		}
		#endregion
	}
}
