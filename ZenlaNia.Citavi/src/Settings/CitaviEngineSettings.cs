/*
 * Holds an engine's settings groups: BibTeX citation key, data exchange, general, location, query
 * engine, rename and syndication feed. Each group is created on demand on one shared
 * CitaviSettingsProvider, which reads and writes them. LoadAsync reads every group from the
 * provider's stores, or, when none is readable, converts an old settings file from the user
 * settings folder. It then pushes culture, RTF font, support key and known projects into global
 * state and, on desktop, checks organization settings for updates. Export writes chosen groups as
 * XML under a CitaviSettings root, and Import reads such a document back section by section, each
 * gated by SettingsImportExportOptions. ReloadAsync re-reads the stores and raises
 * SettingsReloaded.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using LicenseManager = ZenlaNia.Citavi.Licensing.LicenseManager;

namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Owns the provider it is given or creates, and disposes it. The group fields start null. They
	/// are filled either on first read of their property or all at once by the load paths, which
	/// replace any instances created earlier.
	/// </summary>
	public sealed class CitaviEngineSettings : IDisposable
	{
		#region Variables

		/// <summary>
		/// Set on the first Dispose, so later calls return at once and the provider is disposed at
		/// most once.
		/// </summary>
		private bool _disposed;
		public static readonly string FileName = "EngineSettings.cus";

		/// <summary>
		/// Gets or sets the name of the root XML element for the <see cref="CitaviEngineSettings"/>.
		/// </summary>
		public const string XmlRootName = "CitaviSettings";

		/// <summary>
		/// Backing fields for the groups. Each stays null until its property or a load path creates
		/// it. SaveAsync without ignoreDirtyState hands these fields to the provider as they are,
		/// so a group never touched is passed as null.
		/// </summary>
		private BibTeXCitationKeySettings _bibTeXCitationKey;

		private DataExchangeSettings _dataExchange;

		private GeneralSettings _general;

		private LocationSettings _location;

		private QueryEngineSettings _queryEngine;

		private RenameSettings _rename;

		/// <summary>
		/// Either supplied by the constructor or created by the Provider property on first access,
		/// bound to whatever Engine holds at that moment.
		/// </summary>
		private CitaviSettingsProvider _provider;

		private SyndicationFeedSettings _syndicationFeed;

		#endregion

		#region Events

		/// <summary>
		/// Occurs when the <see cref="CitaviEngineSettings"/> are reloaded via <see cref="ReloadAsync"/>.
		/// </summary>
		public event EventHandler SettingsReloaded;

		#endregion

		#region From SettingsReloadedEventHandler

		/// <summary>
		/// Raises the <see cref="CitaviEngineSettings.SettingsReloaded"/> event.
		/// </summary>
		private void OnSettingsReloaded()
		{
			// The handlers run through ZenlaNia.Environment.SendEvent rather than directly. They
			// receive this instance as sender and null, not EventArgs.Empty, as event args.
			if (SettingsReloaded != null)
				ZenlaNia.Environment.SendEvent(delegate (object d)
				{
					SettingsReloaded(this, null);
				});
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Engine is assigned first because Provider, DataExchange and the citation style manager
		/// all reach through it during the import. A non-empty initialSettingsPath is imported at
		/// once with all options; any failure there is only logged, so construction never fails on
		/// a bad file.
		/// </summary>
		public CitaviEngineSettings(CitaviEngine engine, string initialSettingsPath = null, CitaviSettingsProvider provider = default)
		{
			Engine = engine;
			_provider = provider;
			if (!string.IsNullOrEmpty(initialSettingsPath))
				ImportInitialSettings(initialSettingsPath);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the <see cref="BibTeXCitationKeySettings"/>.
		/// </summary>
		public BibTeXCitationKeySettings BibTeXCitationKey
		{
			get
			{
				// Created on first read without any locking. LoadFromStoresAsync, LoadC5Settings
				// and LoadC4Settings later overwrite the field with fresh instances, so a
				// reference taken before loading may point to a discarded object.
				if (_bibTeXCitationKey == null)
					_bibTeXCitationKey = new BibTeXCitationKeySettings(Provider);
				return _bibTeXCitationKey;
			}
		}

		/// <summary>
		/// Gets the <see cref="Citavi.DataExchange.DataExchangeSettings"/>.
		/// </summary>
		public DataExchangeSettings DataExchange
		{
			get
			{
				// Unlike the other groups, this one also takes the Engine, so Engine must be set
				// before the first read.
				if (_dataExchange == null)
					_dataExchange = new DataExchangeSettings(Engine, Provider);
				return _dataExchange;
			}
		}

		/// <summary>
		/// Gets the <see cref="Citavi.Engine"/> associated with these <see cref="CitaviEngineSettings"/>.
		/// </summary>
		public CitaviEngine Engine { get; internal set; }

		/// <summary>
		/// Gets the <see cref="GeneralSettings"/>.
		/// </summary>
		public GeneralSettings General
		{
			get
			{
				if (_general == null)
					_general = new GeneralSettings(Provider);
				return _general;
			}
		}

		/// <summary>
		/// Gets the <see cref="LocationSettings"/>.
		/// </summary>
		public LocationSettings Location
		{
			get
			{
				if (_location == null)
					_location = new LocationSettings(Provider);
				return _location;
			}
		}

		/// <summary>
		/// Gets the <see cref="QueryEngineSettings"/>.
		/// </summary>
		public QueryEngineSettings QueryEngine
		{
			get
			{
				// On first creation the instance is also published to the static
				// ZenlaNia.Citavi.Search.QueryEngine.Settings, so searches use the same object.
				// The load paths assign the field directly and bypass this, which is why LoadAsync
				// and LoadC4Settings publish it again themselves.
				if (_queryEngine == null)
				{
					_queryEngine = new QueryEngineSettings(Provider);
					ZenlaNia.Citavi.Search.QueryEngine.Settings = _queryEngine;
				}
				return _queryEngine;
			}
		}

		/// <summary>
		/// Gets the <see cref="RenameSettings"/>.
		/// </summary>
		public RenameSettings Rename
		{
			get
			{
				if (_rename == null)
					_rename = new RenameSettings(Provider);
				return _rename;
			}
		}

		/// <summary>
		/// LazyInitializer.EnsureInitialized stores one provider of type Engine built from the
		/// current Engine. If two threads race on the first access, the factory may run twice, but
		/// only one result is kept and returned to both.
		/// </summary>
		public CitaviSettingsProvider Provider { get => LazyInitializer.EnsureInitialized(ref _provider, () => new CitaviSettingsProvider(Engine, CitaviSettingsType.Engine)); }

		/// <summary>
		/// Gets the <see cref="SyndicationFeedSettings"/>.
		/// </summary>
		public SyndicationFeedSettings SyndicationFeed
		{
			get
			{
				if (_syndicationFeed == null)
					_syndicationFeed = new SyndicationFeedSettings(Provider);
				return _syndicationFeed;
			}
		}
		#endregion
		/// <summary>
		/// Standard dispose pattern: the managed part runs once and finalization is suppressed.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (_disposed)
				return;
			if (disposing)
			{
				// Goes through the Provider property, so a provider is created on demand just to
				// be disposed if none existed yet.
				Provider.Dispose();
			}
			_disposed = true;
		}

		/// <summary>
		/// Keeps organization settings current from one of two sources. When DbServerSettings has a
		/// connection string and an update date other than DateTime.MinValue, the database copy is
		/// the only source. Otherwise every auto-update entry in General.OrganizationSettings is
		/// asked for a newer version. Imports mark hasChanges, and only then is everything saved.
		/// Exceptions are logged and swallowed, so LoadAsync and ReloadAsync always continue past
		/// this call.
		/// </summary>
		private async Task CheckForOrganizationSettingUpdates()
		{
			try
			{
				var hasChanges = false;
				if (!string.IsNullOrEmpty(DbServerSettings.DbServerConnectionString) && DbServerSettings.OrganizationSettingUpdatedOn != DateTime.MinValue)
				{
					Telemetry.TrackTrace($"{nameof(CheckForOrganizationSettingUpdates)}: SqlServerSettings available: {DbServerSettings.OrganizationSettingUpdatedOn}");
					// Finds the entry tracking the database settings by its Key; at most the first
					// match is used.
					OrganizationSettingImportInfo organizationSettingImportInfo = General.OrganizationSettings.Where(i => i.Key == DbServerSettings.OrganizationSettingKey).FirstOrDefault();
					if (organizationSettingImportInfo == null)
					{
						// A missing entry is added with all import options and auto-update on. Its
						// Key and UpdatedOn are filled in only after an import actually happens
						// below.
						organizationSettingImportInfo = new OrganizationSettingImportInfo();
						organizationSettingImportInfo.ImportOptions = SettingsImportExportOptions.All;
						organizationSettingImportInfo.AutoUpdate = true;
						General.OrganizationSettings.Add(organizationSettingImportInfo);
					}
					// Imports only when the stored date is strictly older than the server date and
					// there is XML to load. A fresh entry carries the default UpdatedOn, so the
					// first check after it is created always imports.
					if (organizationSettingImportInfo.UpdatedOn < DbServerSettings.OrganizationSettingUpdatedOn && !string.IsNullOrEmpty(DbServerSettings.OrganizationSettingXml))
					{
						Telemetry.TrackTrace($"{nameof(CheckForOrganizationSettingUpdates)}: Update available: SqlServerSetting /{DbServerSettings.OrganizationSettingUpdatedOn}");
						var doc = new XmlDocument();
						XmlReaderUtility.LoadFromString(doc, DbServerSettings.OrganizationSettingXml);
						// The database copy is imported with all options, not with the entry's own
						// ImportOptions.
						Import(SettingsImportExportOptions.All, doc);
						organizationSettingImportInfo.Key = DbServerSettings.OrganizationSettingKey;
						organizationSettingImportInfo.UpdatedOn = DbServerSettings.OrganizationSettingUpdatedOn;
						hasChanges = true;
					}
				}
				else
				{
					foreach (var setting in General.OrganizationSettings)
					{
						if (setting.AutoUpdate)
						{
							// Asks the entry's source for its current version. A default result
							// means no information and leaves the entry untouched.
							var updatedVersion = await setting.GetOrganizationSettingUpdateAsync();
							// Any different date counts as an update, older as well as newer, so a
							// rolled-back organization version is imported too.
							if (updatedVersion != default && setting.UpdatedOn != updatedVersion.UpdatedOn)
							{
								Telemetry.TrackTrace($"{nameof(CheckForOrganizationSettingUpdates)}: Update available: {updatedVersion.Name}/{updatedVersion.UpdatedOn}");
								var xmlDocument = await updatedVersion.DownloadAsync();
								// If the download yields nothing, the entry keeps its old date,
								// and the same update is tried again on the next check.
								if (xmlDocument != default)
								{
									hasChanges = true;
									// Uses the import options stored on the entry, then copies
									// account name, name and date from the downloaded version so
									// the next check compares against it.
									Import(setting.ImportOptions, xmlDocument);
									setting.AccountName = updatedVersion.AccountName;
									setting.Name = updatedVersion.Name;
									setting.UpdatedOn = updatedVersion.UpdatedOn;
								}
							}
						}
					}
				}
				// Saves with ignoreDirtyState false, and only when at least one import ran in
				// either branch.
				if (hasChanges)
					await SaveAsync(false);
			}
			catch (Exception ex)
			{
				// Logged only; the caller never sees the failure.
				ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// Returns the value of a specified setting.
		/// </summary>
		/// <param name="name">The name of the setting.</param>
		/// <returns>The value of the specified setting.</returns>
		internal CitaviSettingsBase GetSetting(string name)
		{
			// Maps a group's type name, as produced by nameof, to its instance, creating it on
			// demand. For example "QueryEngineSettings" returns QueryEngine, which also publishes
			// it to search. Any other name, including null, returns null.
			switch (name)
			{
				case nameof(BibTeXCitationKeySettings):
					return BibTeXCitationKey;
				case nameof(DataExchangeSettings):
					return DataExchange;
				case nameof(GeneralSettings):
					return General;
				case nameof(LocationSettings):
					return Location;
				case nameof(QueryEngineSettings):
					return QueryEngine;
				case nameof(RenameSettings):
					return Rename;
				case nameof(SyndicationFeedSettings):
					return SyndicationFeed;
				default:
					return null;
			}
		}

        /// <summary>
        /// Exports the current <see cref="CitaviEngineSettings"/> to a settings file (*.cus).
        /// </summary>
        /// <param name="options">Specifies which settings are exported.</param>
        /// <param name="filePath">The path to export the settings to.</param>
        /// <returns></returns>
        public bool Export(SettingsImportExportOptions options, string filePath)
        {
            // FileMode.Create truncates an existing file or creates a new one before anything is
            // written.
            using (var fileStream = new FileStream(filePath, FileMode.Create))
            {
                return Export(options, fileStream);
            }
        }

        /// <summary>
        /// Exports the current <see cref="CitaviEngineSettings"/> to a specified <see cref="System.IO.Stream"/>.
        /// </summary>
        /// <param name="options">Specifies which settings are exported.</param>
        /// <param name="stream">The stream to export the settings to.</param>
        /// <returns></returns>
        public bool Export(SettingsImportExportOptions options, Stream stream)
        {
            // Sections are written in a fixed order, each only when its option flag is set. Their
            // element names are the ones Import looks for under the root. Any exception is logged
            // as a warning and turns the result into false; the using block has already disposed
            // the writer by then.
            try
            {
                using (var writer = XmlWriterSafe.Create(stream, new XmlWriterSettings() { Indent = true }))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement(XmlRootName);
                    writer.WriteElementString("Version", ZenlaNia.Environment.InformationalVersion.ToString());
                    // The CitationStyles element is written only when the manager has a
                    // known-styles list. Each style goes in as its Id text, which Import passes
                    // back to the citation style manager.
                    if (options.CitationStyles)
                        if (Engine.CitationStyleManager.KnownCitationStyles != null)
                        {
                            writer.WriteStartElement(nameof(options.CitationStyles));
                            foreach (var style in Engine.CitationStyleManager.KnownCitationStyles)
                                writer.WriteElementString("CitationStyle", style.Id.ToString());
                            writer.WriteEndElement();
                        }
                    if (options.IsbnTransformerFavorites)
                    {
                        writer.WriteStartElement("OnlineDataSourceIsbnFavorites");
                        foreach (var favorite in DataExchange.OnlineTransformerIsbnFavorites)
                            favorite.Save(writer);
                        writer.WriteEndElement();
                    }
                    if (options.LocationTransformerFavorites)
                    {
                        writer.WriteStartElement("OnlineDataSourceLocationFavorites");
                        foreach (var favorite in DataExchange.OnlineTransformerLookupLocationsFavorites)
                            favorite.Save(writer);
                        writer.WriteEndElement();
                    }
                    if (options.OpenUrl)
                    {
                        writer.WriteStartElement("OpenUrl");
                        // BaseUrl and Id are always written, and EZproxyUrl only when non-empty;
                        // Import treats the latter two as optional.
                        writer.WriteElementString("BaseUrl", DataExchange.OpenUrl.Url);

                        writer.WriteElementString("Id", DataExchange.OpenUrl.Id.ToString());
                        if (!string.IsNullOrEmpty(DataExchange.EZProxyUrl))
                            writer.WriteElementString("EZproxyUrl", DataExchange.EZProxyUrl);
                        writer.WriteEndElement();
                    }
                    if (options.OnlineTransformerFavorites)
                    {
                        writer.WriteStartElement("OnlineDataSourceFavorites");
                        foreach (var favorite in DataExchange.OnlineTransformerFavorites)
                            favorite.Save(writer);
                        writer.WriteEndElement();
                    }
                    if (options.OnlineTransformerCredentials)
                    {
                        // RestrictToOrganisation is always written as "true" and comes first.
                        // Import skips a child with that name and treats every other child as one
                        // credential.
                        writer.WriteStartElement("OnlineDataSourceCredentials");
                        writer.WriteElementString("RestrictToOrganisation", "true");
                        foreach (DataExchangeFavorite favorite in DataExchange.OnlineTransformerFavorites)
                        {
                            // Only favorites whose transformer still exists and that have a stored
                            // credential produce an OnlineDataSourceCredential element.
                            var transformer = Engine.TransformerManager.GetById(favorite.Id);
                            if (transformer != null)
                            {
                                var orc = DataExchange.OnlineRequestCredentials[transformer];
                                if (orc != null)
                                {
                                    writer.WriteStartElement("OnlineDataSourceCredential");
                                    // Credentials stored per information provider are labelled
                                    // with the provider's id and display name; those stored per
                                    // transformer get the transformer's. If neither lookup
                                    // matches, the element has no Id or DisplayName.
                                    if (DataExchange.OnlineRequestCredentials.Contains(transformer.Provider))
                                    {
                                        writer.WriteElementString("Id", InformationProvider.GetProviderId(transformer.Provider).ToString());
                                        writer.WriteElementString("DisplayName", InformationProvider.GetProviderDisplayName(transformer.Provider));
                                    }
                                    else if (DataExchange.OnlineRequestCredentials.Contains(transformer))
                                    {
                                        writer.WriteElementString("Id", transformer.Id.ToString());
                                        writer.WriteElementString("DisplayName", transformer.Name);
                                    }
                                    // The credentials are encrypted with this key and the key
                                    // itself is written in plain text next to them. When this
                                    // overload is called directly, the key is whatever the options
                                    // hold and may be null.
                                    var accountKey = options.AccountKey;
                                    orc.GetEncryptedCredentials(out string encryptedUsername, out string encryptedPassword, out string encryptedGroup, accountKey);
                                    // The order of the child elements does not matter, because
                                    // Import reads each one by name.
                                    writer.WriteElementString("AccountKey", accountKey);
                                    writer.WriteElementString("Group", encryptedGroup);
                                    writer.WriteElementString("Password", encryptedPassword);
                                    writer.WriteElementString("Username", encryptedUsername);

                                    writer.WriteEndElement();
                                }
                            }
                        }
                        writer.WriteEndElement();
                    }
                    if (options.ImportTransformerFavorites)
                    {
                        writer.WriteStartElement("TextFileImportFavorites");
                        foreach (var favorite in DataExchange.TextTransformerFavorites)
                            favorite.Save(writer);
                        writer.WriteEndElement();
                    }
                    if (options.ExportTransformerFavorites)
                    {
                        writer.WriteStartElement("ExportFavorites");
                        foreach (var favorite in DataExchange.ExportTransformerFavorites)
                            favorite.Save(writer);
                        writer.WriteEndElement();
                    }
                    // Each feed is written as the text of its own RSSFeed element.
                    if (options.RSSFeeds)
                    {
                        writer.WriteStartElement("RSSFeeds");
                        foreach (var uri in SyndicationFeed.Feeds)
                            writer.WriteElementString("RSSFeed", uri);
                        writer.WriteEndElement();
                    }
                    if (options.SharedCitationStylesFolder)
                    {
                        // The shared folder path comes from the options, not from the current
                        // settings.
                        writer.WriteElementString("SharedCitationStylesFolder", options.SharedCitationStylesFolderPath);
                    }
                    writer.WriteEndElement(); // CitaviSettings
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exports the current <see cref="CitaviEngineSettings"/> to a settings file (*.cus) like
        /// <see cref="Export(SettingsImportExportOptions, Stream)"/>, adding the bookstores, the user name,
        /// the proxy configuration, the default citation style and the expiry date of the credentials,
        /// which <see cref="Import"/> reads back.
        /// </summary>
        /// <param name="project">Its citation style is the default one unless the options name one.</param>
        /// <param name="options">Specifies which settings are exported.</param>
        /// <param name="filePath">The path to export the settings to.</param>
        public void Export(Project project, SettingsImportExportOptions options, string filePath)
        {
            // Credentials are always bound to the organization's account license (see above).
            options.OnlineTransformerCredentials |= options.RetrievalDefinitionCredentialsRestrictToOrganistation;
            // Without an explicit key, the first AccountLicense supplies one; if there is none,
            // the key stays null.
            if (options.OnlineTransformerCredentials && string.IsNullOrEmpty(options.AccountKey))
                options.AccountKey = CitaviEngine.LicenseManager.Licenses.OfType<AccountLicense>().FirstOrDefault()?.AccountKey;
            // The project's citation style becomes the default only when citation styles are
            // exported and no default was chosen. A null project is allowed.
            if (options.CitationStyles && options.CitationStyleDefault == Guid.Empty && project?.ProjectUserSettings.CitationStyle != null)
                options.CitationStyleDefault = project.ProjectUserSettings.CitationStyle.Id;

            var doc = new XmlDocument();
            // The base export runs into memory and is reparsed so elements can be appended to it.
            // ToArray works even if the writer closed the first stream, and the copy starts at
            // position zero for loading.
            using (var stream = new MemoryStream())
            {
                // A failed base export throws before any file is written.
                if (!Export(options, stream))
                    throw new IOException(ZenlaNia.Resources.Strings.ExportFailed);
                using (var exported = new MemoryStream(stream.ToArray()))
                    doc.LoadXmlSafe(exported);
            }
            var root = doc.DocumentElement;
            if (options.Bookstores)
            {
                // Each bookstore becomes a Favorite element with an id attribute, plus a name
                // attribute when the name has text; Import reads them with GetAttribute.
                var bookstores = root.AppendChild(doc.CreateElement("Bookstores"));
                foreach (var favorite in DataExchange.BookstoreFavorites)
                {
                    var element = (XmlElement)bookstores.AppendChild(doc.CreateElement("Favorite"));
                    element.SetAttribute("id", favorite.Id.ToString());
                    if (!string.IsNullOrWhiteSpace(favorite.Name))
                        element.SetAttribute("name", favorite.Name);
                }
            }
            if (options.Username)
                root.AppendChild(doc.CreateElement("UserName")).InnerText = General.UserName;
            // Proxy settings are written only when a proxy is configured, using the same element
            // names as the admin export.
            if (options.ProxyConfiguration && DataExchange.WebProxy != null)
                AppendWebProxy(root.AppendChild(doc.CreateElement("ProxyConfiguration")), DataExchange.WebProxy);
            if (options.CitationStyles && options.CitationStyleDefault != Guid.Empty)
                ((XmlElement)(root[nameof(options.CitationStyles)] ?? root.AppendChild(doc.CreateElement(nameof(options.CitationStyles))))).SetAttribute("default", options.CitationStyleDefault.ToString());
            // The expiry date is stamped only on an existing credentials section and only for a
            // real date, not default or DateTime.MaxValue. It uses the invariant yyyy-MM-dd format
            // that Import parses back.
            if (root["OnlineDataSourceCredentials"] != null && options.OnlineTransformerExpiryDate != default && options.OnlineTransformerExpiryDate != DateTime.MaxValue)
                root["OnlineDataSourceCredentials"].SetAttribute("expiryDate", options.OnlineTransformerExpiryDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            // Save overwrites any existing file at filePath.
            doc.Save(filePath);
        }

        /// <summary>
        /// Writes an admin settings file (AdminSettings.csd): each lock under the name of its
        /// <see cref="AdminSettings"/> value and, if chosen, the current proxy as the admin WebProxy.
        /// </summary>
        /// <param name="options">Specifies which admin settings are set.</param>
        /// <param name="filePath">The path to write the file to.</param>
        public void Export(AdminSettingsExportOptions options, string filePath)
        {
            // The five lock flags are always written, each as "true" or "false" from XmlConvert,
            // under a root named after AdminSettings.
            var doc = new XmlDocument();
            var root = doc.AppendChild(doc.CreateElement(nameof(AdminSettings)));
            void Add(string name, bool value) => root.AppendChild(doc.CreateElement(name)).InnerText = XmlConvert.ToString(value);
            Add(nameof(options.DisableAutoCheckForLiveUpdate), options.DisableAutoCheckForLiveUpdate);
            Add(nameof(options.DisableBackup), options.DisableBackup);
            Add(nameof(options.DisableCache), options.DisableCache);
            Add(nameof(options.DisableEMail), options.DisableEMail);
            Add(nameof(options.DisableProxyConfiguration), options.DisableProxyConfiguration);
            // The proxy block is named after AdminSettings.WebProxy and is added only when
            // requested and a proxy is set.
            if (options.IncludeProxyConfiguration && DataExchange.WebProxy != null)
                AppendWebProxy(root.AppendChild(doc.CreateElement(nameof(AdminSettings.WebProxy))), DataExchange.WebProxy);
            doc.Save(filePath);
        }

        /// <summary>
        /// Writes a proxy under the names the admin WebProxy uses; the password stays encrypted.
        /// </summary>
        static void AppendWebProxy(XmlNode parent, CitaviWebProxy webProxy)
        {
            webProxy.GetAuthentication(out var userName, out var password, false);
            // The six values are written in a fixed order, and a null value becomes an empty
            // element, so each name is always present. Port is written as text and handed back
            // unchanged as text by Import to SetWebProxy.
            foreach (var (name, value) in new[] { ("ProxyType", webProxy.ProxyType.ToString()), ("Host", webProxy.Host), ("Port", webProxy.Port), ("UserName", userName), ("Password", password), ("Expect100Continue", XmlConvert.ToString(webProxy.Expect100Continue)) })
                parent.AppendChild(parent.OwnerDocument.CreateElement(name)).InnerText = value ?? string.Empty;
        }

        /// <summary>
        /// Loads <see cref="CitaviEngineSettings"/> from the local CitaviSettings store.
        /// </summary>
        /// <returns><see cref="System.Threading.Tasks.Task"/></returns>
        public async Task LoadAsync() => await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        /// <summary>
        /// Loads <see cref="CitaviEngineSettings"/> from the local CitaviSettings store.
        /// </summary>
        /// <param name="cancellationToken">CancellationToken.</param>
        /// <returns><see cref="System.Threading.Tasks.Task"/></returns>
        public async Task LoadAsync(CancellationToken cancellationToken)
        {
            // Order matters. The groups are read first, then engine hooks and licenses are
            // handled, then global state is set from General, and known projects come last. Any
            // exception in any step is logged and LoadAsync still completes, possibly with only
            // part of the settings applied.
            try
            {
                // With no readable store, the old settings file conversion is tried instead; if
                // that finds no file, the groups keep their defaults.
                if (Provider.HasReadableStore)
                    await LoadFromStoresAsync(cancellationToken).ConfigureAwait(true);
                else
                    await LoadLegacySettingsAsync(cancellationToken).ConfigureAwait(true);

                if (Engine.EngineType == CitaviEngineType.Desktop || Engine.EngineType == CitaviEngineType.WordAddIn)
                {
                    // Only for Desktop and WordAddIn engines are changes to these two groups
                    // forwarded to the engine through Setting_PropertyChanged.
                    ObserveSettings(BibTeXCitationKey, true);
                    ObserveSettings(General, true);
                }

                if (Engine.EngineType == CitaviEngineType.Desktop)
                {
                    // An empty connection string clears the SQL Server info; otherwise a new
                    // SqlServerInfo built on these settings is set.
                    Engine.SetSqlServerInfo(string.IsNullOrEmpty(General.DbServerConnectionString) ? null : new SqlServerInfo(this, true), true);
                    // Credential validation and the organization check run only after every
                    // pending license task has finished.
                    await CitaviEngine.LicenseManager.WhenAllLicenseTasks.ConfigureAwait(true);
                    DataExchange.OnlineRequestCredentials.Validate();
                    await CheckForOrganizationSettingUpdates().ConfigureAwait(true);
                }

                // Published again because the load paths set the field directly and skip the
                // property's own publishing.
                ZenlaNia.Citavi.Search.QueryEngine.Settings = QueryEngine;
                // Sets the UI culture for the current thread and as the default for threads
                // created later.
                Thread.CurrentThread.CurrentUICulture = General.UICulture;
                CultureInfo.DefaultThreadCurrentUICulture = General.UICulture;
                ZenlaNia.Environment.DefaultFontForRtf = General.DefaultFontForRtf;
                LicenseManager.SupportKey = General.SupportKey;

                // An engine of the default type stops here and never fills cloud known projects.
                if (Engine.EngineType == default(CitaviEngineType))
                    return;
                // Logged in with a network: cloud projects come from the account. Otherwise only
                // DesktopCloud entries from the local project cache are used, if that cache
                // exists.
                if (CitaviAccount.IsLoggedIn && NetworkInformation.IsNetworkAvailable)
                    General.KnownProjects.AddCloudProjectsAndValidate(CitaviAccount.Projects?.Select(k => new KnownProject(k)), true);
                else if (LocalCacheInfo.Instance.LocalProjectCacheInfos != null)
                    General.KnownProjects.AddCloudProjectsAndValidate(LocalCacheInfo.Instance.LocalProjectCacheInfos.Where(i => i.ProjectType == ProjectType.DesktopCloud).Select(info => new KnownProject(CloudProjectEntry.FromCacheInfo(info))), false);
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// Fresh instances replace anything created on demand before, so all seven groups are read
        /// in one provider call onto a known set of objects.
        /// </summary>
        private async Task LoadFromStoresAsync(CancellationToken cancellationToken)
        {
            _bibTeXCitationKey = new BibTeXCitationKeySettings(Provider);
            _dataExchange = new DataExchangeSettings(Engine, Provider);
            _general = new GeneralSettings(Provider);
            _location = new LocationSettings(Provider);
            _rename = new RenameSettings(Provider);
            _queryEngine = new QueryEngineSettings(Provider);
            _syndicationFeed = new SyndicationFeedSettings(Provider);
            await Provider.ReadSettingsAsync(cancellationToken, _bibTeXCitationKey, _dataExchange, _general, _location, _queryEngine, _rename, _syndicationFeed);

            // A proxy read from the stores becomes the default proxy.
            _dataExchange.WebProxy?.SetAsDefault();

            // On the first desktop login every group is written regardless of dirty state.
            if (CitaviAccount.IsFirstDesktopLogin)
                await SaveAsync(true, cancellationToken);

            _general.KnownProjects.RemoveLegacyProjectsFromList();

            // Runs only when the citation key flag reads as false, letting the provider fill a
            // value missing from the cloud from the local one.
            if (!_bibTeXCitationKey.IsCitationKeyEnabled)
                await Provider.MigrateLocalValueToCloudIfMissingAsync(_bibTeXCitationKey, nameof(_bibTeXCitationKey.IsCitationKeyEnabled), cancellationToken);
        }

        private async Task LoadLegacySettingsAsync(CancellationToken cancellationToken)
        {
            // Both candidate files live in the user settings folder. The c5 file wins when both
            // exist, so the other file is never read then.
            var filePathC5 = Path.Combine(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserSettings), "c5-EngineSettings.convert");
            var filePathC3orC4 = Path.Combine(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserSettings), "EngineSettings.convert");
            if (File.Exists(filePathC5))
            {
                Telemetry.TrackTrace("C5 EngineSettingsPath is", SeverityLevel.Verbose, ("filePathC5", filePathC5));
                try
                {
                    await LoadC5Settings(filePathC5, cancellationToken).ConfigureAwait(true);
                    // After a successful read the file is deleted and all groups are saved
                    // ignoring dirty state, so the stores are readable on the next start. A
                    // failure is logged and LoadAsync goes on.
                    File2.TryDelete(filePathC5);
                    await SaveAsync(true, cancellationToken);
                }
                catch (Exception ex)
                {
                    ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
                }
            }
            else if (File.Exists(filePathC3orC4))
            {
                // The reader is disposed after the conversion, whether or not it succeeded.
                using (var reader = XmlReader.Create(filePathC3orC4))
                {
                    try
                    {
                        LoadC4Settings(reader);

                        Telemetry.TrackTrace($"C3/C4 EngineSettings");

                        File2.TryDelete(filePathC3orC4);

                        await SaveAsync(true, cancellationToken);
                    }
                    catch (Exception ex)
                    {
                        ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// The first attribute of the root element must parse as a Version. Otherwise this throws
        /// before the loop, and the caller's catch logs it. The loop then visits elements one by
        /// one, each inside its own try, so one bad section does not stop the rest.
        /// </summary>
        private void LoadC4Settings(XmlReader reader)
        {
            reader.MoveToContent();
            reader.MoveToFirstAttribute();
            var version = new Version(reader.ReadContentAsString());
            reader.MoveToElement();
            while (reader.Read())
            {
                try
                {
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;
                    switch (reader.Name)
                    {
                        case nameof(BibTeXCitationKey):
                            // Disposing the subtree reader leaves the outer reader on the
                            // section's end tag. The next Read therefore skips the section's
                            // children instead of visiting them as unknown elements.
                            using (var subTree = reader.ReadSubtree())
                            {
                                _bibTeXCitationKey = new BibTeXCitationKeySettings(Provider);
                                _bibTeXCitationKey.LoadC4Settings(subTree, version);
                            }
                            break;
                        case nameof(DataExchange):
                            using (var subtree = reader.ReadSubtree())
                            {
                                _dataExchange = new DataExchangeSettings(Engine, Provider);
                                _dataExchange.LoadC4Settings(subtree, version);
                            }
                            break;
                        case "EquivalentCharacterPairs":
                            // Existing pairs are dropped first. Pairs with an empty source or
                            // destination are skipped, so an empty section leaves the list empty.
                            QueryEngine.EquivalentCharacterPairs.Clear();
                            using (var subtree = reader.ReadSubtree())
                            {
                                string key = null, value = null;
                                // Each pair reads its Source and then the following Destination,
                                // in document order.
                                while (subtree.ReadToFollowing("EquivalentCharacterPair"))
                                {
                                    if (subtree.ReadToFollowing("Source"))
                                    {
                                        key = subtree.ReadElementContentAsString();
                                        if (subtree.ReadToFollowing("Destination"))
                                        {
                                            value = subtree.ReadElementContentAsString();
                                            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
                                                QueryEngine.EquivalentCharacterPairs.Add(key, value);
                                        }
                                    }
                                }
                            }
                            // Published to search again because the list was rebuilt on the
                            // QueryEngine instance.
                            ZenlaNia.Citavi.Search.QueryEngine.Settings = QueryEngine;
                            break;
                        case nameof(General):
                            using (var subTree = reader.ReadSubtree())
                            {
                                _general = new GeneralSettings(Provider);
                                _general.LoadC4Settings(subTree, version);
                            }
                            break;
                        // Both names are ignored silently. The outer element is not consumed, so
                        // its children are visited too and land on the same case instead of the
                        // warning.
                        case "KnownCitationStyle":
                        case "KnownCitationStyles":
                            break;
                        default:
                            // Any other element name, including children of unconsumed sections,
                            // is logged as a warning and otherwise skipped.
                            Telemetry.TrackTrace($"Settings not treated", SeverityLevel.Warning, ("Name", reader.Name));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Warning);
                }
            }
        }
        /// <summary>
        /// Temporarily points the provider's local store at the file, reads all seven groups from
        /// it, and restores the previous store in finally, even when reading fails. The groups stay
        /// bound to Provider, so the SaveAsync after this writes them to the restored store.
        /// </summary>
        private async Task LoadC5Settings(string filePath, CancellationToken cancellationToken)
        {
            var existingStore = Provider.LocalStore;
            try
            {
                Provider.LocalStore = new XmlSettingsStore(filePath, IdentityType.Windows);
                _bibTeXCitationKey = new BibTeXCitationKeySettings(Provider);
                _dataExchange = new DataExchangeSettings(Engine, Provider);
                _general = new GeneralSettings(Provider);
                _location = new LocationSettings(Provider);
                _rename = new RenameSettings(Provider);
                _queryEngine = new QueryEngineSettings(Provider);
                _syndicationFeed = new SyndicationFeedSettings(Provider);
                await Provider.ReadSettingsAsync(cancellationToken, _bibTeXCitationKey, _dataExchange, _general, _location, _queryEngine, _rename, _syndicationFeed);
                // Of the known projects read, only DesktopSQLite entries survive; they move into
                // LegacyKnownProjects and the visible list starts empty.
                var knownProjects = _general.KnownProjects.ToList();
                _general.KnownProjects = new KnownProjectCollection
                {
                    LegacyKnownProjects = knownProjects.Where(kp => kp.ProjectType == ProjectType.DesktopSQLite).ToList()
                };
            }
            finally
            {
                Provider.LocalStore = existingStore;
            }
        }

        /// <summary>
        /// Imports an <see cref="XmlDocument"/> into the current <see cref="CitaviEngineSettings"/>.
        /// </summary>
        /// <param name="options">Specifies which settings are imported.</param>
        /// <param name="settingsDoc">The <see cref="XmlDocument"/> to import.</param>
        /// <returns></returns>
        public bool Import(SettingsImportExportOptions options, XmlDocument settingsDoc)
        {
            try
            {
                XmlNode settingsNode;
                // A root without a "version" attribute counts as version 1.0. If the root is not
                // named CitaviSettings, the lookup yields null and the resulting exception makes
                // Import return false.
                var version = new Version(1, 0);
                if (settingsDoc[XmlRootName].Attributes["version"] != null)
                    version = new Version(settingsDoc[XmlRootName].GetAttribute("version"));

                // The current ISBN list is cleared only while it still equals the defaults, so a
                // list the user changed is kept and the imported ids are inserted in front of it.
                if (options.IsbnTransformerFavorites)
                {
                    settingsNode = settingsDoc.SelectSingleNode($"{XmlRootName}/OnlineDataSourceIsbnFavorites");
                    if (settingsNode != null)
                    {
                        // Remove all existing  favorites, if no ones are defined by the user (ex: same list as default list)
                        if (DataExchange.OnlineTransformerIsbnFavorites.SequenceEqual(DataExchange.DefaultOnlineTransformerIsbnFavorites))
                        {
                            DataExchange.OnlineTransformerIsbnFavorites.Clear();
                            Telemetry.TrackTrace("Clear DefaultOnlineTransformerIsbnFavorites");
                        }
                        // Accepts either TransformerId elements holding the id as text, or
                        // Favorite elements with an id attribute or id text.
                        var nodes = settingsNode.SelectNodes("TransformerId").Count > 0 ? settingsNode.SelectNodes("TransformerId") : settingsNode.SelectNodes("Favorite");
                        // The position grows only when an insert succeeds. For ids A, B, C where B
                        // is rejected, A goes to 0 and C to 1, keeping the imported order without
                        // gaps.
                        var position = 0;
                        foreach (XmlNode transformerIdNode in nodes)
                        {
                            bool insertedPosition;
                            var attr = transformerIdNode.Attributes["id"];
                            if (attr != null)
                                insertedPosition = DataExchange.InsertTransformerFavorite(position, TransformerFavoriteType.Online_Isbn, new Guid(attr.Value));
                            else
                                // See comment below
                                insertedPosition = DataExchange.InsertTransformerFavorite(position, TransformerFavoriteType.Online_Isbn, new Guid(transformerIdNode.InnerText));
                            if (insertedPosition)
                                position++;
                        }
                    }
                }

                if (options.LocationTransformerFavorites)
                {
                    settingsNode = settingsDoc.SelectSingleNode($"{XmlRootName}/OnlineDataSourceLocationFavorites");
                    if (settingsNode != null)
                    {
                        // Remove all existing  favorites, if no ones are defined by the user (ex: same list as default list)
                        if (DataExchange.OnlineTransformerLookupLocationsFavorites.SequenceEqual(DataExchange.DefaultOnlineTransformerLookupLocationsFavorites))
                        {
                            DataExchange.OnlineTransformerLookupLocationsFavorites.Clear();
                            Telemetry.TrackTrace("Clear DefaultOnlineTransformerLookupLocationsFavorites");
                        }
                        // Same scheme as the ISBN favorites, for the location lookup list.
                        var nodes = settingsNode.SelectNodes("TransformerId").Count > 0 ? settingsNode.SelectNodes("TransformerId") : settingsNode.SelectNodes("Favorite");
                        var position = 0;
                        foreach (XmlNode transformerIdNode in nodes)
                        {
                            bool insertedPosition;
                            var attr = transformerIdNode.Attributes["id"];
                            if (attr != null)
                                insertedPosition = DataExchange.InsertTransformerFavorite(position, TransformerFavoriteType.Online_Location, new Guid(attr.Value));
                            else
                                // See comment below
                                insertedPosition = DataExchange.InsertTransformerFavorite(position, TransformerFavoriteType.Online_Location, new Guid(transformerIdNode.InnerText));
                            if (insertedPosition)
                                position++;
                        }
                    }
                }

                if (options.OpenUrl)
                {
                    settingsNode = settingsDoc.SelectSingleNode($"{XmlRootName}/OpenUrl");
                    // A missing BaseUrl throws before the new OpenUrl is assigned, so the old one
                    // stays. A bad Id throws after the assignment, leaving the new OpenUrl without
                    // an Id and EZproxyUrl unread. Both are only logged.
                    if (settingsNode != null)
                    {
                        try
                        {
                            DataExchange.OpenUrl = new OpenUrl
                            {
                                Url = settingsNode["BaseUrl"].InnerText
                            };

                            if (settingsNode["Id"] != null)
                                // INFO: Added in c5, not contained in c4 settings, therefore we need to check for null
                                DataExchange.OpenUrl.Id = new Guid(settingsNode["Id"].InnerText);
                            if (settingsNode["EZproxyUrl"] != null)
                                DataExchange.EZProxyUrl = settingsNode["EZproxyUrl"].InnerText;
                        }
                        catch (Exception ex)
                        {
                            ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Expected, ("Description", "Error importing in InitialSettings"), ("OpenUrl", settingsNode.InnerText));
                        }
                    }
                }

                if (options.OnlineTransformerFavorites)
                {
                    settingsNode = settingsDoc.SelectSingleNode($"{XmlRootName}/OnlineDataSourceFavorites");
                    if (settingsNode != null)
                    {
                        // Remove all existing  favorites, if no ones are defined by the user (ex: same list as default list)
                        if (DataExchange.OnlineTransformerFavorites.SequenceEqual(DataExchange.DefaultOnlineTransformerFavorites))
                        {
                            DataExchange.OnlineTransformerFavorites.Clear();
                            Telemetry.TrackTrace("Clear DefaultOnlineTransformerFavorites");
                        }
                        // Same scheme as the ISBN favorites, for the general online list.
                        var nodes = settingsNode.SelectNodes("TransformerId").Count > 0 ? settingsNode.SelectNodes("TransformerId") : settingsNode.SelectNodes("Favorite");
                        var position = 0;
                        foreach (XmlNode transformerIdNode in nodes)
                        {
                            bool insertedPosition;
                            var attr = transformerIdNode.Attributes["id"];
                            if (attr != null)
                                insertedPosition = DataExchange.InsertTransformerFavorite(position, TransformerFavoriteType.Online, new Guid(attr.Value));
                            else
                            {
                                // Fallback for C5 RC1 and beta settings files
                                insertedPosition = DataExchange.InsertTransformerFavorite(position, TransformerFavoriteType.Online, new Guid(transformerIdNode.InnerText));
                            }
                            if (insertedPosition)
                                position++;
                        }
                    }
                }

                if (options.OnlineTransformerCredentials)
                {
                    settingsNode = settingsDoc.SelectSingleNode($"{XmlRootName}/OnlineDataSourceCredentials");
                    // Credentials past the expiry date set on export are not imported.
                    if (DateTime.TryParseExact((settingsNode as XmlElement)?.GetAttribute("expiryDate"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var expiryDate) && expiryDate < DateTime.Today)
                        settingsNode = null;
                    if (settingsNode != null)
                    {
                        try
                        {
                            bool restrictToOrganisation;
                            // For a version 2 file the flag comes from the first credential's
                            // restrictToOrganisation attribute; otherwise from the
                            // RestrictToOrganisation element that Export writes. A file without a
                            // version attribute counts as 1.0 and takes the element path.
                            if (version.Major == 2)
                                restrictToOrganisation = settingsNode["OnlineDataSourceCredential"].Attributes["restrictToOrganisation"].Value.ToLowerInvariant() == "true";
                            else
                                restrictToOrganisation = settingsNode["RestrictToOrganisation"].InnerText == "true";

                            // Every child other than RestrictToOrganisation is read as a
                            // credential. A missing DisplayName, Id, Password, Username or Group
                            // throws and ends the whole section at the catch below; AccountKey
                            // alone is optional.
                            foreach (XmlNode child in settingsNode.ChildNodes)
                            {
                                if (child.Name == "RestrictToOrganisation")
                                    continue;
                                var orc = new OnlineRequestCredential
                                {
                                    AccountKey = child["AccountKey"]?.InnerText,
                                    DisplayName = child["DisplayName"].InnerText,
                                    Id = new Guid(child["Id"].InnerText)
                                };
                                var encryptedPassword = child["Password"].InnerText;
                                var encryptedUsername = child["Username"].InnerText;
                                var encryptedGroup = child["Group"].InnerText;
                                if (restrictToOrganisation)
                                {
                                    // A restricted credential without an account key has its
                                    // values decrypted with DecryptWithoutPadding and stored as
                                    // plain credentials under the first AccountLicense's key.
                                    // Without such a license the credential is skipped.
                                    if (string.IsNullOrEmpty(orc.AccountKey))
                                    {
                                        // Update AccountKey after decrypting using waes for g3 to v2
                                        var license = CitaviEngine.LicenseManager.Licenses.OfType<AccountLicense>().FirstOrDefault();
                                        if (license == null)
                                            continue;
                                        encryptedPassword = CryptographyHelper.DecryptWithoutPadding(child["Password"].InnerText);
                                        encryptedUsername = CryptographyHelper.DecryptWithoutPadding(child["Username"].InnerText); 
                                        encryptedGroup = CryptographyHelper.DecryptWithoutPadding(child["Group"].InnerText);
                                        orc.AccountKey = license.AccountKey;
                                        orc.SetCredentials(encryptedUsername, encryptedPassword, encryptedGroup);
                                        DataExchange.OnlineRequestCredentials.Add(orc);
                                        continue;
                                    }
                                    // The key must match an AccountLicense's AccountKey or a
                                    // DbServerLicense's RequestKey. On the first credential with
                                    // no match, the loop breaks, so the remaining credentials are
                                    // not imported either.
                                    if (!CitaviEngine.LicenseManager.Licenses.Any(i => (i is AccountLicense && ((AccountLicense)i).AccountKey == orc.AccountKey) || (i is DbServerLicense && ((DbServerLicense)i).RequestKey == orc.AccountKey)))
                                    {
                                        Telemetry.TrackTrace("No license found for AccountKey");
                                        break;
                                    }
                                }
                                // Unrestricted credentials, and restricted ones with a matching
                                // license, keep their values encrypted as read.
                                orc.SetEncryptedCredentials(encryptedUsername, encryptedPassword, encryptedGroup);
                                DataExchange.OnlineRequestCredentials.Add(orc);
                            }
                        }
                        catch (Exception ex)
                        {
                            ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Warning);
                        }
                    }
                }

                // Text import and export favorites are appended by id string with no position,
                // unlike the online lists.
                if (options.ImportTransformerFavorites)
                {
                    settingsNode = settingsDoc.SelectSingleNode($"{XmlRootName}/TextFileImportFavorites");
                    if (settingsNode != null)
                    {
                        // Remove all existing  favorites, if no ones are defined by the user (ex: same list as default list)
                        if (DataExchange.TextTransformerFavorites.SequenceEqual(DataExchange.DefaulTextTransformerFavorites))
                        {
                            DataExchange.TextTransformerFavorites.Clear();
                            Telemetry.TrackTrace("Clear DefaulTextTransformerFavorites");
                        }
                        var nodes = settingsNode.SelectNodes("TransformerId").Count > 0 ? settingsNode.SelectNodes("TransformerId") : settingsNode.SelectNodes("Favorite");
                        foreach (XmlNode transformerIdNode in nodes)
                        {
                            var attr = transformerIdNode.Attributes["id"];
                            if (attr != null)
                                DataExchange.AddTransformerFavorite(TransformerFavoriteType.Text, attr.Value);
                            else
                                DataExchange.AddTransformerFavorite(TransformerFavoriteType.Text, transformerIdNode.InnerText);
                        }
                    }
                }

                if (options.ExportTransformerFavorites)
                {
                    settingsNode = settingsDoc.SelectSingleNode($"{XmlRootName}/ExportFavorites");
                    if (settingsNode != null)
                    {
                        // Remove all existing  favorites, if no ones are defined by the user (ex: same list as default list)
                        if (DataExchange.ExportTransformerFavorites.SequenceEqual(DataExchange.DefaulExportTransformerFavorites))
                        {
                            DataExchange.ExportTransformerFavorites.Clear();
                            Telemetry.TrackTrace("Clear DefaulExportTransformerFavorites");
                        }
                        var nodes = settingsNode.SelectNodes("TransformerId").Count > 0 ? settingsNode.SelectNodes("TransformerId") : settingsNode.SelectNodes("Favorite");
                        foreach (XmlNode transformerIdNode in nodes)
                        {
                            var attr = transformerIdNode.Attributes["id"];
                            if (attr != null)
                                DataExchange.AddTransformerFavorite(TransformerFavoriteType.Export, attr.Value);
                            else
                                DataExchange.AddTransformerFavorite(TransformerFavoriteType.Export, transformerIdNode.InnerText);
                        }
                    }
                }

                // The citation styles folder is ensured before anything is read. A default
                // attribute that parses as a Guid is written back into the caller's options
                // object.
                if (options.CitationStyles)
                {
                    Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CitationStyles);
                    settingsNode = settingsDoc.SelectSingleNode($"{XmlRootName}/CitationStyles");
                    if (Guid.TryParse((settingsNode as XmlElement)?.GetAttribute("default"), out var citationStyleDefault))
                        options.CitationStyleDefault = citationStyleDefault;
                    if (settingsNode != null)
                        foreach (XmlNode child in settingsNode.ChildNodes)
                        {
                            try
                            {
                                if (child.Name != "CitationStyle")
                                    continue;
                                var citationStyleId = new Guid(child.InnerText);
                                if (citationStyleId != Guid.Empty)
                                    Engine.CitationStyleManager.Get(citationStyleId);
                            }
                            catch (Exception ex)
                            {
                                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Expected, ("Description", "Error importing CitationStyles favorites > CitationStyle"), ("CitationStyle", child.OuterXml));
                            }
                        }
                }

                if (options.RSSFeeds)
                {
                    settingsNode = settingsDoc.SelectSingleNode($"{XmlRootName}/RSSFeeds");
                    if (settingsNode != null)
                        try
                        {
                            // Text of every child node is appended to the existing feed list, not
                            // replacing it.
                            var value = new List<string>();
                            foreach (XmlNode child in settingsNode.ChildNodes)
                                value.Add(child.InnerText);
                            SyndicationFeed.Feeds.AddRange(value);
                        }
                        catch (Exception ex)
                        {
                            ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Expected, ("Description", "Error importing RSSFeeds"), ("RSSFeeds", settingsNode.InnerText));
                        }
                }

                if (options.SharedCitationStylesFolder)
                {
                    var import = settingsDoc.SelectSingleNode($"{XmlRootName}/SharedCitationStylesFolder")?.InnerText;
                    if (!string.IsNullOrEmpty(import))
                    {
                        // Stored in the static AdminSettings, not in any group here; an empty or
                        // missing element leaves it unchanged.
                        AdminSettings.SharedCitationStylesFolder = import;
                    }
                }

                // A missing id or name attribute reaches AddBookstoreFavorite as an empty string.
                if (options.Bookstores)
                    foreach (XmlElement favorite in settingsDoc.SelectNodes($"{XmlRootName}/Bookstores/Favorite"))
                        DataExchange.AddBookstoreFavorite(favorite.GetAttribute("id"), favorite.GetAttribute("name"));

                var userName = settingsDoc.SelectSingleNode($"{XmlRootName}/UserName")?.InnerText;
                // Applied only when the option is set and the element has text.
                if (options.Username && !string.IsNullOrEmpty(userName))
                    General.UserName = userName;

                // A proxy set or locked by the administrator is kept.
                settingsNode = settingsDoc.SelectSingleNode($"{XmlRootName}/ProxyConfiguration");
                if (options.ProxyConfiguration && settingsNode != null && !AdminSettings.DisableProxyConfiguration && AdminSettings.WebProxy == null)
                {
                    // Expect100Continue is true only for the exact text "true", which is what
                    // XmlConvert writes on export.
                    var webProxy = new CitaviWebProxy { Expect100Continue = settingsNode["Expect100Continue"]?.InnerText == "true" };
                    // A missing ProxyType element throws here, which ends the whole import with
                    // false and skips the Extended section that follows.
                    webProxy.SetWebProxy((WebProxyType)Enum.Parse(typeof(WebProxyType), settingsNode["ProxyType"].InnerText), settingsNode["Host"]?.InnerText, settingsNode["Port"]?.InnerText, settingsNode["UserName"]?.InnerText, settingsNode["Password"]?.InnerText, false);
                    DataExchange.WebProxy = webProxy;
                }

                // Each child under Extended is named Type_Property. For example
                // GeneralSettings_UserName selects the public property of type GeneralSettings,
                // here General, and sets its UserName. Only the first two parts of the name are
                // used. A name without an underscore, such as a text node's, throws and is only
                // logged for that node.
                foreach (XmlNode extendedSetting in settingsDoc.SelectNodes($"{XmlRootName}/Extended/child::node()"))
                {
                    try
                    {
                        var settingsType = extendedSetting.Name.Split(new[] { '_' })[0];
                        var settingName = extendedSetting.Name.Split(new[] { '_' })[1];
                        var settingValue = extendedSetting.InnerText;
                        // The target group is found by the short type name of this class's public
                        // properties.
                        var targetProperty = GetType().GetProperties().Where(prop => prop.PropertyType.Name == settingsType).FirstOrDefault();
                        var setting = targetProperty.GetValue(this) as CitaviSettingsBase;
                        var settingProperty = setting.GetType().GetProperty(settingName);
                        object jsonSetting;
                        if (settingProperty.PropertyType.IsPrimitive || settingProperty.PropertyType.Equals(typeof(string)))
                        {
                            // Primitive and string properties are converted with
                            // Convert.ChangeType, which uses the current culture. Any other type,
                            // enums included, must be given as JSON.
                            jsonSetting = Convert.ChangeType(settingValue, settingProperty.PropertyType);
                        }
                        else
                        {
                            jsonSetting = JsonConvert.DeserializeObject(settingValue, settingProperty.PropertyType);
                        }
                        settingProperty.SetValue(setting, jsonSetting);
                    }
                    catch (Exception ex)
                    {
                        ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A missing or unparsable file is logged as a warning; the result of Import is not used.
        /// </summary>
        private void ImportInitialSettings(string fileName)
        {
            try
            {
                var doc = new XmlDocument();
                using (var fileStream = File.OpenRead(fileName))
                    doc.LoadXmlSafe(fileStream);
                Import(SettingsImportExportOptions.All, doc);
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Warning);
            }
        }

        /// <summary>
        /// Adds or removes the one handler that forwards group changes to the engine.
        /// </summary>
        private void ObserveSettings(CitaviSettingsBase setting, bool start)
        {
            if (start)
                setting.PropertyChanged += Setting_PropertyChanged;
            else
                setting.PropertyChanged -= Setting_PropertyChanged;
        }
        /// <summary>
        /// Re-reads the stores into the existing group objects and then repeats LoadAsync's global
        /// updates. It expects the fields to exist, as LoadFromStoresAsync leaves them; with
        /// _general still null, the first line throws. Unlike LoadAsync, nothing here catches, so
        /// store errors reach the caller and the event is not raised.
        /// </summary>
        public async Task ReloadAsync(CancellationToken cancellationToken = default)
        {
            // Cleared before reading so the organization entries come only from what the stores
            // hold.
            _general.OrganizationSettings.Clear();
            await Provider.ReadSettingsAsync(cancellationToken, _bibTeXCitationKey, _dataExchange, _general, _location, _queryEngine, _rename, _syndicationFeed);
            Thread.CurrentThread.CurrentUICulture = General.UICulture;
            CultureInfo.DefaultThreadCurrentUICulture = General.UICulture;
            ZenlaNia.Environment.DefaultFontForRtf = General.DefaultFontForRtf;
            LicenseManager.SupportKey = General.SupportKey;
            if (CitaviAccount.IsLoggedIn && NetworkInformation.IsNetworkAvailable)
                _general.KnownProjects.AddCloudProjectsAndValidate(CitaviAccount.Projects?.Select(k => new KnownProject(k)), true);
            else if (LocalCacheInfo.Instance.LocalProjectCacheInfos != null)
            {
                // As in LoadAsync, the local cache supplies desktop cloud projects when available.
                var knownProjects = LocalCacheInfo.Instance.LocalProjectCacheInfos.Where(i => i.ProjectType == ProjectType.DesktopCloud)
                                   .Select(i => new KnownProject(CloudProjectEntry.FromCacheInfo(i)));
                _general.KnownProjects.AddCloudProjectsAndValidate(knownProjects, false);
            }

            if (Engine.EngineType == CitaviEngineType.Desktop)
            {
                Engine.SetSqlServerInfo(string.IsNullOrEmpty(General.DbServerConnectionString) ? null : new SqlServerInfo(this, true), true);
                await CitaviEngine.LicenseManager.WhenAllLicenseTasks.ConfigureAwait(true);
                DataExchange.OnlineRequestCredentials.Validate();
                await CheckForOrganizationSettingUpdates().ConfigureAwait(true);
            }
            // Raised last, after the organization check, so handlers see any settings it imported.
            OnSettingsReloaded();
        }

        /// <summary>
        /// Deletes all local <see cref="CitaviEngineSettings"/> and restores the default settings.
        /// </summary>
        public Task ResetAsync(CancellationToken cancellationToken = default)
        {
            // Reading each property first creates any missing group. The seven resets then run
            // concurrently, and the returned task faults if any of them fails.
            return Task.WhenAll(
                BibTeXCitationKey.ResetAsync(cancellationToken),
                DataExchange.ResetAsync(cancellationToken),
                General.ResetAsync(cancellationToken),
                Location.ResetAsync(cancellationToken),
                QueryEngine.ResetAsync(cancellationToken),
                Rename.ResetAsync(cancellationToken),
                SyndicationFeed.ResetAsync(cancellationToken));
        }

        public Task SaveAsync(CancellationToken cancellationToken = default)
        {
            // Writes with dirty-state checking.
            return SaveAsync(false, cancellationToken);
        }

        public Task SaveAsync(bool ignoreDirtyState, CancellationToken cancellationToken = default, CitaviSettingsStore store = default)
        {
            // Known projects are validated only if General was ever created.
            _general?.ValidateKnownProjects();
            // Ignoring dirty state goes through the properties, which creates every missing group
            // so all seven are written. The other path passes the raw fields, null for untouched
            // groups. The store argument is passed through unchanged.
            if (ignoreDirtyState)
                return Provider.WriteSettingsAsync(store, ignoreDirtyState, cancellationToken, BibTeXCitationKey, DataExchange, General, Location, QueryEngine, Rename, SyndicationFeed);
            return Provider.WriteSettingsAsync(store, ignoreDirtyState, cancellationToken, _bibTeXCitationKey, _dataExchange, _general, _location, _queryEngine, _rename, _syndicationFeed);
        }

        /// <summary>
        /// Forwards only the listed property names, for BibTeX citation key and general settings,
        /// to Engine.OnSettingsChanged; any other change or sender is ignored.
        /// </summary>
        private void Setting_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is BibTeXCitationKeySettings)
            {
				if (e.PropertyName == nameof(BibTeXCitationKeySettings.IsCitationKeyEnabled) || e.PropertyName == nameof(BibTeXCitationKeySettings.IsTeXEnabled))
					Engine.OnSettingsChanged(sender, e.PropertyName);
            }
            else if (sender is GeneralSettings)
            {
                if (e.PropertyName == nameof(GeneralSettings.AzureAuthenticationToken) ||
                    e.PropertyName == nameof(GeneralSettings.DateTimeFormat) ||
                    e.PropertyName == nameof(GeneralSettings.DefaultFontForRtf) ||
                    e.PropertyName == nameof(GeneralSettings.Initials) ||
                    e.PropertyName == nameof(GeneralSettings.UserName) ||
                    e.PropertyName == nameof(GeneralSettings.UICulture))
                    Engine.OnSettingsChanged(sender, e.PropertyName);
            }
        }
    }
}
