/*
 * Upgrades a SQLite project database one schema step at a time. ConvertProjectSettings52_To521
 * works on a command supplied by its caller. It reads the single ProjectSettings row into two
 * in-memory settings objects. It then replaces that table with key/value tables, writes the parsed
 * values back, and returns the project settings. Convert_521_To_522 and Convert_522_To_523 each
 * open the file themselves. Each runs its schema change and version stamp in one transaction,
 * rolled back on any failure.
 */
using System;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using System.Data.SQLite;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Citavi.Persistence
   {
   internal static partial class ProjectConverter
      {
      #region Constants


      #endregion

      #region Methods

      /// <summary>
      /// Overwrites the caller's CommandText several times, so the command must not be relied on
      /// afterwards for its earlier statement.
      /// </summary>
      private static async Task<ProjectSettings> ConvertProjectSettings52_To521( DbCommand command )
         {
         // Both settings objects share this one store, and their values reach the database only
         // through PropertyValues at the end.
         var store = new CitaviSettingsProvider( new InMemorySettingsStore( IdentityType.Windows ), CitaviSettingsType.Project );
         var projectSettings = new ProjectSettings( (Project)null, store );
         var projectUserSettings = new ProjectUserSettings( null, store );
         command.CommandText = Select_ProjectSettings;

         // field and value record what was being read, so the wrapped exception names the failing
         // column. "Reading..." stays when the read itself threw.
         var field = string.Empty;
         var value = string.Empty;

         using( var reader = await command.ExecuteReaderAsync() )
            {
            // Only the first row is used. An empty table aborts the conversion before anything is
            // dropped.
            if( !reader.Read() )
               {
               Telemetry.TrackTrace( "ProjectLoader found no row in ProjectSettings", SeverityLevel.Error );
               throw new ProjectDatabaseInconsistencyException( "ProjectLoader found no row in ProjectSettings" );
               }
            try
               {
               // Settings
               if( !reader.IsDBNull( ProjectSettingsSettings ) )
                  {
                  field = "UserSettings";
                  value = "Reading...";
                  value = reader[ProjectSettingsSettings].ToString();
                  // The same XML text is loaded into both objects.
                  projectSettings.LoadXmlC4( value );
                  projectUserSettings.LoadXmlC4( value );
                  }

               // LastChangeTime
               field = "LastChangeTime";
               value = "Reading...";
               // This string serves only the error message. The date is read again on the next
               // line, and a NULL column becomes Environment.NullDate in both places.
               value = ( reader.IsDBNull( ProjectSettingsLastChangeTime ) ? Environment.NullDate : reader.GetDateTime( ProjectSettingsLastChangeTime ) ).ToString();
               projectSettings.SetLastChangeTime( reader.IsDBNull( ProjectSettingsLastChangeTime ) ? Environment.NullDate : reader.GetDateTime( ProjectSettingsLastChangeTime ) );

               // LastReferenceId
               field = "LastReferenceId";
               value = "Reading...";
               // A NULL column becomes Guid.Empty.
               var lastReferenceId = ( reader.IsDBNull( ProjectSettingsLastReferenceId ) ? Guid.Empty : reader.GetGuid( ProjectSettingsLastReferenceId ) );
               projectUserSettings.LastReferenceId = lastReferenceId;
               }
            catch( Exception exception )
               {
               Telemetry.TrackException( exception, SeverityLevel.Critical );
               throw new ProjectDatabaseInconsistencyException( string.Format( "Error loading ProjectSettings:\r\nField: {0}\r\nValue: {1}", field, value ), exception );
               }
            }

         // Runs after the reader has been disposed. Everything needed from the old row is already
         // held in memory, so dropping the table loses nothing read above.
         command.CommandText = "DROP TABLE ProjectSettings";
         await command.ExecuteNonQueryAsync();

         command.CommandText = "CREATE TABLE ProjectSettings (Key TEXT PRIMARY KEY, Value TEXT)";
         await command.ExecuteNonQueryAsync();

         command.CommandText = "CREATE TABLE ProjectUserSettings (Key TEXT PRIMARY KEY, Value TEXT)";
         await command.ExecuteNonQueryAsync();

         // Writes into the freshly created, empty tables, so no key can clash with an earlier row.
         await SQLiteSettingsStore.WriteAsync( command, "ProjectSettings", projectSettings.PropertyValues, CancellationToken.None );
         await SQLiteSettingsStore.WriteAsync( command, "ProjectUserSettings", projectUserSettings.PropertyValues, CancellationToken.None );

         return projectSettings;
         }

      #endregion

      #region Other

      /// <summary>
      /// The UPDATE has no WHERE clause, so every DBVersion row gets the same newly generated GUID.
      /// </summary>
      internal static async Task Convert_521_To_522( string filePath )
         {
         using( var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync( filePath, CancellationToken.None ) )
             {
             using( var transaction = connectionInfo.BeginTransaction() )
                 {
                 try
                     {
                     using( var command = connectionInfo.CreateCommand() )
                         {
                         command.CommandText = "ALTER TABLE DBVersion ADD COLUMN ProjectID GUID";
                         await command.ExecuteNonQueryAsync();

                         command.CommandText = "UPDATE DBVersion SET ProjectID = @ProjectID";
                         DatabaseTool.AddParameterWithValue( command, "@ProjectID", Guid.NewGuid() );
                         await command.ExecuteNonQueryAsync();
                         // Cleared so the following version UPDATE, on the same command, carries
                         // no leftover @ProjectID parameter.
                         command.Parameters.Clear();

                         command.CommandText = "UPDATE DBVersion SET Version = '5.2.2', ServiceRelease = 0";
                         await command.ExecuteNonQueryAsync();
                         }

                     transaction.Commit();
                     }
                 catch
                     {
                     // Undoes the column addition as well as the updates, leaving the file at its
                     // previous version. The bare throw keeps the original exception and stack.
                     transaction.Rollback();
                     throw;
                     }
                 }
             }
         }

      /// <summary>
      /// Existing Reference rows get NULL in the new LanguageCode column. Because the column add
      /// and the version stamp share one transaction, a failure leaves the file still marked at its
      /// earlier version.
      /// </summary>
      internal static async Task Convert_522_To_523( string filePath )
          {
          using( var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync( filePath, CancellationToken.None ) )
              {
              using( var transaction = connectionInfo.BeginTransaction() )
                  {
                  try
                      {
                      using( var command = connectionInfo.CreateCommand() )
                          {
                          command.CommandText = "ALTER TABLE Reference ADD COLUMN [LanguageCode] TEXT";
                          await command.ExecuteNonQueryAsync();

                          command.CommandText = "UPDATE DBVersion SET Version = '5.2.3', ServiceRelease = 0";
                          await command.ExecuteNonQueryAsync();
                          }

                      transaction.Commit();
                      }
                  catch
                      {
                      // Rolls back both statements so the schema and the stored version stay
                      // consistent.
                      transaction.Rollback();
                      throw;
                      }
                  }
              }
          }
      #endregion
      }
   }
