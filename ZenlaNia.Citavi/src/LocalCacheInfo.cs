/*
 * Keeps a per-user list of cached project records in a JSON file named cache.info inside the
 * project cache folder, loading it lazily on first access and rewriting it on every save. A single
 * shared LocalCacheInfo is handed out through Instance and replaced by a fresh one after a save or
 * a cache wipe marks it dirty, so the next caller rereads the file. Records are value structs
 * identified by a project's Key for DesktopCloud projects and by its connection identifier
 * otherwise, and equality compares only that identifier. The file also defines the cloud project
 * entry and a role record whose private data-contract members forward into that entry.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	public class LocalCacheInfo
	{
		/// <summary>
		/// A new instance is built when none exists or the current one is dirty; it has no list
		/// loaded yet, so its first access to LocalProjectCacheInfos reads the file again. Callers
		/// still holding an old instance keep working on its in-memory list.
		/// </summary>
		public static LocalCacheInfo Instance
		{
			get
			{
				lock (lockObj)
				{
					if (_instance is null || _instance._isDirty)
						_instance = new LocalCacheInfo();
					return _instance;
				}
			}
		}

		/// <summary>
		/// With no match, SingleOrDefault yields the default struct, which equals Empty because
		/// both have a null Key. A second entry with the same key makes SingleOrDefault throw. The
		/// setter removes any entry with the key, then appends the value.
		/// </summary>
		public LocalProjectCacheInfo this[string key]
		{
			get => LocalProjectCacheInfos.SingleOrDefault(i => i.Key == key);
			internal set
			{
				lock (_cacheLock)
				{
					// Only a found entry with a non-null Key differs from Empty, so a lookup for
					// an absent key removes nothing and the value is simply added.
					var name = this[key];
					if (name != LocalProjectCacheInfo.Empty)
						LocalProjectCacheInfos.Remove(name);
					LocalProjectCacheInfos.Add(value);
				}
			}
		}
		public LocalProjectCacheInfo this[Project project]
		{
			// Same key choice as the implicit conversion from Project, so a project finds the
			// record created from it.
			get => this[project.ProjectType is ProjectType.DesktopCloud ? project.Key : project.DesktopProjectConfiguration.ConnectionIdentifier];
			internal set
			{
				lock (_cacheLock)
				{
					var name = this[project.ProjectType is ProjectType.DesktopCloud ? project.Key : project.DesktopProjectConfiguration.ConnectionIdentifier];
					if (name != LocalProjectCacheInfo.Empty)
						LocalProjectCacheInfos.Remove(name);
					LocalProjectCacheInfos.Add(value);
				}
			}
		}
		public List<LocalProjectCacheInfo> LocalProjectCacheInfos
		{
			// Runs once per instance. A missing file, empty text, a null deserialization result or
			// any exception all give an empty list, so an unreadable file behaves like no cache.
			get => LazyInitializer.EnsureInitialized(ref _localProjectCacheInfos, () =>
			{
				try
				{

					if (!File.Exists(_fileName))
						return new List<LocalProjectCacheInfo>();
					var jsonString = File.ReadAllText(_fileName);
					if (string.IsNullOrEmpty(jsonString))
						return new List<LocalProjectCacheInfo>();

					return JsonConvert.DeserializeObject<List<LocalProjectCacheInfo>>(jsonString) ?? new List<LocalProjectCacheInfo>();
				}
				catch (Exception)
				{
					return new List<LocalProjectCacheInfo>();
				}
			});
		}

		/// <summary>
		/// The path is fixed from ProjectCacheFolder at construction; RemoveUserCache recomputes
		/// it.
		/// </summary>
		public LocalCacheInfo() =>
			_fileName = Path.Combine(CitaviDesktopEngineConfiguration.ProjectCacheFolder, CloudCacheInfoFileName);



		internal void Remove(Project project)
		{
			// The project converts implicitly to a cache record, and List.Remove matches through
			// Equals, which compares only Key. The stored entry is removed even though fields such
			// as CacheTime differ.
			LocalProjectCacheInfos.Remove(project);
		}
		internal void Remove(string key)
		{
			var info = this[key];
			if (info == LocalProjectCacheInfo.Empty)
				return;

			LocalProjectCacheInfos.Remove(info);
		}
		/// <summary>
		/// Deletes the cache file and then the whole cache folder recursively. Failures are
		/// tracked, not thrown. The finally block marks the instance dirty, so the next Instance
		/// call starts fresh even after a failure.
		/// </summary>
		public void RemoveUserCache()
		{
			try
			{
				_fileName = Path.Combine(CitaviDesktopEngineConfiguration.ProjectCacheFolder, CloudCacheInfoFileName);
				if (File.Exists(_fileName))
					File.Delete(_fileName);
				if (Directory.Exists(CitaviDesktopEngineConfiguration.ProjectCacheFolder))
					Directory.Delete(CitaviDesktopEngineConfiguration.ProjectCacheFolder, true);
			}
			catch (Exception ex)
			{
				ex.Track();
			}
			finally
			{
				_isDirty = true;
			}
		}
		/// <summary>
		/// Copies the list under the lock and writes outside it. FileMode.Create truncates an
		/// existing file. Marking dirty afterwards makes the next Instance call reload from disk.
		/// </summary>
		internal void SaveAsJson()
		{
			List<LocalProjectCacheInfo> list;
			lock (_cacheLock)
			{
				// An empty list deletes the file instead of writing an empty JSON array.
				if (LocalProjectCacheInfos.Any() is false)
				{
					if (File.Exists(_fileName))
						File.Delete(_fileName);
					_isDirty = true;
					return;
				}
				// The copy stops indexer setters from changing the list while it is being
				// serialized.
				list = LocalProjectCacheInfos.ToList();
			}
			var path = Path.GetDirectoryName(_fileName);
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);

			using (var stream = new FileStream(_fileName, FileMode.Create))
			{
				var b = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(list));
				stream.Write(b, 0, b.Length);
			}
			_isDirty = true;

		}
		/// <summary>
		/// Same steps as SaveAsJson, except that the bytes are written asynchronously.
		/// </summary>
		internal async Task SaveAsJsonAsync()
		{
			List<LocalProjectCacheInfo> list;
			lock (_cacheLock)
			{
				if (LocalProjectCacheInfos.Any() is false)
				{
					if (File.Exists(_fileName))
						File.Delete(_fileName);
					_isDirty = true;
					return;
				}
				list = LocalProjectCacheInfos.ToList();
			}
			var path = Path.GetDirectoryName(_fileName);
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);

			using (var stream = new FileStream(_fileName, FileMode.Create))
			{
				var b = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(list));
				await stream.WriteAsync(b, 0, b.Length);
			}
			_isDirty = true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateProjectName(string projectKey, string projectName)
		{
			// An unknown key does nothing; a known one keeps its current color scheme and only the
			// name changes.
			var projectCacheInfo = this[projectKey];
			if (projectCacheInfo == LocalProjectCacheInfo.Empty)
				return;

			UpdateProjectDetails(projectKey, projectName, projectCacheInfo.ColorSchemeIdentifier);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateProjectDetails(string projectKey, string projectName, ColorSchemeIdentifier colorSchemeIdentifier)
		{
			var cacheInfo = this[projectKey];

			if (cacheInfo == LocalProjectCacheInfo.Empty)
				return;

			cacheInfo.Name = projectName;
			cacheInfo.ColorSchemeIdentifier = colorSchemeIdentifier;

			// cacheInfo is a struct copy, so the edits above reach the list only through this
			// write-back, which replaces the entry with the same key.
			this[projectKey] = cacheInfo;

			SaveAsJson();
		}
		#region private
		private const string CloudCacheInfoFileName = "cache.info";
		private static object lockObj = new object();
		private string _fileName;
		private bool _isDirty;
		private static LocalCacheInfo _instance;
		private object _cacheLock = new object();
		private List<LocalProjectCacheInfo> _localProjectCacheInfos;

		#endregion
	}
	/// <summary>
	/// Empty is the default value, with every field null or zero. Equality and hashing look only at
	/// Key.
	/// </summary>
	public struct LocalProjectCacheInfo
	{
		private static readonly LocalProjectCacheInfo _emptyCacheInfo;
		public static LocalProjectCacheInfo Empty => _emptyCacheInfo;
		[JsonProperty]
		public string Name { get; internal set; }
		[JsonProperty]
		public string Key { get; internal set; }
		[JsonProperty]
		public long ChangesetNumber { get; internal set; }
		[JsonProperty]
		public DateTime CacheTime { get; internal set; }
		[JsonProperty]
		public ProjectDbPermission DbPermission { get; internal set; }
		[JsonProperty]
		public ProjectType ProjectType { get; internal set; }
		[JsonProperty]
		public Guid CacheKey { get; internal set; }
		[JsonProperty]
		public string CacheVersion { get; internal set; }
		[JsonProperty]
		public ColorSchemeIdentifier ColorSchemeIdentifier { get; internal set; }

		/// <summary>
		/// A null project gives Empty. CacheTime uses local time. CacheVersion is "3.0" when the
		/// project was UTC when loaded and "1.0" otherwise.
		/// </summary>
		public static implicit operator LocalProjectCacheInfo(Project project)
		{
			if (project is null)
				return Empty;

			var value = new LocalProjectCacheInfo()
			{
				Key = project.ProjectType is ProjectType.DesktopCloud ? project.Key : project.DesktopProjectConfiguration.ConnectionIdentifier,
				ChangesetNumber = project.PersistenceManager.Changeset,
				CacheTime = DateTime.Now,
				Name = project.Name,
				DbPermission = project.DesktopProjectConfiguration.Permissions.DbPermission,
				ProjectType = project.ProjectType,
				CacheVersion = project.DesktopProjectConfiguration.WasUtcWhenLoaded ? "3.0" : "1.0",
				ColorSchemeIdentifier = project.ProjectSettings.ColorScheme.Identifier
			};
			// Only non-cloud projects get a fresh CacheKey on each conversion; cloud projects
			// leave it at its default.
			if (project.ProjectType is not ProjectType.DesktopCloud)
				value.CacheKey = Guid.NewGuid();
			return value;
		}

		public static bool operator ==(LocalProjectCacheInfo x, LocalProjectCacheInfo y) => x.Key == y.Key;
		public static bool operator !=(LocalProjectCacheInfo x, LocalProjectCacheInfo y) => x.Key != y.Key;
		public override bool Equals(object obj) => ((LocalProjectCacheInfo)obj).Key == Key;
		public override int GetHashCode() => Key.GetHashCode();
	}
	public class CloudProjectEntry
	{
		public string Name;
		public string Key;
		public string Description;
		public bool IsOffline;
		public ColorSchemeIdentifier ColorSchemeIdentifier;
		public Azure.DataCenter? DataCenter;

		internal CloudProjectEntry() { }
		public CloudProjectEntry(string name, string key, string description, ColorSchemeIdentifier colorSchemeIdentifier = ColorSchemeIdentifier.Gray, bool isOffline = false, Azure.DataCenter? dataCenter = null)
		{
			Name = name;
			Key = key;
			Description = description;
			IsOffline = isOffline;
			ColorSchemeIdentifier = colorSchemeIdentifier;
			DataCenter = dataCenter;
		}
		/// <summary>
		/// An entry rebuilt from the cache is flagged offline, and its description holds the cache
		/// time as text.
		/// </summary>
		public static CloudProjectEntry FromCacheInfo(LocalProjectCacheInfo info) =>
			new CloudProjectEntry(info.Name, info.Key, info.CacheTime.ToString(), info.ColorSchemeIdentifier, true);
	}

	/// <summary>
	/// Serializers fill the private data members below, and each one writes through to ProjectEntry
	/// rather than to its own field.
	/// </summary>
	[System.Runtime.Serialization.DataContract]
	public class CloudProjectRole
	{
		#region Properties

		[System.Runtime.Serialization.DataMember]
		public bool Confirmed { get; set; }

		[System.Runtime.Serialization.DataMember]
		public string Key { get; private set; }

		[System.Runtime.Serialization.DataMember]
		public ZenlaNia.Azure.ProjectRoleType? ProjectRoleType { get; private set; }
		/// <summary>
		/// Not a data member itself; it is populated only through the private forwarding
		/// properties.
		/// </summary>
		public CloudProjectEntry ProjectEntry { get; private set; }
		#endregion

		/// <summary>
		/// Creates ProjectEntry before deserialization so that the forwarding setters have a
		/// target.
		/// </summary>
		[Newtonsoft.Json.JsonConstructor]
		private CloudProjectRole() =>
			ProjectEntry = new CloudProjectEntry();

		#region OData DataMembers
		[System.Runtime.Serialization.DataMember(Name = "ColorSchemeIdentifier")]
		private string DataContractProjectColorSchemeIdentifier
		{
			get => ProjectEntry.ColorSchemeIdentifier.ToString();
			set
			{
				// The match ignores case, so "purple" also becomes Brown. A null value or a name
				// that isn't a ColorSchemeIdentifier member fails TryParse and falls back to Gray.
				if (string.Equals(value, "Purple", StringComparison.OrdinalIgnoreCase))
					value = nameof(ColorSchemeIdentifier.Brown);

				ProjectEntry.ColorSchemeIdentifier = Enum.TryParse(value, true, out ColorSchemeIdentifier parsedValue) ? parsedValue : ColorSchemeIdentifier.Gray;
			}
		}

		[System.Runtime.Serialization.DataMember(Name = "ProjectDataCenter")]
		private ZenlaNia.Azure.DataCenter? DataContractProjectDataCenter
		{
			get => ProjectEntry.DataCenter;
			set => ProjectEntry.DataCenter = value;
		}

		[System.Runtime.Serialization.DataMember(Name = "ProjectKey")]
		private string DataContractProjectKey
		{
			get => ProjectEntry.Key;
			set => ProjectEntry.Key = value;
		}

		[System.Runtime.Serialization.DataMember(Name = "ProjectName")]
		private string DataContractProjectName
		{
			get => ProjectEntry.Name;
			set => ProjectEntry.Name = value;
		}
		#endregion
	}
}
