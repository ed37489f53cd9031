/*
 * Exception that carries a citation style's file name, name, id and schema version alongside a
 * fixed message.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class CitationStyleNewerThanCitaviVersionException : ApplicationException
	{
		#region Properties
		/// <summary>
		/// The text is constant and leaves out the carried values, so callers needing the style's
		/// details must read the properties.
		/// </summary>
		public override string Message
		{
			get
			{
				return "The citation style is newer than the Citavi version you are using.";
			}
		}

		public string FileName { get; }

		public string Name { get; }

		public Guid Id { get; }

		public Version SchemaVersion { get; }
		#endregion

		#region Constructors
		public CitationStyleNewerThanCitaviVersionException(string fileName, string name, Guid id, Version schemaVersion)
		{
			FileName = fileName;
			Name = name;
			Id = id;
			SchemaVersion = schemaVersion;
		}
		#endregion
	}
}
