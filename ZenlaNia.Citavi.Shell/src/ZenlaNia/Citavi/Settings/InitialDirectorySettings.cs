/*
 * Remembers, for each dialog context, the folder a file dialog last used, in a dictionary held by
 * the settings base class. GetInitialDirectory returns the remembered folder while it still
 * exists, and otherwise the given default or the personal documents folder. The
 * SetInitialDirectoryContext overloads record a folder, and LoadC4Settings reads the older XML
 * form.
 */
using ZenlaNia.Citavi;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using System.Xml;

namespace ZenlaNia.Citavi.Settings
{
	public class InitialDirectorySettings : CitaviSettingsBase
	{
		public InitialDirectorySettings(CitaviSettingsProvider provider) : base(provider)
		{
		}

		[DataMember]
		private Dictionary<InitialDirectoryContext, string> Dictionary { get => GetValueOrCreateInstance<Dictionary<InitialDirectoryContext, string>>();	set => SetValue(value); }

		public string GetInitialDirectory(InitialDirectoryContext context, string defaultPath = null)
		{
			string path;
			// A stored folder that no longer exists falls back too. Example: with no entry and
			// defaultPath null, the documents folder is returned.
			if (!Dictionary.TryGetValue(context, out path) || !Directory.Exists(path))
			{
				path = defaultPath == null ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : defaultPath;
			}

			return path;
		}

		internal void LoadC4Settings(XmlReader r, Version version)
		{
			// Each Path element applies to the last valid Context element read before it; a Path
			// with no valid context before it is skipped.
			string context = null;
			while (r.ReadToElement())
			{
				if (r.NodeType == XmlNodeType.Element)
				{
					switch (r.Name)
					{
						case "Context":
						context = r.ReadElementContentAsString();
						if (!Enum.IsDefined(typeof(InitialDirectoryContext), context)) context = null;
						break;
						case "Path":
						if (string.IsNullOrEmpty(context)) continue;
						Dictionary[StringUtility.ParseEnum<InitialDirectoryContext>(context)] = r.ReadElementContentAsString();
						break;
					}

				}
			}

		}

		public void SetInitialDirectoryContext(InitialDirectoryContext context, System.Windows.Forms.FileDialog fileDialog)
		{
			if (fileDialog == null) throw new ArgumentNullException("fileDialog");
			 // Stores the directory of the chosen file, not the file name.
			 SetInitialDirectoryContext(context, Path.GetDirectoryName(fileDialog.FileName));
		}
		public void SetInitialDirectoryContext(InitialDirectoryContext context, string path)
		{
			if (!Enum.IsDefined(typeof(InitialDirectoryContext), context)) throw new ArgumentException();
			if (string.IsNullOrEmpty(path)) throw new ArgumentNullException("path");

			Dictionary[context] = path;
		}
	}
}
