/*
 * Describes one project in the settings: its file path, a name taken from the file name, a team
 * flag taken from the extension, and a color scheme. It can be built from an open project, from a
 * bare path, or from XML, and Save writes the same two elements that the XML constructor reads
 * back.
 */
using ZenlaNia.Citavi;
using ZenlaNia.Drawing;
using System;
using System.IO;
using System.Xml;

namespace ZenlaNia.Citavi.Settings
{
	public class KnownProject
	{
		/// <summary>
		/// Light is the default and stays in place when the XML has no ColorSchemeIdentifier
		/// element.
		/// </summary>
		ColorSchemeIdentifier _colorSchemeIdentifier = ColorSchemeIdentifier.Light;

		internal KnownProject (Project project)
		{
			FilePath = project.ProjectInfo.FilePath;
			IsTeamProject = project.ProjectInfo.IsTeamProject;
			Name = Path.GetFileNameWithoutExtension(FilePath);
			ColorSchemeIdentifier = project.ProjectSettings.ColorScheme.Identifier;
		}

		internal KnownProject (string filePath)
		{
			FilePath = filePath;
			Name = Path.GetFileNameWithoutExtension(filePath);
			// A path counts as a team project when its extension matches the team extension,
			// ignoring case.
			IsTeamProject = Path.GetExtension(filePath).Equals(Resources.FileDialogFilters.CitaviTeamDefaultExtension,StringComparison.OrdinalIgnoreCase);
			ColorSchemeIdentifier = ColorSchemeIdentifier.Light;
		}

		/// <summary>
		/// Reads elements until ReadToElement returns false and ignores names it does not know.
		/// Name and IsTeamProject are not stored; they are derived again from FilePath.
		/// </summary>
		internal KnownProject (XmlReader r, Version version)
		{
			while (r.ReadToElement())
				switch (r.Name)
				{
					case "ColorSchemeIdentifier": _colorSchemeIdentifier = r.ReadString().ParseEnum<ColorSchemeIdentifier>(); break;
					case "FilePath":
						FilePath = r.ReadString();
						Name = Path.GetFileNameWithoutExtension(FilePath);
						IsTeamProject = Path.GetExtension(FilePath).Equals(Resources.FileDialogFilters.CitaviTeamDefaultExtension,StringComparison.OrdinalIgnoreCase);
					break;
				}
		}

		public ColorSchemeIdentifier ColorSchemeIdentifier
		{
			get { return _colorSchemeIdentifier; }
			set { _colorSchemeIdentifier = value; }
		}
		public string FilePath { get; private set; }
		public bool IsTeamProject { get; private set; }
		public string Name { get; private set; }

		public bool Exists ()
		{
			return File.Exists(FilePath);
		}

		/// <summary>
		/// The color scheme is written as its enum name, which the XML constructor turns back into
		/// the value with ParseEnum.
		/// </summary>
		internal void Save (XmlWriter writer)
		{
			writer.WriteStartElement("KnownProject");
			writer.WriteElementString("ColorSchemeIdentifier", ColorSchemeIdentifier.ToString());
			writer.WriteElementString("FilePath", FilePath);
			writer.WriteEndElement();
		}
		public override string ToString ()
		{
			return FilePath;
		}
	}
}
