using ZenlaNia.Pdf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi
{
	public class PdfExportOptions
	{
		public PdfExportOptions()
		{
			Password = string.Empty;
			// Defaults to every annotation type, so turning on DeleteExistingAnnotations without
			// choosing types removes all of them.
			DeleteExistingAnnotationTypes = ( Enum.GetValues( typeof( AnnotType ) ) as AnnotType[] ).Cast<AnnotType>();
		}

		public bool DeleteExistingAnnotations { get; set; }

		public IEnumerable<AnnotType> DeleteExistingAnnotationTypes { get; set; }

		public bool ExportCitaviAnnotations { get; set; }

		public bool ExportDocumentAnnotations { get; set; }

		public string Password { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether or not to update the file's metadata.
		/// </summary>
		/// <value><c>true</c> if the file's metadata is to be updated, otherwise <c>false</c>.</value>
		public bool UpdateMetadata { get; set; }

		public string UserName { get; set; }
	}
}
