/*
 * Rebuilds a project's pending changes from a restore change-map JSON file and records each
 * inserted, modified or deleted entity id in RestoreMap. SyncRestoreChangeMapAsync parses the
 * file, fills the map, passes the same insert, update and deletion groups to
 * DesktopCloudMultiUserManager, and then replays knowledge-item ordering in categories and
 * keywords. On failure it zips the file into the restore backup folder and sets
 * RestoreMapSyncFailed. While that flag is set, DeleteRestoreChangeMap keeps the file on disk.
 */
using Breeze.ContextProvider;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Persistence;

internal class RestoreManager
{
  /// <summary>
  /// Keyed by entity id and null until a sync starts or after DeleteRestoreChangeMap. Entries are
  /// added with Add, so a repeated id in the file throws and sends the sync into its failure
  /// branch.
  /// </summary>
  private Dictionary<Guid, EntityChange> _restoreMap;

  public RestoreManager( PersistenceManager persistenceManager ) => this.PersistenceManager = persistenceManager;

  /// <summary>
  /// Kept in CallContext2 under the property's own name. Setting false stores null, and the getter
  /// reads a missing value as false, so the two mean the same.
  /// </summary>
  internal bool IsRestoreChangeMapSync
  {
    get
    {
      object data = CallContext2.GetData( nameof (IsRestoreChangeMapSync) );
      return data != null && (bool) data;
    }
    set
    {
      if ( value )
        CallContext2.SetData( nameof (IsRestoreChangeMapSync), (object) value );
      else
        CallContext2.SetData( nameof (IsRestoreChangeMapSync), (object) null );
    }
  }

  internal DateTime? LastRestoreFileCreationTime { get; set; }

  /// <summary>
  /// Both paths use the file name from StoreLiveMapBackgroundTask.GetFileName; only the folder
  /// differs, Restore here and Restore_Old for the _Old variant.
  /// </summary>
  public string RestoreChangeMapFullFileName => Path.Combine( this.PersistenceManager.Project.Addresses.GetFolderPath( CitaviFolder.Restore ), StoreLiveMapBackgroundTask.GetFileName( this.PersistenceManager.Project ) );

  public string RestoreChangeMapFullFileName_Old => Path.Combine( this.PersistenceManager.Project.Addresses.GetFolderPath( CitaviFolder.Restore_Old ), StoreLiveMapBackgroundTask.GetFileName( this.PersistenceManager.Project ) );

  public bool RestoreChangeMapExists => File.Exists( this.RestoreChangeMapFullFileName );

  public bool RestoreChangeMapExists_Old => File.Exists( this.RestoreChangeMapFullFileName_Old );

  public PersistenceManager PersistenceManager { get; }

  public Dictionary<Guid, EntityChange> RestoreMap => this._restoreMap;

  /// <summary>
  /// Set by the failure branch of SyncRestoreChangeMapAsync and not cleared in this class.
  /// </summary>
  internal bool RestoreMapSyncFailed { get; set; }

  /// <summary>
  /// True when the entities array holds at least one Category whose entityState parses as Added. A
  /// null or empty object gives false before entities is read.
  /// </summary>
  private static bool GetIsCategoryHierarchyDirtyInRestoreMap( JObject jobject, Project project )
  {
    if ( jobject == null || jobject.Count == 0 )
      return false;
    return jobject[ "entities" ]
      .Select( entityToken => new { token = entityToken, type = CitaviPropertyDescriptor.GetTypeFromJsonEntityTypeName( entityToken[ "entityAspect" ][ "entityTypeName" ].Value<string>() ) } )
      .Where( a => a.type == typeof( Category ) )
      .Select( a => new { a.token, a.type, entityState = System.StringUtility.ParseEnum<EntityState>( a.token[ "entityAspect" ][ "entityState" ].Value<string>() ) } )
      .Where( a => a.entityState == EntityState.Added )
      .Select( a => a.token )
      .FirstOrDefault() != null;
  }

  public void DeleteRestoreChangeMap()
  {
    // The in-memory map is dropped even when the file is kept.
    this._restoreMap = (Dictionary<Guid, EntityChange>) null;
    if ( !this.RestoreChangeMapExists || this.RestoreMapSyncFailed )
      return;
    // A failed delete is retried once after 500 ms; if the retry fails too, the exception is
    // reported as a warning and swallowed.
    try
    {
      File.Delete( this.RestoreChangeMapFullFileName );
    }
    catch
    {
      try
      {
        Thread.Sleep( 500 );
        File.Delete( this.RestoreChangeMapFullFileName );
      }
      catch ( Exception ex )
      {
        Telemetry.TrackException( ex, SeverityLevel.Warning, ExceptionFlow.Eat );
      }
    }
  }

  public async Task SyncRestoreChangeMapAsync( string restoreChangeMapFilename = null )
  {
    // With no file name given, a missing default file makes this a no-op, and RestoreMap keeps its
    // previous value. A given name is read even when the default file is absent.
    if ( string.IsNullOrEmpty( restoreChangeMapFilename ) && !this.RestoreChangeMapExists )
      return;
    // The map is replaced before reading, so after a failure RestoreMap is empty rather than
    // holding older entries.
    this._restoreMap = new Dictionary<Guid, EntityChange>();
    string fileName = restoreChangeMapFilename ?? this.RestoreChangeMapFullFileName;
    try
    {
      JObject jobject = JObject.Parse( File.ReadAllText( fileName ) );
      // Raised only once the JSON parses; the finally block lowers it on every exit.
      this.IsRestoreChangeMapSync = true;
      IOrderedEnumerable<IGrouping<Type, JToken>> source1 = LocalProjectCache.ToMultiUserChangesInsertGroups( jobject, this.PersistenceManager.Project, true );
      IOrderedEnumerable<IGrouping<Type, JToken>> source2 = LocalProjectCache.ToMultiUserChangesUpdateGroups( jobject, this.PersistenceManager.Project );
      IEnumerable<IGrouping<string, Guid>> source3 = LocalProjectCache.ToMultiUserChangesDeletionGroups( jobject, this.PersistenceManager.Project );
      // Inserts are recorded first, then updates, then deletions, each keyed by the token's Id.
      foreach ( IGrouping<Type, JToken> grouping in source1 )
      {
        foreach ( JToken token in grouping )
        {
          Guid key = new Guid( token.SelectToken( "Id" ).Value<string>() );
          this._restoreMap.Add( key, new EntityChange( EntityState.Added ) );
        }
      }
      List<JToken> modifiedKnowledgeItemCategories = (List<JToken>) null;
      List<JToken> modifiedKnowledgeItemKeywords = (List<JToken>) null;
      foreach ( IGrouping<Type, JToken> grouping in source2 )
      {
        foreach ( JToken jtoken in grouping )
        {
          EntityChange entityChange = new EntityChange( EntityState.Modified );
          Type jsonEntityTypeName = CitaviPropertyDescriptor.GetTypeFromJsonEntityTypeName( jtoken[ (object) "entityAspect" ][ (object) "entityTypeName" ].Value<string>() );
          switch ( jsonEntityTypeName.Name )
          {
            // Ordering tokens for KnowledgeItemCategory and KnowledgeItemKeyword are not put in
            // RestoreMap; they are collected and replayed after ExecuteAsync.
            case "KnowledgeItemCategory":
              if ( modifiedKnowledgeItemCategories == null )
                modifiedKnowledgeItemCategories = new List<JToken>();
              modifiedKnowledgeItemCategories.Add( jtoken );
              continue;
            case "KnowledgeItemKeyword":
              if ( modifiedKnowledgeItemKeywords == null )
                modifiedKnowledgeItemKeywords = new List<JToken>();
              modifiedKnowledgeItemKeywords.Add( jtoken );
              continue;
            default:
              // Only tokens of other types get their original values copied into the EntityChange.
              entityChange.ProcessOriginalValuesMapToken( jsonEntityTypeName.Name, jtoken );
              Guid key = new Guid( jtoken.SelectToken( "Id" ).Value<string>() );
              this._restoreMap.Add( key, entityChange );
              continue;
          }
        }
      }
      foreach ( IGrouping<string, Guid> grouping in source3 )
      {
        foreach ( Guid key in grouping )
          this._restoreMap.Add( key, new EntityChange( EntityState.Deleted ) );
      }

      // Applies the same groups at the current changeset. A new CancellationToken means this step
      // cannot be cancelled.
      await new DesktopCloudMultiUserManager(this.PersistenceManager.Project).ExecuteAsync(source1, source2, source3, this.PersistenceManager.Changeset, RestoreManager.GetIsCategoryHierarchyDirtyInRestoreMap(jobject, this.PersistenceManager.Project), false, new CancellationToken());
      if ( modifiedKnowledgeItemCategories != null )
      {
        // Tokens run in ascending KnowledgeItemIndex, so each move is placed relative to items
        // already moved. A token is skipped when its item or category is not found, or when the
        // category does not contain the item.
        foreach ( ( JToken token, int index ) in modifiedKnowledgeItemCategories.Select( itemToken => new { token = itemToken, index = itemToken[ "KnowledgeItemIndex" ].Value<int>() } ).OrderBy( a => a.index ).Select( a => ( a.token, a.index ) ) )
        {
          KnowledgeItem knowledgeItem = this.PersistenceManager.Project.AllKnowledgeItems.FindId( Guid.Parse( token[ (object) "KnowledgeItemId" ].Value<string>() ) );
          if ( knowledgeItem != null )
          {
            Category category = this.PersistenceManager.Project.AllCategories.FindId( Guid.Parse( token[ (object) "CategoryId" ].Value<string>() ) );
            if ( category != null && category.KnowledgeItems.Contains( knowledgeItem ) )
            {
              // -1 leaves the item as is, and 0 passes null as the anchor. Any other index anchors
              // on the item at index - 1, clamped to the last slot: index 5 in a three-item list
              // anchors on position 2.
              switch ( index )
              {
                case -1:
                  continue;
                case 0:
                  category.KnowledgeItems.Move( knowledgeItem, (KnowledgeItem) null );
                  continue;
                default:
                  category.KnowledgeItems.Move( knowledgeItem, category.KnowledgeItems[ Math.Min( index - 1, category.KnowledgeItems.Count - 1 ) ] );
                  continue;
              }
            }
          }
        }
      }
      if ( modifiedKnowledgeItemKeywords != null )
      {
        // Same replay as for categories, but there is no check that the keyword already contains
        // the item.
        foreach ( ( JToken token, int index ) in modifiedKnowledgeItemKeywords.Select( itemToken => new { token = itemToken, index = itemToken[ "KnowledgeItemIndex" ].Value<int>() } ).OrderBy( a => a.index ).Select( a => ( a.token, a.index ) ) )
        {
          KnowledgeItem knowledgeItem = this.PersistenceManager.Project.AllKnowledgeItems.FindId( Guid.Parse( token[ (object) "KnowledgeItemId" ].Value<string>() ) );
          if ( knowledgeItem != null )
          {
            Keyword keyword = this.PersistenceManager.Project.Keywords.FindId( Guid.Parse( token[ (object) "KeywordId" ].Value<string>() ) );
            if ( keyword != null )
            {
              switch ( index )
              {
                case -1:
                  continue;
                case 0:
                  keyword.KnowledgeItems.Move( knowledgeItem, (KnowledgeItem) null );
                  continue;
                default:
                  keyword.KnowledgeItems.Move( knowledgeItem, keyword.KnowledgeItems[ Math.Min( index - 1, keyword.KnowledgeItems.Count - 1 ) ] );
                  continue;
              }
            }
          }
        }
      }
    }
    catch ( Exception ex )
    {
      this.IsRestoreChangeMapSync = false;
      Telemetry.TrackException( ex, SeverityLevel.Error, ExceptionFlow.Eat );
      // The live map is cleared, and the failed flag then makes DeleteRestoreChangeMap keep the
      // file.
      this.PersistenceManager.LiveMap.Clear();
      this.RestoreMapSyncFailed = true;
      string zipArchivePath = Path.Combine( this.PersistenceManager.Project.Addresses.GetFolderPath( CitaviFolder.RestoreBackup ), "FAILED_" + DateTime.Now.ToString( "yyyy-MM-dd HH-mm-ss" ) + ".zip" );
      // Archiving errors are reported only as warnings, and the exception below carries this path
      // whether or not the zip was written.
      try
      {
        if ( !Directory.Exists( Path.GetDirectoryName( zipArchivePath ) ) )
          Directory.CreateDirectory( Path.GetDirectoryName( zipArchivePath ) );
        using ( ZipArchive zipArchive = ZipFile.Open( zipArchivePath, ZipArchiveMode.Create ) )
          zipArchive.CreateEntryFromFile( fileName, Path.GetFileName( fileName ) );
      }
      catch ( Exception ex2 )
      {
        Telemetry.TrackException( ex2, SeverityLevel.Warning, ExceptionFlow.Eat );
      }
      throw new RestoreFailedException( ex, zipArchivePath );
    }
    finally
    {
      this.IsRestoreChangeMapSync = false;
    }
  }
}
