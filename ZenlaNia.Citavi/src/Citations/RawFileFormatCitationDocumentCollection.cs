using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// The manuscript files of a <see cref="RawFileFormatPublication"/>, in the order they are
	/// formatted.
	/// </summary>
	public class RawFileFormatCitationDocumentCollection : List<RawFileFormatCitationDocument>
	{
		/// <summary>
		/// The document read from this file (case ignored), or null.
		/// </summary>
		public RawFileFormatCitationDocument FindFileName(string fileName) =>
			Find(document => string.Equals(document.FileName, fileName, StringComparison.OrdinalIgnoreCase));

		/// <summary>
		/// Moves the document to the given position.
		/// </summary>
		public void Move(int newIndex, RawFileFormatCitationDocument document)
		{
			Remove(document);
			Insert(newIndex, document);
		}
	}
}
