/*
 * Holds the backup options: whether a backup is made, which folder it goes to and how many
 * generations are kept, each read and written through the settings base class. The folder path is
 * stored with the personal documents folder or the user data folder replaced by a placeholder
 * token, and the getter expands the token back to a real path when read. LoadXml reads the older
 * XML form of these settings and passes each value through the same setters.
 */
using ZenlaNia.Citavi;
using System;
using System.Runtime.Serialization;
using System.Xml;

namespace ZenlaNia.Citavi.Settings
{
	public class BackupSettings : CitaviSettingsBase
	{
		private string _folderPath = string.Empty;

		public BackupSettings(CitaviEngine engine, CitaviSettingsProvider provider) : base(provider)
		{
			Engine = engine;
		}

		private CitaviEngine Engine { get; }

		[DataMember, System.ComponentModel.DefaultValue(true)]
		public bool CreateBackup { get => AdminSettings.DisableBackup ? false : GetValue<bool>(); set => SetValue(value); }

		[DataMember, System.ComponentModel.DefaultValue("")]
		[CitaviSettingsProperty(DesktopOnly = true)]
		public string FolderPath
		{
			get
			{
				// The cached field is loaded from storage only while it is empty, so a path
				// assigned by the setter in this session is reused as it stands.
				if (string.IsNullOrEmpty(_folderPath))
				{
					_folderPath = GetValue<string>();
				}
				// With nothing stored, the configured backup folder is cached and returned as it
				// is, without placeholder expansion.
				if (string.IsNullOrEmpty(_folderPath) && Engine.DesktopEngineConfiguration != null)
				{
					_folderPath = Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Backup);
				}
				else if (_folderPath.IndexOf("%MyDocuments%") != -1)
				{
					var myDocumentsFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					return _folderPath.Replace("%MyDocuments%", myDocumentsFolderPath);
				}
				else if (_folderPath.StartsWith("%CitaviUserData%"))
				{
					var userDataPath = Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData);
					return _folderPath.Replace("%CitaviUserData%", userDataPath);
				}
				return _folderPath;
			}
			set
			{
				if (Engine.DesktopEngineConfiguration != null)
				{
					// Before the path is stored, whichever of these two folders it contains is
					// replaced by its token; without a desktop configuration the path is stored
					// unchanged.
					string dp = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					string user = Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData);
					
					if (value.IndexOf(user) != -1 && user.Length > 0) // UserData is part of MyDocs, so this must be found first.
					{
						value = value.Replace(user, "%CitaviUserData%");
					}
					else if (value.IndexOf(dp) != -1 && dp.Length > 0)
					{
						value = value.Replace(dp, "%MyDocuments%");
					}
				}
				_folderPath = value;
				SetValue(_folderPath);
			}
		}

		[DataMember, System.ComponentModel.DefaultValue(7)]
		public int NumberOfGenerations { get => GetValue<int>(); set => SetValue(value); }

		internal void LoadXml(XmlReader reader, Version version)
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "BackupChangedProjects":
							// Older files store a backup mode string; any value other than Never
							// turns backups on.
							CreateBackup = reader.ReadString() != "Never";
							break;
						case "CreateBackup":
							CreateBackup = XmlConvert.ToBoolean(reader.ReadString());
							break;
						case "FolderPath":
							FolderPath = reader.ReadString();
							break;
						case "NumberOfGenerations":
							// Parsed as a 16-bit integer, so text beyond that range throws instead
							// of being stored.
							NumberOfGenerations = Convert.ToInt16(reader.ReadString());
							break;
					}
				}
			}
		}
	}
}
