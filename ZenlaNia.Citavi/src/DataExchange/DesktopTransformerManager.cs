/*
 * Keeps an in-memory list of transformers read from the mappings folder plus a fixed set of
 * built-in ones, and answers lookups by id, downloading, saving and caching ids it does not yet
 * hold. Without a repository the constructor creates a service manager and calls Initialize, which
 * creates the list and starts an unawaited background task that loads every *.CitaviTX file,
 * appends the fixed transformers, and, when a network is available, fetches transformer updates
 * and the exchange settings. With a repository, GetById and GetByIdAsync forward to it instead.
 * Every read and write of the list takes _transformersLock because the background task adds
 * entries while callers read.
 */
using System;
using System.Net.Http;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZenlaNia.Citavi.BackOffice;
using System.Threading;
using ZenlaNia.Net;
using ZenlaNia.ApplicationInsights;
using System.Collections.ObjectModel;

namespace ZenlaNia.Citavi.DataExchange
{
  public partial class DesktopTransformerManager : ITransformerRepository
  {
    #region Fields
    private static Transformer _copyOrMoveToProjectTransformer;
    /// <summary>
    /// Static, so all instances share it; Initialize only fetches settings from the service while
    /// this is still null.
    /// </summary>
    private static DataExchangeSettingsInfo _settings;
    /// <summary>
    /// Static gate cleared by the first StartUpdateAsync, so the update check runs at most once per
    /// process, whatever the number of instances.
    /// </summary>
    private static bool _checkForUpdates = true;
    /// <summary>
    /// Null until Initialize runs; the members that read it test for null to trigger Initialize
    /// first.
    /// </summary>
    private List<Transformer> _transformers;
    private readonly object _transformersLock = new object();
    /// <summary>
    /// The background load; a later Initialize waits for it while it is still running.
    /// </summary>
    private Task _initalizeTask;
    private ITransformerRepository _repository;
    private ServiceManager _serviceManager;
    #endregion

    #region Properties
    public IEnumerable<Transformer> AllTransformers
    {
      get
      {
        // Right after the first Initialize the background load may still be running, so the list
        // can be incomplete here.
        if (_transformers == null)
          Initialize();
        // Returns a copy so callers can enumerate it while the background task keeps adding
        // entries.
        lock (_transformersLock)
          return _transformers.ToList().AsEnumerable();
      }
    }

    public ReadOnlyCollection<Transformer> CustomTabularTransformers
    {
      get
      {
        if (_transformers == null)
          Initialize();

        // FindAll builds a new list, so the read-only wrapper does not follow later additions;
        // null entries and entries without a layout are skipped.
        lock (_transformersLock)
          return _transformers.FindAll(delegate (Transformer transformer)
          {
            return transformer != null
            && transformer.RecordLayout != null
            && (transformer.RecordLayout.Format == ImportRecordFormat.TextTabular
            || transformer.RecordLayout.Format == ImportRecordFormat.Excel
            || transformer.RecordLayout.Format == ImportRecordFormat.SQLite);
          }).AsReadOnly();
      }
    }

    #region CopyOrMoveToProjectTransformer
    public static Transformer CopyOrMoveToProjectTransformer
    {
      get
      {
        // Built once with a fixed id and an Application-format layout; Initialize appends this
        // same instance and StartUpdateAsync excludes its id from the update query.
        if (_copyOrMoveToProjectTransformer == null)
        {
          _copyOrMoveToProjectTransformer = new Transformer();
          _copyOrMoveToProjectTransformer.Id = new Guid("EEEFD3A0-BE77-4683-8BC2-ED302660D75F");
          _copyOrMoveToProjectTransformer.FileExportSettings = new TransformerFileExportSettings();
          _copyOrMoveToProjectTransformer.FileExportSettings.HelpContext = new TransformerHelpContext();
          _copyOrMoveToProjectTransformer.FileExportSettings.HelpContext.HelpContextEx = HelpContext.ExportWizardCopyOrMoveToProject;
          _copyOrMoveToProjectTransformer.RecordLayout = new RecordLayout(_copyOrMoveToProjectTransformer);
          _copyOrMoveToProjectTransformer.RecordLayout.Format = ImportRecordFormat.Application;
        }
        return _copyOrMoveToProjectTransformer;
      }
    }
    #endregion

    private CitaviEngine Engine
    {
      get; set;
    }

    public DataExchangeSettingsInfo Settings
    {
      get
      {
        if (_settings == null)
        {
          _settings = new DataExchangeSettingsInfo
          {
            IsbnFallback = new Guid[1] { Transformer.WorldCatTransformerId }
          };
        }
        // Runs on every get, so an object from the setter or the service also gets the default
        // ISBN fallback when its list is null or empty.
        if (_settings.IsbnFallback == null || !_settings.IsbnFallback.Any())
        {
          _settings.IsbnFallback = new[] { Transformer.WorldCatTransformerId };
        }
        return _settings;
      }
      set => _settings = value;
    }
    #endregion

    #region Constructor
    internal DesktopTransformerManager(CitaviEngine engine, ITransformerRepository repository = null)
    {
      Engine = engine;
      _repository = repository;
      if (_repository == null)
      {
        _serviceManager = new ServiceManager(ControllerType.Transformer);
        // Only the repository-less path loads files, because GetById needs the service manager
        // only when it falls back to downloading.
        Initialize();
      }
    }
    #endregion

    public void Add(Transformer transformer)
    {
      lock (_transformersLock)
      {
        // Removing every entry with the same id first lets an updated transformer replace the old
        // one instead of sitting beside it; the list must already exist, since Add does not call
        // Initialize.
        if (_transformers.Any(item => item.Id == transformer.Id))
        {
          _transformers.RemoveAll(item => item.Id == transformer.Id);
        }

        _transformers.Add(transformer);
      }
    }

    public Transformer GetTransformer(Guid id) => GetById(id);

    /// <summary>
    /// The transformer a favourite names; null for no favourite or an unknown id.
    /// </summary>
    public Transformer GetTransformer(Settings.DataExchangeFavorite favorite) => favorite == null ? null : GetById(favorite.Id);

    /// <summary>
    /// Lookup order is repository, then the three fixed ids, then the list, then a download that is
    /// saved to the mappings folder and appended to the list.
    /// </summary>
    public Transformer GetById(Guid id)
    {
      if (_repository != null)
      {
        return _repository.GetById(id);
      }

      if (_transformers == null)
        Initialize();

      // These three ids are answered from their static instances before the list is searched.
      if (id == Transformer.CrossRefTransformerId)
      {
        return CrossRefFetcher.CrossRefTransformer;
      }
      if (id == Transformer.ZoteroApiTransformerId)
      {
        return ZoteroImport.Transformer;
      }
      if (id == Transformer.MendeleyApiTransformerId)
      {
        return MendeleyImport.Transformer;
      }

      Transformer transformer;
      lock (_transformersLock)
        transformer = _transformers.Find(item => item.Id == id);

      if (transformer != null)
        return transformer;

      // A null response means the service gave nothing for this id, so the lookup ends with null
      // and nothing is written.
      var response = _serviceManager.GetResponseById(id.ToString(), "");
      if (response == null)
      {
        return null;
      }

      // Blocks the calling thread until the body stream is available.
      var inputStream = AsyncHelper.RunSync(() => response.Content.ReadAsStreamAsync());
      var fileName = response.Content.Headers.ContentDisposition.FileName;
      fileName = fileName.Trim('"');
      // Null means the file name would resolve outside the mappings folder, so nothing is saved.
      var filePath = GetMappingsFilePath(fileName);
      if (filePath == null)
      {
        return null;
      }

      transformer = Save(inputStream, filePath);
      if (transformer == null)
      {
        return null;
      }

      // Appended without the id check Add does; the list search above already found no entry with
      // this id.
      lock (_transformersLock)
        _transformers.Add(transformer);

      return transformer;
    }

    public Task<Transformer> GetByIdAsync(string id, CancellationToken cancellationToken)
    {
      // new Guid throws for a malformed string before any lookup happens.
      return GetByIdAsync(new Guid(id), cancellationToken);
    }

    public async Task<Transformer> GetByIdAsync(Guid id)
    {
      return await GetByIdAsync(id, CancellationToken.None);
    }

    /// <summary>
    /// Same order as GetById, but SaveAsync checks the file name before reading the body stream.
    /// </summary>
    public async Task<Transformer> GetByIdAsync(Guid id, CancellationToken cancellationToken)
    {
      if (_repository != null)
      {
        return await _repository.GetByIdAsync(id, cancellationToken);
      }

      if (_transformers == null)
        Initialize();
      
      if (id == Transformer.CrossRefTransformerId)
      {
        return CrossRefFetcher.CrossRefTransformer;
      }
      if (id == Transformer.ZoteroApiTransformerId)
      {
        return ZoteroImport.Transformer;
      }
      // Both overloads check MendeleyApiTransformerId here; keep both in mind when changing
      // either lookup.
      if (id == Transformer.MendeleyApiTransformerId)
      {
        return MendeleyImport.Transformer;
      }

      Transformer transformer;
      lock (_transformersLock)
        transformer = _transformers.Find(item => item.Id == id);
      if (transformer != null)
        return transformer;
      
      var webResponse = await _serviceManager.GetResponseByIdAsync(id.ToString(), cancellationToken, "");
      if (webResponse == null)
      {
        return null;
      }

      transformer = await SaveAsync(webResponse, cancellationToken);
      if (transformer == null)
      {
        return null;
      }

      lock (_transformersLock)
        _transformers.Add(transformer);

      return transformer;
    }

    /// <summary>
    /// Waits for any load still running, returns if the list already exists, otherwise creates an
    /// empty list and the mappings folder and starts the load without awaiting it; exceptions here,
    /// including a faulted wait, are logged and swallowed.
    /// </summary>
    private void Initialize()
    {
      try
      {
        if (_initalizeTask != null && !_initalizeTask.IsCompleted)
        {
          _initalizeTask.Wait();
        }

        if (_transformers != null)
          return;

        _transformers = new List<Transformer>();

        if (!Directory.Exists(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Mappings)))
        {
          Directory.CreateDirectory(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Mappings));
        }

        // Not awaited, so the constructor returns while files are still being loaded into the
        // list.
        _initalizeTask = Task.Run(async () =>
        {
          foreach (var filePath in Directory.GetFiles(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Mappings), "*.CitaviTX"))
          {
            var transformer = new Transformer();
            try
            {
              using (var stream = File.OpenRead(filePath))
              {
                transformer.Load(stream, Path.GetFileName(filePath));
              }
              // Invalid transformers are dropped; a failure on one file is logged and the loop
              // goes on with the next.
              if (transformer.IsValid)
              {
                lock (_transformersLock)
                  _transformers.Add(transformer);
              }
            }
            catch (Exception ex)
            {
              Telemetry.TrackException(ex);
            }
          }

          // Added after the file-based ones, so List.Find returns a file copy first when a file
          // carries the same id.
          lock (_transformersLock)
          {
            _transformers.Add(EndNoteImport.Transformer);
            _transformers.Add(EndNoteExport.Transformer);
            _transformers.Add(ZoteroImport.Transformer);
            _transformers.Add(MendeleyImport.Transformer);
            _transformers.Add(CopyOrMoveToProjectTransformer);
          }

          if (NetworkInformation.IsNetworkAvailable)
          {
            // Runs after the list is filled, so the update query sees the versions just loaded.
            await StartUpdateAsync(CancellationToken.None);
            try
            {
              if (_settings == null)
              {
                var serviceManager = new ServiceManager(ControllerType.DataExchange);
                _settings = await serviceManager.GetAsync<DataExchangeSettingsInfo>("GetDataExchangeSettings", CancellationToken.None);
              }
            }
            catch (Exception ex)
            {
              // On failure _settings stays null and the Settings getter later builds the default
              // object.
              Telemetry.TrackException(ex);
            }
          }
        });
      }
      catch (Exception ex)
      {
        Telemetry.TrackException(ex);
      }
    }

    public void Remove(Transformer transformer)
    {
      lock (_transformersLock)
        _transformers.Remove(transformer);
    }

    #region Private Members
    private async Task<Transformer> SaveAsync(HttpResponseMessage response, CancellationToken cancellationToken)
    {
      var fileName = response.Content.Headers.ContentDisposition.FileName;
      fileName = fileName.Trim('"');
      // Checked before the body is read, so a rejected name costs no download of the content.
      var filePath = GetMappingsFilePath(fileName);
      if (filePath == null)
      {
        return null;
      }

      var inputStream = await response.Content.ReadAsStreamAsync();
      return Save(inputStream, filePath);
    }

    private string GetMappingsFilePath(string fileName)
    {
      var folder = Path.GetFullPath(Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Mappings));
      // The trailing separator keeps a sibling folder sharing the prefix from matching; with
      // folder C:\Data\Mappings, "..\MappingsOld\x.CitaviTX" gives C:\Data\MappingsOld\x.CitaviTX,
      // which fails against C:\Data\Mappings\.
      var baseDir = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) || folder.EndsWith(Path.AltDirectorySeparatorChar.ToString())
        ? folder
        : folder + Path.DirectorySeparatorChar;
      var filePath = Path.GetFullPath(Path.Combine(folder, fileName));
      // Also rejects a rooted name elsewhere, since Path.Combine then returns that name unchanged,
      // and a name that resolves to the folder itself, whose length does not exceed baseDir.
      if (!filePath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || filePath.Length <= baseDir.Length)
      {
        return null;
      }
      return filePath;
    }

    private Transformer Save(Stream inputStream, string filePath)
    {
      try
      {
        // The transformer is parsed from the downloaded stream and written back through its own
        // Save, so the file holds the serialized transformer rather than the raw response bytes;
        // any exception is logged and yields null.
        using (var stream = File.Create(filePath))
        {
          var transformer = new Transformer();
          transformer.Load(inputStream, Path.GetFileName(filePath));
          transformer.Save(stream);
          return transformer;
        }
      }
      catch (Exception ex)
      {
        Telemetry.TrackException(ex, SeverityLevel.Error);
 
        return null;
      }
    }

    private async Task StartUpdateAsync(CancellationToken cancellationToken)
    {
      try
      {
        if (!_checkForUpdates) return;
        // Cleared before any work, so a failed or partial check is not retried later in the
        // process.
        _checkForUpdates = false;

        var hardcodedTransformers = new List<Guid>
        {
          EndNoteImport.Transformer.Id,
          EndNoteExport.Transformer.Id,
          ZoteroImport.Transformer.Id,
          MendeleyImport.Transformer.Id,
          CopyOrMoveToProjectTransformer.Id,
        };

        // Only built-in transformers outside the fixed set are reported with id, version and
        // status; the query is lazy and is enumerated by GetUpdatesAsync.
        var transformers = AllTransformers.Where(transformer => !hardcodedTransformers.Contains(transformer.Id) && transformer.BuiltIn).Select(transformer => new TransformerInfo
        {
          Id = transformer.Id.ToString(),
          Version = transformer.Version,
          Status = transformer.Status
        });

        var transformerInfos = await _serviceManager.GetUpdatesAsync<TransformerInfo>(transformers, cancellationToken);
        if (transformerInfos == null)
        {
          return;
        }
                
        foreach (var transformerInfo in transformerInfos)
        {
          var response = await _serviceManager.GetResponseByIdAsync(transformerInfo.Id, cancellationToken, "&isFileUpdate=true");
          if (response == null)
          {
            // A missing response stops all remaining updates, not just this one.
            return;
          }

          var transformer = await SaveAsync(response, cancellationToken);
          if (transformer != null)
          {
            Telemetry.TrackTrace("Update transformer", SeverityLevel.Information, new("Name", transformer.Name), new("Version", transformer.Version));

            // A deleted transformer is still written to disk by SaveAsync but is not added to the
            // list; its favourite is removed instead.
            if (transformer.Status != BackOfficeEntityStatus.Deleted)
            {
              Add(transformer);
            }
            else
            {
              Engine.Settings.DataExchange.RemoveTransformerFavorite(transformer.Id);
            }
          }
        }
      }
      catch (Exception ex)
      {
        Telemetry.TrackException(ex, SeverityLevel.Error);
      }
    } 
    #endregion
  }
}
