using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace ZenlaNia.Citavi.Citations
{
	public class DesktopCitationStyleManager : IDisposable
	{
		#region Associations

		private ServiceManager _serviceManager = null;

		#endregion // Associations

		#region Events

		public event EventHandler<CitationStyleChangedEventArgs> CitationStyleChanged;

		/// <summary>
		/// Handlers are invoked through Environment.SendEvent and not called directly here.
		/// </summary>
		private void OnCitationStyleChanged(object sender, CitationStyleChangedEventArgs e)
			{
			if (CitationStyleChanged != null)
				Environment.SendEvent(d => CitationStyleChanged(sender, e));
			}
		private void OnCitationStyleChanged(CitationStyle citationStyle)
			{
			if (CitationStyleChanged != null)
				Environment.SendEvent(d => CitationStyleChanged(citationStyle, new CitationStyleChangedEventArgs(citationStyle)));
			}

		#endregion // Event Handlers

		#region Constructor

		/// <summary>
		/// Instantiates the <see cref="DesktopCitationStyleManager"/>;
		/// </summary>
		internal DesktopCitationStyleManager(CitaviEngine engine)
			{
			Engine = engine;
			// The null-conditional operator guards only this line. A null engine throws at the
			// switch below.
			_serviceManager = new ServiceManager(ControllerType.CitationStyle, engine?.Settings.General.AzureAuthenticationToken);
			CitationStyles = new ObservableCollection<CitationStyle>();
			KnownCitationStyles = new NotificationCollection<KnownCitationStyle>();	// KnownCitationStyle contains a reference property
			// Only desktop-type engines watch the collection for style changes. Other engine types
			// never raise CitationStyleChanged from edits to the styles.
			switch (engine.EngineType)
				{
				case CitaviEngineType.Standalone:
				case CitaviEngineType.Desktop:
					Observe(start: true);								
					break;
				}
			}

		#endregion // Constructor

		#region Properties

		private CitationStyle _citaviDefaultCitationStyle = null;
		/// <summary>
		/// Gets the application wide default citation style.
		/// </summary>
		public CitationStyle CitaviDefaultCitationStyle
			{
			get
				{
				// The result is cached after the first successful resolution. A null result from
				// the WebClient path is not cached, so the lookup is repeated on every call.
				if (_citaviDefaultCitationStyle == null)
					{
					Guid defaultCitationStyleId = new Guid(LocalizedResources.DefaultCitationStyleId);
					string defaultCitationStyleFilename = LocalizedResources.DefaultCitationStyleFileName;

					_citaviDefaultCitationStyle = CitationStyles.FirstOrDefault(item => item.Id == defaultCitationStyleId);
					if (_citaviDefaultCitationStyle != null)
						return _citaviDefaultCitationStyle;

					if (Engine.EngineType == CitaviEngineType.WebClient)
						return null;

					string filePath = System.IO.Path.Combine(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles), defaultCitationStyleFilename);
					// If the file is missing, Get tries the known entry or the online repository.
					// If both fail, the embedded defaults are rewritten, and the style is then
					// loaded from the restored file.
					if (!System.IO.File.Exists(filePath))
						{
						_citaviDefaultCitationStyle = Get(defaultCitationStyleId);
						if (_citaviDefaultCitationStyle == null)
							ResetDefaultCitationStyles();
						}

					if (_citaviDefaultCitationStyle == null)
						_citaviDefaultCitationStyle = CitationStyle.Load(filePath);

					// Add replaces nothing that is already present with the same Id; it copies
					// into the existing instance instead.
					Add(_citaviDefaultCitationStyle);
					return _citaviDefaultCitationStyle;
					}

				return _citaviDefaultCitationStyle;
				}
			}

		public string CitaviDefaultCitationStyleId
			{
			get { return LocalizedResources.DefaultCitationStyleId; }
			}



		/// <summary>
		/// A collection of all currently loaded citation styles.
		/// <para/>
		/// Original, sample and cached as well as all others loaded on demand.
		/// </summary>
		public ObservableCollection<CitationStyle> CitationStyles { get; set; }

		private int? _citationStylesOnlineCount = null;
		public int CitationStylesOnlineCount
			{
			get
				{
				// A count of 0 is treated as not yet fetched, so an empty repository is queried
				// again on every access.
				if ((_citationStylesOnlineCount == null) || (_citationStylesOnlineCount == 0))
					_citationStylesOnlineCount = _serviceManager.GetCount();

				return _citationStylesOnlineCount.Value;
				}
			}

		private CitaviEngine Engine { get; set; }

		/// <summary>
		/// Gets all <see cref="KnownCitationStyle"/> objects.
		/// </summary>
		public NotificationCollection<KnownCitationStyle> KnownCitationStyles { get; private set; }

		/// <summary>
		/// Gets a value indicating if this object is disposed.
		/// </summary>
		private bool IsDisposed { get; set; }

		#endregion // Properties

		#region Methods

		public void Add(CitationStyle citationStyle)
			{
			// Matching is by Id. When another instance with the same Id is already loaded, its
			// contents are copied into that instance so that existing references stay valid. The
			// passed object itself is not added.
			var existingStyle = CitationStyles.FirstOrDefault(item => item.Id == citationStyle.Id);
			if (existingStyle != null)
				{
				if (existingStyle != citationStyle) existingStyle.CopyWorkingCloneBackToProductiveStyle(citationStyle);

				// The known entry is matched by Id or by file name, ignoring case, so a renamed
				// file or a changed Id still updates the existing entry instead of adding a
				// duplicate.
				var knownStyle = KnownCitationStyles.Where(item => (item.Id == citationStyle.Id) || item.FileName.Equals(citationStyle.FileName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
				if (knownStyle == null)
					KnownCitationStyles.Add(new KnownCitationStyle(citationStyle));
				else
					knownStyle.Refresh(citationStyle);

				return;
				}

			var existingKnownStyle = KnownCitationStyles.FirstOrDefault(item => item.Id == citationStyle.Id);
			CitationStyles.Add(citationStyle);
			if (existingKnownStyle != null)
				existingKnownStyle.Refresh(citationStyle);
			else
				KnownCitationStyles.Add(new KnownCitationStyle(citationStyle));

			}
		/// <summary>
		/// Registers only a file name, without loading the style, and ignores duplicates using an
		/// exact, case-sensitive comparison.
		/// </summary>
		internal void Add(string fileName)
			{
			if (KnownCitationStyles.Any(item => item.FileName == fileName) == false)
				KnownCitationStyles.Add(new KnownCitationStyle(fileName));
			}

		/// <summary>
		/// Adds CitationStyles including their derived CitationStyles to Azure.
		/// </summary>
		/// <param name="infos"></param>
		/// <returns></returns>
		public IEnumerable<CitationStyleDerivedInfo> AddOrUpdateDerivedCitationStyles(IEnumerable<CitationStyleDerivedInfo> infos)
			{
			return _serviceManager.AddOrUpdateDerivedCitationStyles(infos);
			}
		public async Task<CitationStyleDerivedInfo> AddOrUpdateDerivedCitationStyle(CitationStyleDerivedInfo info, CancellationToken cancellationToken)
			{
			return await _serviceManager.AddOrUpdateDerivedCitationStyleAsync(info, cancellationToken);
			}

		/// <summary>
		/// Determines whether the <see cref="DesktopCitationStyleManager"/> contains the given citation style or not.
		/// </summary>
		/// <param name="id">The id of the citation style.</param>
		/// <returns>
		/// True if <see cref="DesktopCitationStyleManager"/> contains given citation style; false otherwise.
		/// </returns>
		public bool Contains(Guid id)
			{
			return KnownCitationStyles.Any(item => item.Id == id);
			}

		/// <summary>
		/// Deactivates the specified known citation style by allocating it into an invalid folder.
		/// </summary>
		/// <param name="knownCitationStyle"></param>
		public void Deactivate(KnownCitationStyle knownCitationStyle, string errorMessage = null)
			{
			if (knownCitationStyle == null)
				return;

			if (string.IsNullOrEmpty(knownCitationStyle.FileName))
				return;

			Deactivate(knownCitationStyle.FileName, errorMessage);
			}
		public void Deactivate(CitationStyleInfo citationStyleInfo, string errorMessage = null)
			{
			if (citationStyleInfo == null)
				return;

			if (string.IsNullOrEmpty(citationStyleInfo.FileName))
				return;

			Deactivate(citationStyleInfo.FileName, errorMessage);
			}
		public void Deactivate(string filePath, string errorMessage = null)
			{
			// Null, empty or non-existent paths are ignored silently.
			if (string.IsNullOrEmpty(filePath))
				return;

			if (File.Exists(filePath) == false)
				return;

			try
				{
				var citationStyleName = Path.GetFileNameWithoutExtension(filePath);
				var directoryPath = Path.GetDirectoryName(filePath);
				var extension = Path.GetExtension(filePath);
				var timestamp = DateTime.Now;
				// The timestamp in the name keeps repeated deactivations of one style from
				// colliding. "hh" is the 12-hour clock, so 09:00 and 21:00 in the same second and
				// millisecond would produce the same name. The .txt error file reuses the same
				// timestamp so it pairs with the moved style.
				var fileName = $"{citationStyleName}_{timestamp:yyyy-MM-dd_hh-mm-ss-fff}{extension}";
				
				// CreateDirectory does nothing if the folder already exists, so this is safe on
				// every call.
				var disabledCitationStyleFolderPath = Directory.CreateDirectory(Path.Combine(directoryPath, "Disabled styles"));

				var allocatedFilePath = Path.Combine(disabledCitationStyleFolderPath.FullName, fileName);

				File.Move(filePath, allocatedFilePath);
				if (string.IsNullOrEmpty(errorMessage) == false)
					{
					var errorMessageCitationStyleName = $"{citationStyleName}_{timestamp:yyyy-MM-dd_hh-mm-ss-fff}{".txt"}";
					var errorMessageAllocatedFilePath = Path.Combine(disabledCitationStyleFolderPath.FullName, errorMessageCitationStyleName);
					var message = string.Format(ZenlaNia.Resources.StyleEditor.DesktopCitationStyleManager_messageCitationStyleDisabled, filePath, errorMessage);

					File.WriteAllText(errorMessageAllocatedFilePath, message);
					}
				}
			catch (Exception ex)
				{
				Telemetry.TrackException(ex);
				}
			}

		/// <summary>
		/// Deletes the specified known citation style including the file located on the disk.
		/// </summary>
		/// <param name="citationStyleInfo"></param>
		public void Delete(CitationStyleInfo citationStyleInfo)
			{
			try
				{
				var path = Path.Combine(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles), citationStyleInfo.FileName);
				if (File.Exists(path) == false)
					return;

				File.Delete(path);
				KnownCitationStyles.RemoveAll(item => item.Id.ToString() == citationStyleInfo.Id);
				CitationStyles.RemoveAll(item => item.Id.ToString() == citationStyleInfo.Id);
				}
			catch (Exception ex)
				{
				Telemetry.TrackException(ex, SeverityLevel.Error);
				}
			}
		public IEnumerable<CitationStyleDerivedInfo> DeleteDerivedCitationStyles(IEnumerable<CitationStyleDerivedInfo> infos)
			{
			return _serviceManager.DeleteDerivedCitationStyles(infos);
			}
		public async Task<bool> DeleteDerivedCitationStyleAsync(CitationStyleDerivedInfo info, CancellationToken cancellationToken)
			{
			return await _serviceManager.DeleteDerivedCitationStyleAsync(info, cancellationToken);
			}

		protected virtual void Dispose(bool disposing)
			{
			// Only cleanup the managed resources.
			if (IsDisposed)
				return;

			// Indicates that dispose was invoked.
			IsDisposed = true;

			// Dispose runs only once. Observation stops before the collection is cleared, so the
			// Clear reaches no handler here.
			if (disposing)
				{
				Observe(start: false);

				CitationStyles.Clear();
				}
			}

		/// <summary>
		/// Finds local or remote citation styles by means of principal meta data.
		/// </summary>
		/// <param name="criteria"></param>
		/// <param name="concentrationArea"></param>
		/// <param name="citationSystem"></param>
		/// <param name="language"></param>
		/// <param name="cachedResultList"></param>
		/// <param name="cancellationToken"></param>
		public async Task<IEnumerable<KnownCitationStyle>> FindAsync(string criteria, ConcentrationArea concentrationArea, CitationSystem citationSystem, string language, List<KnownCitationStyle> cachedResultList, CancellationToken cancellationToken)
			{
			// Find local citation styles first and remember the found citation styles
			var locallyAvailableKnownCitationStylesMatchingCriteria =
				cachedResultList.Where(item =>
					{
					// The name match is a case-insensitive substring test. An empty criteria
					// matches everything.
					if ((string.IsNullOrEmpty(criteria) == false) && (item.Name.ToLower().IndexOf(criteria.ToLower()) == -1))
						return false;

					// The language is compared with the culture's two-letter code, for example
					// "de". Styles without a culture are excluded whenever a language is given.
					if ((string.IsNullOrEmpty(language) == false) && ((item.Culture == null) || item.Culture.TwoLetterISOLanguageName != language))
						return false;

					// Every flag in the requested area must be set on the style, not just any one
					// of them.
					if ((concentrationArea != ConcentrationArea.None) && ((concentrationArea & item.ConcentrationArea) != concentrationArea))
						return false;

					if ((citationSystem != CitationSystem.None) && (citationSystem != item.CitationSystem))
						return false;

					return true;
					})
				.Union(
					KnownCitationStyles.Where(item =>
						{
						if ((string.IsNullOrEmpty(criteria) == false) && (item.Name.ToLower().IndexOf(criteria.ToLower()) == -1))
							return false;

						if ((concentrationArea != ConcentrationArea.None) && ((concentrationArea & item.ConcentrationArea) != concentrationArea))
							return false;

						if ((citationSystem != CitationSystem.None) && (citationSystem != item.CitationSystem))
							return false;

						if ((string.IsNullOrEmpty(language) == false) && ((item.Culture == null) || item.Culture.TwoLetterISOLanguageName != language))
							return false;

						return true;
						}
					)
				);

			CitationStyleInfoQuery query = new CitationStyleInfoQuery();

			query.Name = criteria;
			query.Culture = language;
			query.ConcentrationArea = concentrationArea;
			query.CitationSystem.Add(citationSystem);

			// Find citation styles online, based on the previously found local ones (KnownCitationStyle objects)
			IEnumerable<CitationStyleInfo> onlineResult = await _serviceManager.RunQueryAsync<CitationStyleInfo>(query, cancellationToken);
			// A failed online query discards the local matches as well and returns null.
			if (onlineResult == null)
				return null;

			IEnumerable<KnownCitationStyle> remoteResult = onlineResult.Select(item => new KnownCitationStyle(item));

			return locallyAvailableKnownCitationStylesMatchingCriteria.Concat(remoteResult)
				.GroupBy(item => item.Id)
				.Select(group => group.First());
			}

		/// <summary>
		/// Finds remote citation styles by means of a query.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="cancellationToken"></param>
		public async Task<IEnumerable<KnownCitationStyle>> FindAsync(CitationStyleInfoQuery query, CancellationToken cancellationToken)
			{
			IEnumerable<CitationStyleInfo> onlineResult = await _serviceManager.RunQueryAsync<CitationStyleInfo>(query, cancellationToken);

			if (onlineResult == null)
				return null;

			return onlineResult.Select(item => new KnownCitationStyle(item)).GroupBy(item => item.Id).Select(group => group.First());
			}

		/// <summary>
		/// Gets the <see cref="CitationStyle"/> object matching with the given id.
		/// </summary>
		/// <param name="id">The id of the citation style.</param>
		/// <returns>A <see cref="CitationStyle"/> object if it exists in the <see cref="DesktopCitationStyleManager"/>; null otherwise.</returns>
		public CitationStyle Get(Guid id)
			{
			KnownCitationStyle knownCitationStyle = KnownCitationStyles.FirstOrDefault(item => item.Id == id);
			if (knownCitationStyle == null)
				knownCitationStyle = new KnownCitationStyle(id);

			return Get(knownCitationStyle);
			}

		public async Task<CitationStyle> GetAsync(Guid id, CancellationToken cancellationToken)
			{
			KnownCitationStyle knownCitationStyle = KnownCitationStyles.FirstOrDefault(item => item.Id == id);
			if (knownCitationStyle == null)
				knownCitationStyle = new KnownCitationStyle(id);

			return await this.GetAsync(knownCitationStyle, cancellationToken);
			}

		public async Task<CitationStyle> GetAsync(string fileName, CancellationToken cancellationToken)
			{
			KnownCitationStyle knownCitationStyle = KnownCitationStyles.FirstOrDefault(item => item.FileName == fileName);
			if (knownCitationStyle == null)
				knownCitationStyle = new KnownCitationStyle(fileName);

			return await this.GetAsync(knownCitationStyle, cancellationToken);
			}

		/// <summary>
		/// Asynchronously gets the <see cref="CitationStyle"/> of the specified <see cref="KnownCitationStyle"/> object.
		/// </summary>
		/// <param name="knownCitationStyle">The known citation style.</param>
		/// <param name="cancellationToken">The <see cref="CancellationToken"/> to use.</param>
		/// <returns>A <see cref="CitationStyle"/> object; null otherwise.</returns>
		public async Task<CitationStyle> GetAsync(KnownCitationStyle knownCitationStyle, CancellationToken cancellationToken)
			{
			if (knownCitationStyle == null)
				return null;

			// Get already cached citation style
			CitationStyle citationStyle = CitationStyles.FirstOrDefault(item => item.Id == knownCitationStyle.Id);
			// A cached style is returned only while its file still exists. Otherwise it is dropped
			// and loaded again from disk or from the repository.
			if (citationStyle != null)
				{
				// Check if existing KnownCitationStyle object demands an update
				if (File.Exists(knownCitationStyle.FileName))
					return citationStyle;

				// Existing citation is outdated; remove and try reload from disk
				CitationStyles.Remove(citationStyle);
				citationStyle = null;
				}

			// Citation style is not cached; try to load from disk
			if (File.Exists(knownCitationStyle.FileName))
				{
				citationStyle = CitationStyle.Load(knownCitationStyle.FileName);
				}
			else
				{
				// Not on disk: the style is downloaded by Id, saved under the file name from the
				// response header, and then cached.
				HttpResponseMessage response = await _serviceManager.GetResponseByIdAsync(knownCitationStyle.Id.ToString(), cancellationToken, string.Empty);
				if (response == null)
					return null;
				var contentStream = await response.Content.ReadAsByteArrayAsync();
				var fileName = HttpHelper.GetFileNameHeaderValue(response);
				if (string.IsNullOrEmpty(fileName)) {
					// Without a file name the download cannot be saved, so this throws instead of
					// returning null.
					throw new InvalidOperationException("FileName is missing in HttpResponseMessage");
				}

				var styleFolderPath = Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles);
				Telemetry.TrackTrace("GetAsync(knownCitationStyle)", SeverityLevel.Information, ("CitationStyle folder path", styleFolderPath));
				var citationStyleFilePath = CombineWithinFolder(styleFolderPath, fileName);
				Telemetry.TrackTrace("GetAsync(knownCitationStyle)", SeverityLevel.Information, ("CitationStyle full path and name", citationStyleFilePath));
				using (System.IO.MemoryStream sourceStream = new System.IO.MemoryStream(contentStream))
					{
					citationStyle = CitationStyle.Load(sourceStream);
					citationStyle.Save(citationStyleFilePath);
					}
				}

			// Add citation style to cache
			knownCitationStyle.Refresh(citationStyle);
			// The style is added to CitationStyles directly, not through Add, so the same-Id merge
			// in Add is bypassed here.
			CitationStyles.Add(citationStyle);
			if (!KnownCitationStyles.Contains(knownCitationStyle))
				KnownCitationStyles.Add(knownCitationStyle);	// Used by citation editor's online search

			return citationStyle;
			}

		public CitationStyle Get(KnownCitationStyle knownCitationStyle)
			{
			if (knownCitationStyle == null)
				return null;

			// Get already cached citation style
			CitationStyle citationStyle = CitationStyles.FirstOrDefault(item => item.Id == knownCitationStyle.Id);

			bool knownCitationStyleFileExists = File.Exists(knownCitationStyle.FileName);

			if (citationStyle != null && knownCitationStyleFileExists)
				return citationStyle;       // Citation style is cached and up to date
			else if (citationStyle == null && knownCitationStyleFileExists)
				citationStyle = CitationStyle.Load(knownCitationStyle.FileName);
			else if ((citationStyle != null && !knownCitationStyleFileExists) || (citationStyle == null && !knownCitationStyleFileExists))
				{
				#region Query for missing or outdated CitationStyle

				// Existing citation is outdated; remove before downloading it again
				if (citationStyle != null)
					{
					CitationStyles.Remove(citationStyle);
					citationStyle = null;
					}

				HttpResponseMessage response = _serviceManager.GetResponseById(knownCitationStyle.Id.ToString(), string.Empty);
				if (response == null)
					return null;
				// Blocks on the asynchronous read so that this synchronous overload can be kept.
				var contentStream = AsyncHelper.RunSync(() => response.Content.ReadAsByteArrayAsync());
				var fileName = HttpHelper.GetFileNameHeaderValue(response);
				if (string.IsNullOrEmpty(fileName)) {
					throw new InvalidOperationException("FileName is missing in HttpResponseMessage");
				}

				// This overwrites the earlier header value with the URL-decoded "FileName" header.
				// GetValues throws if that header is absent.
				fileName = HttpUtility.UrlDecode(response.Headers.GetValues("FileName").First());
				Telemetry.TrackTrace("Download CitationStyle", SeverityLevel.Verbose, ("fileName", fileName));
				using (MemoryStream sourceStream = new MemoryStream(contentStream))
					{
					citationStyle = CitationStyle.Load(sourceStream);
					citationStyle.Save(CombineWithinFolder(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles), fileName));
					}

				#endregion // Query for missing or outdated CitationStyle
				}

			knownCitationStyle.Refresh(citationStyle);
			CitationStyles.Add(citationStyle);
			if (!KnownCitationStyles.Contains(knownCitationStyle))
				KnownCitationStyles.Add(knownCitationStyle);    // Used by citation editor's online search

			return citationStyle;
			}

		public CitationStylePreview GetCitationStylePreview(KnownCitationStyle knownCitationStyle)
			{
			// Get already cached citation style
			var preview = GetPreviewLocalCitationStyle(knownCitationStyle);
			if (preview != null)
				return preview;

			// The downloaded preview is stored on the known entry, so the repository is asked only
			// once per entry.
			if (knownCitationStyle.Preview == null)
				{
				// Query for citation style preview
				var citationStylePreviewInfo = _serviceManager.Get<CitationStylePreviewInfo>("GetPreview", string.Format("id={0}&textformat=Rtf", knownCitationStyle.Id.ToString()));
					if (citationStylePreviewInfo == null)
					{
					Telemetry.TrackTrace("CitationStyleManager.GetPreview: Preview is null", SeverityLevel.Warning, ("CitationStyle", knownCitationStyle.Name), ("Id", knownCitationStyle.Id));
					return null;
					}
				knownCitationStyle.Preview = new CitationStylePreview(knownCitationStyle, citationStylePreviewInfo);
				}

			return knownCitationStyle.Preview;
			}
		public async Task<CitationStylePreview> GetCitationStylePreviewAsync(KnownCitationStyle knownCitationStyle, CancellationToken cancellationToken)
			{
			// Get already cached citation style
			var preview = GetPreviewLocalCitationStyle(knownCitationStyle);
			if (preview != null)
				return preview;

			if (knownCitationStyle.Preview == null)
				{
				// Query for citation style preview
				var citationStylePreviewInfo = await _serviceManager.GetAsync<CitationStylePreviewInfo>("GetPreview", cancellationToken, string.Format("id={0}&textformat=Rtf", knownCitationStyle.Id.ToString()), false);
				if (citationStylePreviewInfo == null)
					{
					Telemetry.TrackTrace("CitationStyleManager.GetPreview: Preview is null", SeverityLevel.Warning, ("CitationStyle", knownCitationStyle.Name), ("Id", knownCitationStyle.Id));
					return null;
					}
				knownCitationStyle.Preview = new CitationStylePreview(knownCitationStyle, citationStylePreviewInfo);
				}

			return knownCitationStyle.Preview;
			}

		private CitationStylePreview GetPreviewLocalCitationStyle(KnownCitationStyle knownCitationStyle)
			{
			var citationStyle = CitationStyles.FirstOrDefault(item => item.Id == knownCitationStyle.Id);
			if (citationStyle != null)
				{
				return citationStyle.Preview;
				}
			// A non-empty file name is treated as locally available. Load is called without
			// checking the file exists, and the loaded style is cached for later previews.
			if (!string.IsNullOrEmpty(knownCitationStyle.FileName))
				{
				// the citation style is locally available, PreviewInfo is directly available
				CitationStyle style = CitationStyle.Load(knownCitationStyle.FileName);
				CitationStyles.Add(style);
				return style.Preview;
				}

			return null;
			}

		public async Task<string> GetCitationStyleHelpContextAsync(KnownCitationStyle knownCitationStyle, CancellationToken cancellationToken)
			{
			var citationStyle = CitationStyles.FirstOrDefault(item => item.Id == knownCitationStyle.Id);
			// For an already loaded style this returns the known entry's help context, which may
			// still be empty, and the repository is not queried.
			if (citationStyle != null)
				return knownCitationStyle.HelpContext;

			if (!string.IsNullOrEmpty(knownCitationStyle.FileName))
				{
				CitationStyle style = CitationStyle.Load(knownCitationStyle.FileName);
				
				CitationStyles.Add(style);
				return style.HelpContext;
				}

			if (string.IsNullOrEmpty(knownCitationStyle.HelpContext))
				{
				// Query for citation style help context
				string helpContext = await _serviceManager.GetAsync<string>("GetHelpContext", cancellationToken, string.Format("id={0}&textformat=Rtf", knownCitationStyle.Id.ToString()), false);
				knownCitationStyle.HelpContext = helpContext;
				}

			return knownCitationStyle.HelpContext;
		}

		public async Task<IEnumerable<CitaviCultureInfo>> GetCitationStyleCulturesOnlineAsync(CancellationToken cancellationToken, string anyCulture = null)
			{
			// A failed culture download is not cached, so the next call tries again. The "any"
			// entry is added at index 0 only when there are results.
			if (_culturesOnline == null)
				{
				try
					{
					_culturesOnline = await _serviceManager.GetAsync<IEnumerable<CultureInfo>>("getCultures", cancellationToken, (ServiceInfoQuery)null);
					}
				catch (Exception ex)
					{
					Telemetry.TrackException(ex, SeverityLevel.Error);
					}
				}

			List<CitaviCultureInfo> result = new List<CitaviCultureInfo>();

			if (_culturesOnline != null)
				{
				result.AddRange(_culturesOnline.Select(culture => new CitaviCultureInfo() { Culture = culture }));
				result.Sort();

				if (!string.IsNullOrEmpty(anyCulture))
				result.Insert(0, new CitaviCultureInfo { DisplayName = anyCulture });
				}

				return result;
			}

		private IEnumerable<CultureInfo> _culturesOnline = null;
		private List<CitaviCultureInfo> _allNeutralCultures = null;

		public IEnumerable<CitaviCultureInfo> GetAllNeutralCultures()
			{
			if (_allNeutralCultures == null)
				{
				// Each neutral culture is resolved through its two-letter code with "en" as the
				// second argument; cultures that cannot be resolved are left out. Callers receive
				// fresh copies, so the cached list cannot be changed from outside.
				_allNeutralCultures = new List<CitaviCultureInfo>();
				foreach (CultureInfo cultureInfo in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
					{
					if (CultureUtility.TryGetCultureInfo(cultureInfo.TwoLetterISOLanguageName, "en", out CultureInfo ci))
						_allNeutralCultures.Add(new CitaviCultureInfo { Culture = ci });
					}
				}


			List<CitaviCultureInfo> result = new List<CitaviCultureInfo>();
			result.AddRange(_allNeutralCultures.Select(culture => new CitaviCultureInfo() { Culture = culture.Culture }));
			result.Sort();

			return result;
			}

		/// <summary>
		/// Get a list of all available derived citation styles for the given master id.
		/// </summary>
		/// <param name="masterId">Headstyle id</param>
		/// <param name="cancellationToken">Cancellation token</param>
		/// <returns>All available derived citation styles.</returns>
		public async Task<IEnumerable<CitationStyleDerivedInfo>> GetCitationStyleDerivedInfosForMasterIdAsync(string masterId, CancellationToken cancellationToken)
			{
			if (string.IsNullOrEmpty(masterId))
				return null;
			else
				return await _serviceManager.GetCitationStyleDerivedInfosAsync(masterId, cancellationToken);
			}

		/// <summary>
		/// Gets the overall count of CitationStyles available online.
		/// </summary>
		/// <param name="cancellationToken">A cancellation token.</param>
		/// <returns>
		/// A task representing the asynchronous operation.
		/// The <see cref="Task.Result"/> contains the overall count of CitationStyles available online.
		/// </returns>
		public async Task<int> GetCitationStyleOnlineCounterAsync(CancellationToken cancellationToken)
			{
			// -1 signals that no service manager exists. It cannot be confused with a real count.
			if (_serviceManager == null)
				return -1;

			return await _serviceManager.GetCountAsync(cancellationToken);
			}

		public CitationStyle GetCitaviDefaultCitationStyle(CultureInfo uiCulture = null)
			{
			if (uiCulture == null)
				uiCulture = Engine.Settings.General.UICulture;

			// The resource is looked up for the given UI culture. An empty id falls back to the
			// default of the current culture.
			string idString = LocalizedResources.ResourceManager.GetString("DefaultCitationStyleId", uiCulture);
			if (string.IsNullOrEmpty(idString))
				return CitaviDefaultCitationStyle;

			Guid id = new Guid(idString);
			return Get(id);
			}

		public async Task InitializeAsync(bool checkForUpdates, CancellationToken cancellationToken)
			{
			try
				{
				// Notifications are suspended while the list is rebuilt and resumed in finally, so
				// listeners see one accumulated change even when loading throws.
				KnownCitationStyles.SuspendNotification();
				KnownCitationStyles.Clear();
				KnownCitationStyles.AutoSort = true;

				// Initialize all known citation styles
				string citationStyleExtension = ZenlaNia.Resources.FileDialogFilters.CitationStyleExtension;

				DirectoryInfo directoryInfo = new DirectoryInfo(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles));
				// The DirectoryInfo objects are created before the folders are ensured. Their
				// Exists value may therefore be cached as false, and the
				// customStylesDirectoryInfo.Exists check below depends on that.
				Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CitationStyles);

				DirectoryInfo customStylesDirectoryInfo = new DirectoryInfo(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CustomCitationStyles));
				Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CustomCitationStyles);

				// If a shared folder is specified, try to check for available citation styles (only updates in this context) and copy them to the CustomStyles folder
				if (!string.IsNullOrEmpty(AdminSettings.SharedCitationStylesFolder))
					{
					try
						{
						DirectoryInfo sharedCitationStyles = new DirectoryInfo(AdminSettings.SharedCitationStylesFolder);
						if (sharedCitationStyles.Exists)
							{
							// Copies a shared style only when no custom copy of that name exists
							// or the shared file was written more recently. Existing custom copies
							// are overwritten, which gives one-way propagation from the shared
							// folder.
							foreach (FileInfo fileInfo in sharedCitationStyles.EnumerateFilesWithoutHiddenAndSystem("*" + citationStyleExtension, SearchOption.TopDirectoryOnly)
								.Select(fileInfo => new { fileInfo = fileInfo, existingCustomCopy = customStylesDirectoryInfo.EnumerateFilesWithoutHiddenAndSystem(fileInfo.Name, SearchOption.TopDirectoryOnly).FirstOrDefault() })
								.Where(a => ((a.existingCustomCopy == null) || (a.existingCustomCopy.LastWriteTime < a.fileInfo.LastWriteTime)))
								.Select(a => a.fileInfo))
								{
								fileInfo.CopyTo(Path.Combine(customStylesDirectoryInfo.FullName, fileInfo.Name), true);
								}
							}
						}
					catch (Exception ex)	// On any error, ignore the shared citation styles folder and move on
						{
						Telemetry.TrackException(ex);
						}
					}

				IEnumerable<FileInfo> files = Path2.GetFilesSafe(directoryInfo, "*" + citationStyleExtension, SearchOption.TopDirectoryOnly).AsEnumerable();
				if (customStylesDirectoryInfo.Exists)
					files = files.Concat(Path2.GetFilesSafe(customStylesDirectoryInfo, "*" + citationStyleExtension, SearchOption.TopDirectoryOnly));

				List<KnownCitationStyle> knownCitationStyles = new List<KnownCitationStyle>();
				foreach (FileInfo fileInfo in files)
					{
					KnownCitationStyle knownCitationStyle = null;
					try
						{
						// If the CitationStyle fails to load, we'll set the variable to null and deactivate it
						knownCitationStyle = new KnownCitationStyle(fileInfo.FullName);
						if (knownCitationStyle == null)
							// This is just so it remains properly handled, if the above CitationStyle( filePath) constructor does not throw...
							throw new Exception("Unknown error");
						knownCitationStyles.Add(knownCitationStyle);

						}
					catch (Exception ex)
						{
						// A file that cannot be parsed is moved aside along with a .txt file
						// holding the error, so it is not retried on every start.
						Deactivate(fileInfo.FullName, ex.Message);
						Telemetry.TrackException(ex, SeverityLevel.Error);
						}
					}

				// Reduce to one CitationStyle per ID that has both the highest version and latest ModifiedOn
				foreach (var group in knownCitationStyles.OrderByDescending(style => style.BuiltIn).ThenByDescending(style => style.Version).ThenByDescending(style => style.ModifiedOn).GroupBy(style => style.Id))
					{
					// GroupBy never yields an empty group, so this check always passes.
					if (group.Any())
						{
						var style = group.First();
						if (group.Count() > 1)
							{
							// Every other file with the same Id is moved to the "Disabled styles"
							// subfolder, so only one file per style remains active.
							foreach (var knownCitationStyle in group.Skip(1))
								{
								// Citation Styles with ids that are the same as previously indexed CitationStyles should be deactivated
								Deactivate(knownCitationStyle, "ID of style is a duplicate of\r\n" + group.First().FileName);

								string warningMessage = string.Format("Citation style was disabled and moved to subfolder:\r\n{0}\r\n{1}\r\n\r\nID of style is a duplicate of:\r\n{2}", knownCitationStyle.FileName, knownCitationStyle.Id.ToString(), group.First().FileName);
								Telemetry.TrackTrace("Citation style with duplicate Id found", SeverityLevel.Warning, ("warningMessage", warningMessage));
								}
							}
						KnownCitationStyles.Add(style);
						}
					}

				// An empty result, for example after the included styles were deleted from disk,
				// rewrites the embedded default styles. These are added only by file name, without
				// loading them.
				if (!KnownCitationStyles.Any())
					ResetDefaultCitationStyles();

				if (checkForUpdates)
					{
					// Check for updates
					if (NetworkInformation.IsNetworkAvailable)
						await UpdateAllAsync(cancellationToken);
					}
				}
			finally
				{
				KnownCitationStyles.ResumeNotification(triggerChangeWhenAccumulated: true, triggerResetAllWhenAccumulated: false);
				}
			}

		/// <summary>
		/// Determines whether or not the given id is one of the default citation style ids of the installed UI cultures.
		/// </summary>
		/// <param name="id"></param>
		/// <returns>true, if the given id is a default citation style id, otherwise false.</returns>
		public bool IsCitaviDefaultCitationStyle(Guid id)
			{
			if (id == Guid.Empty)
				return false;

			// A style counts as a default if it is the default of any installed UI culture, not
			// only the current one.
			IEnumerable<string> knownStylesIDs = CitaviEngine.InstalledUICultures
				.Select(cultureInfo => new { cultureInfo = cultureInfo, idString = LocalizedResources.ResourceManager.GetString("DefaultCitationStyleId", cultureInfo) })
				.Where(a => !string.IsNullOrEmpty(a.idString))
				.Select(a => a.idString).Distinct();

			return knownStylesIDs.Contains(id.ToString());
			}
		public bool IsCitaviDefaultCitationStyle(KnownCitationStyle knownCitationStyle)
			{
			if (knownCitationStyle == null)
				return false;

			return IsCitaviDefaultCitationStyle(knownCitationStyle.Id);
			}
		public bool IsCitaviDefaultCitationStyle(CitationStyle citationStyle)
			{
			if (citationStyle == null)
				return false;
			return IsCitaviDefaultCitationStyle(citationStyle.Id);
			}

		private void Observe(bool start)
			{
			if (start)
				this.CitationStyles.CollectionChanged += this.CitationStyles_CollectionChanged;
			else
				this.CitationStyles.CollectionChanged -= this.CitationStyles_CollectionChanged;
			}
		private void Observe(CitationStyle citationStyle, bool start)
			{
			if (citationStyle == null)
				return;

			if (start)
				citationStyle.ChangeComplete += this.CitationStyle_Change;
			else
				citationStyle.ChangeComplete -= this.CitationStyle_Change;
			}

		/// <summary>
		/// Refreshes all CitationStyles.
		/// <para>NOTE: All changes of unsaved CitationStyles will be lost.</para>
		/// </summary>
		public async Task RefreshAsync(CancellationToken cancellationToken, bool reset = false)
			{
			try
				{
				Telemetry.TrackTrace("Refresh CitationStyle");
				// Collection observation is stopped while the styles are rebuilt and always
				// restarted in finally. The reset runs before loading so that the rewritten files
				// are picked up.
				Observe(start: false);

				if (reset)
					ResetDefaultCitationStyles();

				await InitializeAsync(false, cancellationToken);

				Telemetry.TrackTrace("Refresh CitationStyle End");
				}
			finally
				{
				Observe(start: true);
				}
			}

		public void ReloadCitationStyle(Guid id)
			{
			CitationStyle previouslyIndexedCitationStyle = CitationStyles.FirstOrDefault(item => item.Id == id);
			if (previouslyIndexedCitationStyle == null)
				{
				var citationStyle = Get(id);
				if (citationStyle == null)
					return;

				// If citationStyle not already in CitationStyles, add it, otherwise nothing to do
				if (!CitationStyles.Contains(citationStyle))
					Add(citationStyle);
				}
			else
				{
				// Load new up-to-date version from disk
				CitationStyle newCitationStyle = CitationStyle.Load(previouslyIndexedCitationStyle.FileName);
				if (newCitationStyle == null)
					return;

				// Update the settings of the existing object so that any eventual referencing objects (such as those in reference editors remain valid
				previouslyIndexedCitationStyle.CopyWorkingCloneBackToProductiveStyle(newCitationStyle);

				// Raise a change event
				OnCitationStyleChanged(previouslyIndexedCitationStyle);
				}
			}

		/// <summary>
		/// Resets citaviDefaultCitationStyle and DefaultCitationStyles - use when none of the required styles are available, such as when the included styles are cleared on disk.
		/// </summary>
		private void ResetDefaultCitationStyles()
			{
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			foreach (string manifestResourceName in executingAssembly.GetManifestResourceNames().Where(item => item.StartsWith("ZenlaNia.Citavi.Resources.CitationStyles.")))
				{
				try
					{
					string citationStyle = manifestResourceName.Replace("ZenlaNia.Citavi.Resources.CitationStyles.", string.Empty);
					string citationStylePath = System.IO.Path.Combine(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles), citationStyle);

					Telemetry.TrackTrace("Validating Default Citation Styles", SeverityLevel.Information, ("Description", "Found default citation style resource and testing path to it"), ("citationStyleResource", manifestResourceName), ("citationStylePath", citationStylePath));
					if (File.Exists(citationStylePath))
						{
						Telemetry.TrackTrace("Validating Default Citation Styles", SeverityLevel.Information, ("Description", "Resetting default citation style by first deleting existing one"), ("citationStylePath", citationStylePath));
						try
							{
							// A failed delete is logged, and the FileMode.Create write below
							// truncates the file anyway.
							File.Delete(citationStylePath);
							}
						catch (Exception ex)
							{
							Telemetry.TrackException(ex, SeverityLevel.Warning, ("Description", "Ignored exception in ValidateDefaultCitationStyles, Error resetting & deleting default citation style"), ("citationStylePath", citationStylePath));
							}
						}

					Telemetry.TrackTrace("Validating Default Citation Styles", SeverityLevel.Information, ("Description", "Resetting default citation style by writing new one"), ("citationStylePath", citationStylePath));
					using (Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(manifestResourceName))
						using (FileStream fileStream = new FileStream(citationStylePath, FileMode.Create))
							{
							// The resource is copied in 256-byte chunks until Read returns 0.
							int maxBytes = 256;
							byte[] bytes = new byte[maxBytes];
							int numBytes = manifestResourceStream.Read(bytes, 0, maxBytes);

							while (numBytes > 0)
								{
								fileStream.Write(bytes, 0, numBytes);
								numBytes = manifestResourceStream.Read(bytes, 0, maxBytes);
								}
							}

					Add(citationStylePath);
					}
				catch (Exception ex)
					{
					Telemetry.TrackException(ex, SeverityLevel.Warning, ("Description", "Ignored exception in ValidateDefaultCitationStyles, Error testing assembly resource"), ("citationStyleResource", manifestResourceName));
					}
				}
			}

		private async Task UpdateAllAsync(CancellationToken cancellationToken)
			{
			try
				{
				if (Engine.DesktopEngineConfiguration.EngineType != CitaviEngineType.Desktop)
					return;

				// Build distinct list of existing citation styles to send to the repository
				List<CitationStyleInfo> localCitationStyleInfos =
					KnownCitationStyles.Where(
						knownCitationStyle =>
							!string.IsNullOrEmpty(knownCitationStyle.FileName) && knownCitationStyle.BuiltIn)
										.Select(knownCitationStyle => new CitationStyleInfo()
											{
											Id = knownCitationStyle.Id.ToString(),
											Name = knownCitationStyle.Name,
											FileName = knownCitationStyle.FileName,
											Version = knownCitationStyle.Version
											}).ToList();


				// Run the query and retrieve meta data where each CitationStyleInfo represents meta data of a local citation style whose 
				// CitationStyleInfo.Id meets a remote citation style having the same CitationStyleInfo.Id as well a higher CitationStyleInfo.Version
				IEnumerable<CitationStyleInfo> updateTasks = await _serviceManager.GetUpdatesAsync<CitationStyleInfo>(localCitationStyleInfos, cancellationToken);

				// Check if there is any meta data
				if (updateTasks == null)
					return;

				// All updates run concurrently. One failure faults WhenAll, and that failure is
				// only logged.
				await Task.WhenAll(updateTasks.Select(update => UpdateAsync(update, localCitationStyleInfos, cancellationToken)));

				}
			catch (Exception ex)
				{
				Telemetry.TrackException(ex);
				}
			}

		private async Task UpdateAsync(CitationStyleInfo citationStyleInfo, IEnumerable<CitationStyleInfo> localCitationStyleInfos, CancellationToken cancellationToken)
			{
			// Get the citation style compiled as http response
			HttpResponseMessage response = await _serviceManager.GetResponseByIdAsync(citationStyleInfo.Id, cancellationToken, "&isFileUpdate=true");
			if (response == null)
				return;

			// Extract the file name from the response header
			string fileName = HttpHelper.GetFileNameHeaderValue(response);
			if (string.IsNullOrEmpty(fileName))
				throw new Exception("FileName is missing in HttpResponseMessage. CitationStyle ID: " + citationStyleInfo.Id + ", Name: " + citationStyleInfo.Name);

			// Get the content of the response as stream
			using (Stream sourceStream = await response.Content.ReadAsStreamAsync())
				{
				// Load the CitationStyle from the stream and save it to disk
				// NOTE: Updates always use an existing CitationStyle ID
				var updatedCitationStyle = CitationStyle.Load(sourceStream);
				updatedCitationStyle.Save(CombineWithinFolder(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles), fileName));

				// deactivate old CS
				foreach (var style in localCitationStyleInfos.Where(style => (style.Id == updatedCitationStyle.Id.ToString()) && (style.FileName != updatedCitationStyle.FileName)))
					Deactivate(style);

				Add(updatedCitationStyle);

				Telemetry.TrackTrace("Update citationStyle", SeverityLevel.Verbose, ("Name", updatedCitationStyle.Name), ("ContentVersion", updatedCitationStyle.ContentVersion));
				}
			}

		public async Task UpdateAsync(CitationStyle citationStyle, CancellationToken cancellationToken)
			{
			try
				{
				CitationStyleInfo citationStyleInfo = new CitationStyleInfo() { Id = citationStyle.Id.ToString(), Name = citationStyle.Name, FileName = citationStyle.FileName, Version = citationStyle.ContentVersion };
				CitationStyleInfo updateTask = (await _serviceManager.GetUpdatesAsync<CitationStyleInfo>(new CitationStyleInfo[] { citationStyleInfo }, cancellationToken))?.FirstOrDefault();
				if (updateTask == null)
					return;

				// Get the citation style compiled as http response
				HttpResponseMessage response = await _serviceManager.GetResponseByIdAsync(updateTask.Id, cancellationToken, "&isFileUpdate=true");
				if (response == null)
					return;

				// Extract the file name from the response header
				string fileName = HttpHelper.GetFileNameHeaderValue(response);
				if (string.IsNullOrEmpty(fileName))
					throw new Exception("FileName is missing in HttpResponseMessage. CitationStyle ID: " + citationStyleInfo.Id + ", Name: " + citationStyleInfo.Name);

				// Get the content of the response as stream
				using (Stream sourceStream = await response.Content.ReadAsStreamAsync())
					{
					// Load the CitationStyle from the stream and save it to disk
					// NOTE: Updates always use an existing CitationStyle ID
					CitationStyle updatedCitationStyle = CitationStyle.Load(sourceStream);
					updatedCitationStyle.Save(CombineWithinFolder(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitationStyles), fileName));

					// The old file is deactivated only when the saved file name differs. Otherwise
					// Save has already replaced it.
					if (citationStyleInfo.FileName != updatedCitationStyle.FileName)
						Deactivate(citationStyleInfo);

					Add(updatedCitationStyle);

					Telemetry.TrackTrace("Update citationStyle", SeverityLevel.Verbose, ("Name", updatedCitationStyle.Name), ("ContentVersion", updatedCitationStyle.ContentVersion));
					}
				}
			catch (Exception ex)
				{
				Telemetry.TrackException(ex, SeverityLevel.Error);
				}
			}

		/// <summary>
		/// Builds a path for a file name taken from a server response header and throws unless the
		/// full path stays inside the folder. A name such as "..\x.ccs" resolves outside the folder
		/// and is refused, so a response can never write beyond the style folder.
		/// </summary>
		private static string CombineWithinFolder(string folderPath, string fileName)
			{
			string filePath = Path.Combine(folderPath, fileName);
			// The trailing separator is appended so that a sibling folder sharing the prefix, such
			// as "Styles2" next to "Styles", does not pass the StartsWith test. An empty folder
			// path is taken as the current directory.
			string baseFullPath = Path.GetFullPath(string.IsNullOrEmpty(folderPath) ? "." : folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			if (!Path.GetFullPath(filePath).StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
				throw new InvalidOperationException("FileName in HttpResponseMessage is not a valid file name: " + fileName);

			return filePath;
			}

		private void CitationStyle_Change(object sender, EventArgs e)
			{
			this.OnCitationStyleChanged(sender as CitationStyle);
			}
		private void CitationStyles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
			{
			switch (e.Action)
				{
				case NotifyCollectionChangedAction.Add:
					// Subscriptions follow the collection, so every loaded style raises
					// CitationStyleChanged when its change completes. Items that are not
					// CitationStyle objects become null and are ignored.
					foreach (object newItem in e.NewItems)
						this.Observe(newItem as CitationStyle, start: true);
					break;

				case NotifyCollectionChangedAction.Remove:
					foreach (object oldItem in e.OldItems)
						this.Observe(oldItem as CitationStyle, start: false);
					break;

				case NotifyCollectionChangedAction.Reset:
					// A Reset from Clear usually carries no OldItems, so the styles cleared that
					// way keep their subscriptions.
					if (e.OldItems != null)
						foreach (object oldItem in e.OldItems)
							this.Observe(oldItem as CitationStyle, start: false);

					if (e.NewItems != null)
						foreach (object newItem in e.NewItems)
							this.Observe(newItem as CitationStyle, start: true);
					break;
				}
			}

		#endregion // Event Handlers

		#region IDisposable Implementation

		/// <summary>
		/// Release all allocated resources.
		/// </summary>
		public void Dispose()
			{
			Dispose(true);
			}

		#endregion // IDisposable Implementation
		}
}
