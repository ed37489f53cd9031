/*
 * Keeps an offline copy of a cloud project on disk as a zip that holds the project XML and, when
 * edits are pending, a JSON change map. SaveAsync first clears old files, then writes the change
 * map from a snapshot of the persistence manager's change map merged with its live map. It then
 * exports the XML, zips both files and deletes the loose copies. OpenAsync extracts the XML and
 * loads it into the project, and GetChangeMapJson reads the change map entry back. The To…Groups
 * extensions split that JSON's entities by state and type, and most read and remove paths report
 * failures to telemetry instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Breeze.ContextProvider;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;

namespace ZenlaNia.Citavi
{
  public static class LocalProjectCache
  {
    #region Fields

    /// <summary>
    /// Name of the XML entry in the cache zip, and of the temporary XML file written beside it in
    /// the project cache folder.
    /// </summary>
    private const string XmlFileName = "project.xml";
    /// <summary>
    /// Name of the zip archive kept in each project's cache folder.
    /// </summary>
    private const string CacheFileName = "project.cache";
    /// <summary>
    /// Name of the change map entry in the zip, and of the temporary JSON file used while writing
    /// and reading it.
    /// </summary>
    private const string OfflineChangeMapFileName = "changemap.json";

    #endregion

    #region Methods

    /// <summary>
    /// Takes a snapshot of pending changes and writes it out. The change map is cloned under
    /// ChangeMapSemaphore, and the live map is merged in under its own lock. The semaphore is
    /// released before any file work, so the clone, not the shared map, is what gets written; an
    /// empty result writes no file at all.
    /// </summary>
    public static async Task CreateChangemapFileAsync(Project project, string filename, bool includeAllLinkedResources = false)
    {
      await project.PersistenceManager.ChangeMapSemaphore.WaitAsync();
      Dictionary<object, EntityChange> changeMap;
      try
      {
        changeMap = ChangeMapUtility.Clone(project.PersistenceManager.ChangeMap);
        lock (project.PersistenceManager.LiveMapLockingObj)
        {
          ChangeMapUtility.MergeLiveMapToChangeMap(changeMap, project.PersistenceManager.LiveMap);
        }
      }
      finally
      {
        project.PersistenceManager.ChangeMapSemaphore.Release();
      }

      if (!changeMap.Any())
        return;

      await CreateChangemapFileAsync(changeMap, project, filename, includeAllLinkedResources);
    }

    /// <summary>
    /// Writes the keys of the given change map as JSON to a new file, using the cloud offline
    /// serializer settings bound to the project. An empty map returns before any file is created.
    /// </summary>
    public static async Task CreateChangemapFileAsync(IDictionary<object, EntityChange> changemap, Project project,
      string filename, bool includeAllLinkedResources = false)
    {
      if (!changemap.Any())
        return;

      var serializerSettings = new JsonSerializerSettings();
      CitaviJsonConfig.Configure(serializerSettings, CitaviSerializationContextType.CloudOffline,
        StreamingContextStates.All,
        CitaviEntityCloneOption.RetainOriginalId, project);

      await project.PersistenceManager.SaveMapExtractorSemaphore.WaitAsync();
      try
      {
        // Assigned only while SaveMapExtractorSemaphore is held, so concurrent writers cannot swap
        // each other's extractor during serialization.
        project.PersistenceManager.SaveMapExtractor = () => changemap;

        // FileMode.CreateNew throws if the file already exists, which is why SaveAsync deletes any
        // earlier change map before calling this.
        using (var offlineMapFileStream = new FileStream(filename, FileMode.CreateNew))
        using (var streamWriter = new StreamWriter(offlineMapFileStream))
        {
          var tempChangeMap = new Dictionary<object, EntityChange>();

          foreach (var pair in changemap)
          {
            if (pair.Key is IHasLinkedResource hasLinkedResource)
            {
              // Entities that carry a linked resource are kept only when all are requested, when
              // the entity is a Reference, or when its address is empty; for example, a
              // non-Reference entity with a set address is dropped unless
              // includeAllLinkedResources is true.
              if (includeAllLinkedResources || pair.Key is Reference || LinkedResource.IsNullOrEmpty(hasLinkedResource.Address))
              {
                tempChangeMap.Add(pair.Key, pair.Value);
              }
            }
            else
            {
              tempChangeMap.Add(pair.Key, pair.Value);
            }
          }

          // Only the entity keys are serialized, under a "changes" property; the EntityChange
          // values are not written.
          var serializableChangeMap = new {changes = tempChangeMap.Select(pair => pair.Key)};
          await streamWriter.WriteAsync(JsonConvert.SerializeObject(serializableChangeMap, serializerSettings));
          streamWriter.Flush();
        }
      }
      finally
      {
        project.PersistenceManager.SaveMapExtractorSemaphore.Release();
      }
    }

    /// <summary>
    /// Zips the XML file, plus the change map file when it exists, into a new archive, then deletes
    /// both loose files. The XML entry is required, because CreateEntryFromFile throws for a
    /// missing file, while a missing change map just leaves that entry out.
    /// </summary>
    private static void CreateZip(string cacheFileName, string xmlFile, string changeMapFile)
    {
      using (var zipToOpen = new FileStream(cacheFileName, FileMode.CreateNew))
      using (var archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
      {
        archive.CreateEntryFromFile(xmlFile, XmlFileName);

        if (!string.IsNullOrEmpty(changeMapFile) && File.Exists(changeMapFile))
        {
          archive.CreateEntryFromFile(changeMapFile, OfflineChangeMapFileName);
        }
      }

      if (File.Exists(xmlFile))
        File.Delete(xmlFile);

      if (File.Exists(changeMapFile))
        File.Delete(changeMapFile);
    }

    /// <summary>
    ///   Returns an Dictionary with information about users changed entities for display when the project was saved offline
    ///   (See also: <seealso cref="System.Collections.Generic.Dictionary" />)
    /// </summary>
    public static Dictionary<object, EntityChange> GetChangeMap(Project project)
    {
      // Starts empty, so a missing cache, a missing entry or any parse failure all return an empty
      // dictionary.
      var changeMap = new Dictionary<object, EntityChange>();
      try
      {
        var jObject = GetChangeMapJson(project);
        if (jObject is not null)
        {
          changeMap = jObject.ParseChangeMap(project);
        }
      }
      catch (Exception exception)
      {
        Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.Suppressed);
      }

      return changeMap;
    }

    /// <summary>
    ///   Returns an JObject with information about users changed entities for display when the project was saved offline
    ///   (See also: <seealso cref="Newtonsoft.Json.Linq.JObject" />)
    /// </summary>
    public static JObject GetChangeMapJson(Project project)
    {
      JObject jObject = null;
      // Path.Combine with a single argument returns it unchanged.
      var projectCacheFolder = Path.Combine(project.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.ProjectCache, project));
      var offlineChangeMapFile = Path.Combine(projectCacheFolder, OfflineChangeMapFileName);
      var cacheFile = Path.Combine(projectCacheFolder, CacheFileName);

      if (!File.Exists(cacheFile))
      {
        return jObject;
      }

      try
      {
        using (var zipToOpen = new FileStream(cacheFile, FileMode.Open))
        using (var archive = new ZipArchive(zipToOpen, ZipArchiveMode.Read))
        {
          // A cache zip written when there were no changes has no change map entry, and null is
          // returned.
          var entry = archive.GetEntry(OfflineChangeMapFileName);
          if (entry is null)
          {
            return jObject;
          }
          // ExtractToFile without overwrite throws if the file already exists; the finally block
          // removes the extracted copy so a later call can extract it again.
          entry.ExtractToFile(offlineChangeMapFile);
        }

        var serializerSettings = new JsonSerializerSettings();
        CitaviJsonConfig.Configure(serializerSettings, CitaviSerializationContextType.CloudOffline,
          StreamingContextStates.All,
          CitaviEntityCloneOption.RetainOriginalId, project);
        jObject = JObject.Parse(File.ReadAllText(offlineChangeMapFile));
      }
      catch (Exception exception)
      {
        Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.Suppressed);
      }
      finally
      {
        if (File.Exists(offlineChangeMapFile))
        {
          File.Delete(offlineChangeMapFile);
        }
      }

      return jObject;
    }

    /// <summary>
    /// Selects the entities marked Added, keeps only the first token for each Id, groups them by
    /// the CLR type resolved from entityTypeName, and orders the groups by the CitaviEntityId value
    /// parsed from each type name.
    /// </summary>
    public static IOrderedEnumerable<IGrouping<Type, JToken>> ToMultiUserChangesInsertGroups(
      this JObject jObject, Project project, bool removeModifiedIfNotFoundInProject = true)
    {
      var entities = jObject["entities"];

      var resultTokens = new List<JToken>();
      var alreadyServedIds = new HashSet<Guid>();
      foreach (var entityToken in entities.Select(entityToken => new
        {
          entityToken,
          entityState =
            entityToken["entityAspect"]["entityState"].Value<string>().ParseEnum<EntityState>()
        })
        .Where(a => a.entityState == EntityState.Added).Select(a => a.entityToken))
      {
        var id = Guid.Parse(entityToken["Id"].ToString());
        if (!alreadyServedIds.Contains(id))
        {
          alreadyServedIds.Add(id);
          resultTokens.Add(entityToken);
        }
      }

      return resultTokens.GroupBy(i =>
          CitaviPropertyDescriptor.GetTypeFromJsonEntityTypeName(i["entityAspect"]["entityTypeName"]
            .Value<string>()))
        .OrderBy(i => i.Key.Name.ParseEnum<CitaviEntityId>());
    }

    /// <summary>
    /// Selects Modified entities and groups them by type. Types whose name parses as a
    /// CitaviEntityId are ordered by that value, and any other type gets 1000, so it sorts after
    /// them.
    /// </summary>
    public static IOrderedEnumerable<IGrouping<Type, JToken>> ToMultiUserChangesUpdateGroups(this JObject jObject,
      Project project)
    {
      var entities = jObject["entities"];

      var resultTokens = new List<JToken>();
      foreach (var entityToken in entities.Select(entityToken => new
        {
          entityToken,
          entityState =
            entityToken["entityAspect"]["entityState"].Value<string>().ParseEnum<EntityState>()
        })
        .Where(a => a.entityState == EntityState.Modified).Select(a => a.entityToken))
      {
        resultTokens.Add(entityToken);
      }

      // Shared by the lambdas below: each TryParseEnum overwrites it, and the next Select reads it
      // right away. This works only because the Select stages stream one group at a time. The
      // final OrderBy with a constant key is a stable sort, so it keeps that order and only yields
      // the IOrderedEnumerable type.
      var normalOrder = CitaviEntityId.Category;
      return resultTokens
        .GroupBy(i =>
          CitaviPropertyDescriptor.GetTypeFromJsonEntityTypeName(i["entityAspect"]["entityTypeName"]
            .Value<string>()))
        .Select(group => new {group, isGarvetroEntity = group.Key.Name.TryParseEnum(out normalOrder)})
        .Select(a => new {a, orderValue = a.isGarvetroEntity ? (int) normalOrder : 1000})
        .OrderBy(a => a.orderValue)
        .Select(a => a.a.group)
        .OrderBy(_ => 1);
    }

    /// <summary>
    /// Selects Deleted entities and groups their Ids, parsed from the "Id" token, by the resolved
    /// type's short name; the trailing Select is an identity projection.
    /// </summary>
    public static IEnumerable<IGrouping<string, Guid>> ToMultiUserChangesDeletionGroups(this JObject jObject,
      Project project)
    {
      var entities = jObject["entities"];

      var resultTokens = new List<JToken>();
      foreach (var entityToken in entities.Select(entityToken => new
        {
          entityToken,
          entityState =
            entityToken["entityAspect"]["entityState"].Value<string>().ParseEnum<EntityState>()
        })
        .Where(a => a.entityState == EntityState.Deleted).Select(a => a.entityToken))
      {
        resultTokens.Add(entityToken);
      }

      return resultTokens.GroupBy(
          token =>
            CitaviPropertyDescriptor.GetTypeFromJsonEntityTypeName(token["entityAspect"]["entityTypeName"]
              .Value<string>())
              .Name,
          token => new Guid(token.SelectToken("Id").Value<string>()))
        .Select(g => g);
    }

    /// <summary>
    ///   Checks if the local cache files has offline changes.
    ///   (See also: <seealso cref="OfflineChangeMapFileName" />)
    /// </summary>
    public static bool HasOfflineChanges()
    {
      // Scans every *.cache file under the shared cache folder, across all projects, and returns
      // true at the first zip with a change map entry. A file that cannot be opened as a zip is
      // skipped, and any other failure returns false after telemetry.
      try
      {
        if (Directory.Exists(CitaviDesktopEngineConfiguration.ProjectCacheFolder))
        {
          foreach (var file in Directory.GetFiles(CitaviDesktopEngineConfiguration.ProjectCacheFolder, "*.cache",
                     SearchOption.AllDirectories))
          {
            try
            {
              using (var zip = ZipFile.OpenRead(file))
              {
                if (zip.Entries.Any(
                      i => string.Equals(i.Name, OfflineChangeMapFileName)))
                  return true;
              }
            }
            catch
            {
            }
          }
        }
      }
      catch (Exception exception)
      {
        Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.Suppressed);
      }

      return false;
    }

    /// <summary>
    /// The guards run in order: a project marked DontCache does nothing, a missing cached token
    /// removes the whole user cache, and a non-cloud project only saves the metadata. Only cloud
    /// projects get a zip written.
    /// </summary>
    public static async Task SaveAsync(Project project)
    {
      var projectCacheFolder = Path.Combine(project.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.ProjectCache, project));

      if (project.DesktopProjectConfiguration?.CloudProjectInfo?.DontCache == true)
      {
        return;
      }

      if (!CitaviAccount.HasCachedToken())
      {
        LocalCacheInfo.Instance.RemoveUserCache();
        return;
      }

      if (project.ProjectType != ProjectType.DesktopCloud)
      {
        LocalCacheInfo.Instance.SaveAsJson();
        return;
      }

      if (!Directory.Exists(projectCacheFolder))
        Directory.CreateDirectory(projectCacheFolder);

      // Records or refreshes this project's metadata entry through the explicit conversion to
      // LocalProjectCacheInfo.
      LocalCacheInfo.Instance[project] = (LocalProjectCacheInfo)project;

      var xmlFile = Path.Combine(projectCacheFolder, XmlFileName);
      var cacheFile = Path.Combine(projectCacheFolder, CacheFileName);
      var changeMapFile = Path.Combine(projectCacheFolder, OfflineChangeMapFileName);

      // Old files are deleted first because the change map and zip are both created with
      // FileMode.CreateNew.
      if (File.Exists(xmlFile))
        File.Delete(xmlFile);

      if (File.Exists(cacheFile))
        File.Delete(cacheFile);

      if (File.Exists(changeMapFile))
        File.Delete(changeMapFile);

      // Writes no file when there are no pending changes; CreateZip then leaves out the change map
      // entry.
      await CreateChangemapFileAsync(project, changeMapFile);

      project.SaveAsXml(xmlFile, ProjectXmlExportCompatibility.Citavi6);

      CreateZip(cacheFile, xmlFile, changeMapFile);

      LocalCacheInfo.Instance.SaveAsJson();
      // Runs only after the zip and metadata are saved, since no step above catches exceptions.
      project.PersistenceManager.RestoreManager.DeleteRestoreChangeMap();
    }

    /// <summary>
    /// Any failure, including a missing folder or zip (thrown as InvalidOperationException to reach
    /// the catch), is sent to telemetry. The project's metadata entry and cache folder are then
    /// removed, and the exception is not passed to the caller.
    /// </summary>
    public async static Task OpenAsync(Project project, CancellationToken cancellationToken)
    {
      var projectCacheFolder = project.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.ProjectCache, project);
      var xmlFile = Path.Combine(projectCacheFolder, XmlFileName);
      var cacheFile = Path.Combine(projectCacheFolder, CacheFileName);

      try
      {
        if (!Directory.Exists(projectCacheFolder))
          throw new InvalidOperationException();

        if (!File.Exists(cacheFile))
          throw new InvalidOperationException();

        if (File.Exists(xmlFile))
          File.Delete(xmlFile);

        using (var zipToOpen = new FileStream(cacheFile, FileMode.Open))
        using (var archive = new ZipArchive(zipToOpen, ZipArchiveMode.Read))
        {
          // GetEntry returns null when the XML entry is absent, and the call then throws into the
          // same catch path.
          archive.GetEntry(XmlFileName).ExtractToFile(xmlFile);
        }

        // The project name comes from the stored metadata, not from the XML.
        project.Name = LocalCacheInfo.Instance[project].Name;

        var garvetroBinConverter = new XmlToProject(project);
        // The XML load runs on a thread-pool thread.
        await Task.Run(() => { garvetroBinConverter.Load(xmlFile, null); });
      }
      catch (Exception exception)
      {
        Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.Suppressed);

        LocalCacheInfo.Instance.Remove(project.Key);
        await LocalCacheInfo.Instance.SaveAsJsonAsync();

        if (Directory.Exists(projectCacheFolder))
          Directory.Delete(projectCacheFolder, true);
      }
      finally
      {
        // The extracted XML is deleted whether the load succeeded or not.
        if (File.Exists(xmlFile))
          File.Delete(xmlFile);
      }
    }
    
    /// <summary>
    ///   Removes the cache files and the meta information for a specific project
    /// </summary>
    public static void Remove(Project project)
    {
      // The metadata entry is removed and saved before the folder is deleted, so a failed folder
      // deletion still leaves the metadata updated.
      try
      {
        LocalCacheInfo.Instance.Remove(project);
        LocalCacheInfo.Instance.SaveAsJson();
        
        var projectCacheFolder = project.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.ProjectCache, project);
        if (!Directory.Exists(projectCacheFolder))
          return;

        Directory.Delete(projectCacheFolder, true);
      }
      catch (Exception exception)
      {
        Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.Suppressed);
      }
    }

    public static void Remove(string cacheKey)
    {
      try
      {
        LocalCacheInfo.Instance.Remove(cacheKey);
        LocalCacheInfo.Instance.SaveAsJson();

        // The folder is found by joining the cache key to the shared cache folder, without needing
        // a Project instance.
        var projectCacheFolder = Path.Combine(CitaviDesktopEngineConfiguration.ProjectCacheFolder, cacheKey);
        if (!Directory.Exists(projectCacheFolder))
          return;

        Directory.Delete(projectCacheFolder, true);
      }
      catch (Exception exception)
      {
        Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.Suppressed);
      }
    }

    /// <summary>
    /// Deletes only the zip, leaving the metadata entry and the rest of the folder in place.
    /// </summary>
    public static void RemoveZip(Project project)
    {
      try
      {
        var cacheFile = Path.Combine(project.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.ProjectCache, project), CacheFileName);
        if (!File.Exists(cacheFile))
          return;

        File.Delete(cacheFile);
      }
      catch (Exception exception)
      {
        Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.Suppressed);
      }
    }

    public static async Task RemoveAsync(Project project)
    {
      try
      {
        LocalCacheInfo.Instance.Remove(project);

        var projectCacheFolder = Path.Combine(project.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.ProjectCache, project));
        if (!Directory.Exists(projectCacheFolder))
          return;
        
        // Saving runs only when the folder exists; if it is absent, the in-memory removal is not
        // saved here.
        await LocalCacheInfo.Instance.SaveAsJsonAsync();

        Directory.Delete(projectCacheFolder, true);
      }
      catch (Exception exception)
      {
        Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.Suppressed);
      }
    }
    #endregion
  }
}
