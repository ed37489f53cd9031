/*
 * Works out a unique local path in the project's Attachments folder for a file attached to a
 * reference or a knowledge item. The reference overload names the file from the reference's short
 * title through ProposeFileName. If there is no short title, it falls back to the given file name
 * or a random name. The knowledge item overload takes the file name part of the reference
 * overload's result, or the item's image description or core statement, cut to 25 characters. The
 * object overload picks between the two by runtime type, and every path is resolved by
 * Path2.GetUniqueFilePath against the folder the project's DesktopEngineConfiguration reports for
 * CitaviFolder.Attachments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi;

public static class AttachmentNameUtility 
{
	#region Methods

	/// <summary>
	/// fileNameOrExtension may be a full name such as "scan.pdf" or only an extension such as
	/// ".pdf"; with renameWithOptions false the given name is kept instead of being derived from
	/// the reference.
	/// </summary>
	public static string ProposeLocalFilePath(Reference reference, string fileNameOrExtension, bool renameWithOptions = true)
	{
		if (reference == null)
			throw new ArgumentNullException(nameof(reference));

		if (string.IsNullOrEmpty(fileNameOrExtension))
			throw new ArgumentNullException(nameof(fileNameOrExtension));

		string fileName;
			
		if (renameWithOptions)
		{
			fileName = ProposeFileName(reference);

			// Set when the whole input name, extension included, becomes the file name, so the
			// extension step below does not add it a second time.
			var hadFileNameWithExtension = false;

			if (string.IsNullOrEmpty(fileName))
			{
				// Without a short title, an extension-only input such as ".pdf" gets the base of a
				// random file name, while "scan.pdf" is used as it stands.
				if (string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(fileNameOrExtension)))
				{
					fileName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
				}
				else
				{
					fileName = fileNameOrExtension;
					hadFileNameWithExtension = true;
				}
			}

			// Example: short title "Smith. Notes" comes back from ProposeFileName as "Smith
			// Notes", and input "scan.pdf" makes Path2.AddExtension join it with ".pdf"; an input
			// without extension leaves the name without one.
			var extension = Path.GetExtension(fileNameOrExtension);
			if (!string.IsNullOrEmpty(extension) && !hadFileNameWithExtension)
				fileName = Path2.AddExtension(Path2.GetValidFileName(fileName), extension);
		}
		else
		{
			fileName = Path.GetFileName(fileNameOrExtension);
			var extension = Path.GetExtension(fileNameOrExtension);

			// Path.GetExtension(".pdf") returns ".pdf" itself, so an input that is only an
			// extension is caught here and given a random base name.
			if (string.IsNullOrEmpty(fileName) || extension == fileNameOrExtension)
				fileName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());

			// For an input without extension the suffix is empty, and EndsWith of an empty string
			// is true, so nothing is appended then.
			if (!fileName.EndsWith(Path.GetExtension(fileNameOrExtension)))
				fileName += Path.GetExtension(fileNameOrExtension);
		}

		return Path2.GetUniqueFilePath(new DirectoryInfo(reference.Project.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Attachments, reference.Project)), fileName);
	}

	public static string ProposeLocalFilePath(KnowledgeItem knowledgeItem, string fileNameOrExtension, bool renameWithOptions = true)
	{
		if (knowledgeItem == null)
			throw new ArgumentNullException(nameof(knowledgeItem));

		if (string.IsNullOrEmpty(fileNameOrExtension))
			throw new ArgumentNullException(nameof(fileNameOrExtension));

		// If we don't have a FileName just pass the arguments to the reference method, or use a random name without a reference
		if (!renameWithOptions && string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(fileNameOrExtension)))
		{
			if (knowledgeItem.Reference != null)
				return ProposeLocalFilePath(knowledgeItem.Reference, fileNameOrExtension, renameWithOptions);
			fileNameOrExtension = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + Path.GetExtension(fileNameOrExtension);
		}

		string fileName;

		if (renameWithOptions)
		{
			// The name is the file name part of the reference overload's full proposed path, or,
			// without a reference, the image description if set and otherwise the core statement;
			// periods are stripped, so Path.ChangeExtension below finds none in these names to
			// replace from.
			fileName = knowledgeItem.Reference == null
				? !string.IsNullOrEmpty(knowledgeItem.ImageDescription) ? knowledgeItem.ImageDescription.Replace(".", string.Empty) : knowledgeItem.CoreStatement.Replace(".", string.Empty)
				: Path.GetFileNameWithoutExtension(ProposeLocalFilePath(knowledgeItem.Reference, fileNameOrExtension)).Replace(".", string.Empty);

			if (string.IsNullOrEmpty(fileName))
			{
				if (!string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(fileNameOrExtension)))
				{
					fileName = Path.GetFileNameWithoutExtension(fileNameOrExtension);
				}
				else
				{
					// Path.GetRandomFileName carries its own random extension, which
					// Path.ChangeExtension below replaces.
					fileName = Path.GetRandomFileName();
				}
			}
			else if (fileName.Length > 25)
			{
				//Trim long fileNames
				fileName = fileName.Substring(0, 25);
			}

			var extension = Path.GetExtension(fileNameOrExtension);
			// An input without a period, e.g. "pdf", is used whole as the extension;
			// Path.ChangeExtension("Notes", "pdf") adds the dot and yields "Notes.pdf".
			if (string.IsNullOrEmpty(extension))
				extension = fileNameOrExtension;

			fileName = Path.ChangeExtension(fileName, extension);
			fileName = Path2.GetValidFileName(fileName);
		}
		else
		{
			// The input always has a name part here, since the name-less case returned or was
			// given a random name above.
			fileName = Path.GetFileName(fileNameOrExtension);
		}

		return Path2.GetUniqueFilePath(new DirectoryInfo(knowledgeItem.Project.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Attachments, knowledgeItem.Project)), fileName);
	}

	/// <summary>
	/// Any object other than a Reference or KnowledgeItem, null included, yields an empty string
	/// rather than a path.
	/// </summary>
	public static string ProposeLocalFilePath(object unknownItem, string fileNameOrExtension, bool renameWithOptions = true)
	{
		switch (unknownItem)
		{
			case Reference reference:
				return ProposeLocalFilePath(reference, fileNameOrExtension, renameWithOptions);
			case KnowledgeItem knowledgeItem:
				return ProposeLocalFilePath(knowledgeItem, fileNameOrExtension, renameWithOptions);
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// Returns null for a null source or an empty or whitespace short title; the property list
	/// holds only ShortTitle, so the dash join leaves that single value as it is.
	/// </summary>
	public static string ProposeFileName(Reference source, FileNameTrimType fileNameTrimType = FileNameTrimType.None)
	{
		if (source == null)
			return null;

		var references = new List<ReferencePropertyId>() { ReferencePropertyId.ShortTitle };
		var values = references.Select(ou => GetValue(source, ou)?.Replace(".", "")).ToList();

		values.RemoveAll(v => string.IsNullOrWhiteSpace(v));

		var result = string.Join(FileNameSeparatorUtility.ToStringSeparatorOld(FileNameSeparator.Dash), values);

		if (string.IsNullOrEmpty(result))
			return null;

		result = Path2.GetValidFileName(StringUtility.Clean(result));

		// The cap is 192 characters, e.g. a 200-character name loses 8 characters from the side
		// chosen by fileNameTrimType.
		if (fileNameTrimType != FileNameTrimType.None)
			result = Trim(result, fileNameTrimType, 192);

		return result;
	}

	/// <summary>
	/// Names no longer than maxLength, and any trim type other than FromStart or FromEnd, come back
	/// unchanged. Example: length 200 and maxLength 192 give offset 8; FromStart keeps the last 192
	/// characters, FromEnd the first 192.
	/// </summary>
	public static string Trim(string result, FileNameTrimType fileNameTrimType, int maxLength)
	{
		if (result.Length > maxLength)
		{
			var offset = result.Length - maxLength;
			switch (fileNameTrimType)
			{
				case FileNameTrimType.FromStart:
					return result.Substring(offset);
				case FileNameTrimType.FromEnd:
					return result.Substring(0, result.Length - offset);
			}
		}

		return result;
	}

	#endregion Methods

	#region Auxiliary Methods

	/// <summary>
	/// Returns string.Empty for an unset or unhandled property, which ProposeFileName drops as
	/// whitespace; for authors only the first person's last name is used, and a periodical's
	/// StandardAbbreviationAuto is returned as is.
	/// </summary>
	private static string GetValue(Reference reference, ReferencePropertyId propertyId)
	{
		switch (propertyId)
		{
			case ReferencePropertyId.Title:
				if (!string.IsNullOrEmpty(reference.Title))
					return reference.Title;
				break;

			case ReferencePropertyId.Periodical:
				if (reference.Periodical != null)
					return reference.Periodical.StandardAbbreviationAuto;
				break;

			case ReferencePropertyId.Subtitle:
				if (!string.IsNullOrEmpty(reference.Subtitle))
					return reference.Subtitle;
				break;

			case ReferencePropertyId.YearResolved:
				if (!string.IsNullOrEmpty(reference.YearResolved))
					return reference.YearResolved;
				break;

			case ReferencePropertyId.ShortTitle:
				if (!string.IsNullOrEmpty(reference.ShortTitle))
					return reference.ShortTitle;
				break;

			case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
				if (reference.AuthorsOrEditorsOrOrganizations.Any())
					return reference.AuthorsOrEditorsOrOrganizations.First().LastName;
				break;

			case ReferencePropertyId.CustomField1:
				if (!string.IsNullOrEmpty(reference.CustomField1))
					return reference.CustomField1;
				break;

			case ReferencePropertyId.CustomField2:
				if (!string.IsNullOrEmpty(reference.CustomField2))
					return reference.CustomField2;
				break;

			case ReferencePropertyId.CustomField3:
				if (!string.IsNullOrEmpty(reference.CustomField3))
					return reference.CustomField3;
				break;

			case ReferencePropertyId.CustomField4:
				if (!string.IsNullOrEmpty(reference.CustomField4))
					return reference.CustomField4;
				break;

			case ReferencePropertyId.CustomField5:
				if (!string.IsNullOrEmpty(reference.CustomField5))
					return reference.CustomField5;
				break;

			case ReferencePropertyId.CustomField6:
				if (!string.IsNullOrEmpty(reference.CustomField6))
					return reference.CustomField6;
				break;

			case ReferencePropertyId.CustomField7:
				if (!string.IsNullOrEmpty(reference.CustomField7))
					return reference.CustomField7;
				break;

			case ReferencePropertyId.CustomField8:
				if (!string.IsNullOrEmpty(reference.CustomField8))
					return reference.CustomField8;
				break;

			case ReferencePropertyId.CustomField9:
				if (!string.IsNullOrEmpty(reference.CustomField9))
					return reference.CustomField9;
				break;
		}

		return string.Empty;
	}

	#endregion Auxiliary Methods
}
