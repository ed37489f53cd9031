/*
 * Holds the list of known projects and keeps it free of duplicates: every checked insertion first
 * looks for an existing entry that compares Equal and reuses it. Inserting an existing entry moves
 * it to the requested index instead, and a masked password on the stored entry can be replaced
 * with the real one from the incoming entry. Further methods merge a cloud project list, rebuild
 * the list from a folder scan, drop missing or duplicated entries, and replay insert and remove
 * change records. LegacyKnownProjects is a separate list that only ScanMissingLegacyProjectsOnDisk
 * fills.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Settings
{
    [Serializable]
    public class KnownProjectCollection : NotificationCollection<KnownProject>
    {
        /// <summary>
        /// Both constructors go through this one. The public parameterless constructor passes null
        /// as the initial collection.
        /// </summary>
        internal KnownProjectCollection(IEnumerable<KnownProject> collection) : base(false, false, false, true, collection) { }

        /// <summary>
        /// Kept apart from the collection's own items and excluded from JSON. Only
        /// ScanMissingLegacyProjectsOnDisk adds to it.
        /// </summary>
        [JsonIgnore] public List<KnownProject> LegacyKnownProjects = new List<KnownProject>();

        public KnownProjectCollection() : this(null) { }

        #region AddCloudProjectsAndValidate

        /// <summary>
        /// Adds the cloud projects and validate.
        /// </summary>
        /// <param name="cloudProjets">The cloud projets.</param>
        /// <param name="removeStale">if set to <c>true</c> [remove stale].</param>
        internal void AddCloudProjectsAndValidate(IEnumerable<KnownProject> cloudProjets, bool removeStale = true)
        {
            // A null cloud list changes nothing, not even removal of stale entries.
            if (cloudProjets == null)
                return;

            // Captured before any removal. Unmatched cloud projects are added only when the
            // collection was empty on entry. Example: the collection holds cloud project D, and
            // the cloud list has C. D is removed as stale, but C is not added, because the count
            // was 1 on entry.
            var newCloudList = this.Count == 0;
            if (removeStale)
            {
                RemoveInvalidCloudProjects(cloudProjets);
            }
            UpdateOrAddCloudProjects(cloudProjets, newCloudList);
        }

        private void RemoveInvalidCloudProjects(IEnumerable<KnownProject> cloudProjets)
        {
            // Iterates a snapshot so that Remove can modify the collection during the loop. Null
            // entries are skipped.
            var staleProjects = this.ToList();
            foreach (var staleProject in staleProjects)
            {
                if (staleProject == null) continue;

                if (ShouldRemoveDeletedCloudProject(staleProject, cloudProjets) || ShouldRemoveInvalidCloudProject(staleProject))
                {
                    Remove(staleProject);
                }
            }
        }

        /// <summary>
        /// Determines whether [should remove deleted cloud project] [the specified known project].
        /// </summary>
        /// <param name="knownProject">The known project.</param>
        /// <param name="cloudProjets">The cloud projets.</param>
        private static bool ShouldRemoveDeletedCloudProject(KnownProject knownProject, IEnumerable<KnownProject> cloudProjets)
        {
            // Applies only to DesktopCloud entries. The entry is removed when no non-null cloud
            // project has the same ConnectionIdentifier under ==, which compares strings ordinally
            // and case-sensitively.
            return knownProject.ProjectType == ProjectType.DesktopCloud && !cloudProjets.Any(kp => kp != null && kp.ConnectionIdentifier == knownProject.ConnectionIdentifier);
        }

        /// <summary>
        /// Determines whether [should remove invalid cloud project] [the specified known project].
        /// </summary>
        /// <param name="knownProject">The known project.</param>
        /// <returns>
        ///   <c>true</c> if [should remove invalid cloud project] [the specified known project];
        ///   otherwise, <c>false</c>.
        /// </returns>
        private static bool ShouldRemoveInvalidCloudProject(KnownProject knownProject)
        {
            // Removes a DesktopCloud entry whose connection string fails CloudProjectNameRegex. An
            // entry with a null connection string is kept by this rule.
            return knownProject.ProjectType == ProjectType.DesktopCloud && knownProject.ConnectionString != null && !CloudCSBuilder.CloudProjectNameRegex.IsMatch(knownProject.ConnectionString);
        }
        
        /// <summary>
        /// Updates or add cloud projects.
        /// </summary>
        /// <param name="cloudProjets">The cloud projets.</param>
        /// <param name="addAll">if set to <c>true</c> [add all].</param>
        private void UpdateOrAddCloudProjects(IEnumerable<KnownProject> cloudProjets, bool addAll)
        {
            foreach (KnownProject knownProject in cloudProjets)
            {
                // Looks up by ConnectionIdentifier, not by Equals. A match receives only the cloud
                // project's Name and ColorSchemeIdentifier, and keeps its own connection string.
                KnownProject existingKnownProject = this.FirstOrDefault(kp => kp.ConnectionIdentifier == knownProject.ConnectionIdentifier);
                if (existingKnownProject != null)
                {
                    existingKnownProject.Name = knownProject.Name;
                    existingKnownProject.ColorSchemeIdentifier = knownProject.ColorSchemeIdentifier;
                }
                else
                {
                    // Add goes through InsertWithChecks. If the input list holds the same
                    // identifier twice, the first one is added and the second then only updates
                    // it.
                    if (addAll)
                        Add(knownProject);
                }
            }
        }

        #endregion

        #region ChangeColorScheme

        public void ChangeColorScheme(Project project, ColorScheme colorScheme)
        {
            // The temporary KnownProject is used only to find an entry that compares Equal. If
            // none exists, nothing is added or changed.
            var kP = new KnownProject(project);
            var match = Match(kP, out bool knownProjectFound);
            if (knownProjectFound)
            {
                match.ColorSchemeIdentifier = colorScheme.Identifier;
            }
        }
        #endregion

        #region Insert

        public KnownProject Add(ProjectType projectType, string connectionString)
        {
            // All Add overloads insert at Count, so they append through the same duplicate checks
            // as Insert.
            return Insert(Count, projectType, connectionString);
        }

        public KnownProject Add(Project project)
        {
            return Insert(Count, new KnownProject(project));
        }

        public KnownProject Add(KnownProject item)
        {
            return Insert(Count, item);
        }

        public IEnumerable<KnownProject> AddRange(IEnumerable<KnownProject> collection)
        {
            return InsertRange(Count, collection);
        }

        public KnownProject Insert(int index, ProjectType projectType, string connectionString)
        {
            var kP = new KnownProject(projectType, connectionString);
            return Insert(index, kP);
        }

        /// <summary>
        /// The project's color scheme is read before insertion. A non-None scheme overwrites the
        /// entry's scheme. A None scheme keeps the existing entry's scheme, for example X stays X.
        /// The scheme is also assigned when the entry's own scheme is None.
        /// </summary>
        public KnownProject Insert(int index, Project project)
        {
            // check if project has a ColorScheme set
            var colorSchemeFromProject = project.ProjectSettings.ColorScheme.Identifier;
            var kP = new KnownProject(project);
            var match = Insert(index, kP);

            if (colorSchemeFromProject != ColorSchemeIdentifier.None || match.ColorSchemeIdentifier == ColorSchemeIdentifier.None)
                match.ColorSchemeIdentifier = colorSchemeFromProject;

            return match;
        }

        /// <summary>
        /// The returned instance can be an existing entry rather than the argument, so callers
        /// should use the return value.
        /// </summary>
        public KnownProject Insert(int index, KnownProject item)
        {
            item = InsertWithChecks(index, item);
            return item;
        }

        /// <summary>
        /// Base-class insert paths that request checks are routed through InsertWithChecks, so they
        /// merge with existing entries as well. With performChecks false, the item is inserted as
        /// given.
        /// </summary>
        protected override void InsertItem(int index, KnownProject item, bool performChecks)
        {
            if (performChecks)
            {
                InsertWithChecks(index, item);
            }
            else
            {
                base.InsertItem(index, item, performChecks);
            }
        }

        protected override void InsertItemRange(int index, IEnumerable<KnownProject> collection, bool performChecks)
        {
            if (performChecks)
            {
                InsertWithChecks(index, collection);
            }
            else
            {
                base.InsertItemRange(index, collection, performChecks);
            }
        }

        /// <summary>
        /// Returns the entries in input order after duplicates in the input are removed, with
        /// existing instances in place of items already present.
        /// </summary>
        public IEnumerable<KnownProject> InsertRange(int index, IEnumerable<KnownProject> collection)
        {
            collection = InsertWithChecks(index, collection);
            return collection;
        }

        #endregion

        #region InsertWithChecks

        internal KnownProject InsertWithChecks(int index, KnownProject item)
        {
            CitaviSqlConnectionStringBuilder itemCSB = null;
            // Only SQL Server entries are parsed. A parse failure is tracked and leaves itemCSB
            // null, which skips the password merge below.
            if (item.ProjectType == ProjectType.DesktopSqlServer)
            {
                try
                {
                    itemCSB = new CitaviSqlConnectionStringBuilder(item.ConnectionString);
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex);
                }
            }

            item = Match(item, out bool existsAlready);

            if (existsAlready)
            {
                // The password of a known project can be masked
                // 'masked' means that a bullet sign is used instead of the actual character.
                // This can happen if the user writes information into the 'My Project' input area.

                if (itemCSB is not null)
                {
                    try
                    {
                        var matchCSB = new CitaviSqlConnectionStringBuilder(item.ConnectionString);

                        // Copies the real password only when the stored entry has a masked
                        // password and the incoming one does not. Two masked or two unmasked
                        // passwords leave the stored connection string unchanged.
                        if (matchCSB.IsPasswordMasked && !itemCSB.IsPasswordMasked)
                        {
                            matchCSB.Password = itemCSB.Password;
                            item.ConnectionString = matchCSB.ToString(viewPassword: true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                    }
                }

                // A duplicate is moved instead of inserted twice. Index 0 uses a null target. Any
                // other index is clamped to the last position: with Count 3 and index 5, the
                // target becomes this[2].
                if (IndexOf(item) != index)
                {
                    if (index == 0)
                    {
                        Move(item, null);
                    }
                    else
                    {
                        index = Math.Min(index, this.Count - 1);
                        KnownProject target = this[index];
                        Move(item, target);
                    }
                }
            }
            else
            {
                // A new item is inserted without repeating the checks already made above.
                base.InsertItem(index, item, false);
            }
            return item;
        }

        /// <summary>
        /// Unlike the single-item path, items that already exist are not moved. Only the new ones
        /// are inserted, as a block at index.
        /// </summary>
        internal IEnumerable<KnownProject> InsertWithChecks(int index, IEnumerable<KnownProject> collection)
        {
            var newItems = new List<KnownProject>();
            collection = Match(collection, ref newItems);
            base.InsertItemRange(index, newItems, false);
            return collection;
        }

        internal KnownProject Match(KnownProject item, out bool existsAlready)
        {
            KnownProject match;
            // A null item throws ArgumentNullException instead of being treated as not found.
            if (item == null)
                throw new ArgumentNullException();

            // Uses KnownProject.Equals and skips null entries. It returns the existing instance
            // when one is found, otherwise the argument.
            match = this.FirstOrDefault(kp => kp != null && kp.Equals(item));
            if (match == null)
            {
                existsAlready = false;
            }
            else
            {
                item = match;
                existsAlready = true;
            }
            return item;
        }

        internal IEnumerable<KnownProject> Match(IEnumerable<KnownProject> collection, ref List<KnownProject> newItems)
        {
            // Empty input is returned unchanged, and nothing is added to newItems.
            if (!collection.Any())
                return collection;

            // Distinct uses KnownProject's default equality, so items that are equal within the
            // input are reduced to one before they are matched.
            collection = collection.Distinct();
            var matchedItems = new List<KnownProject>(collection.Count());
            try
            {
                bool existsAlready;
                SuspendNotification();
                foreach (var item in collection)
                {
                    KnownProject match = Match(item, out existsAlready);
                    matchedItems.Add(match);

                    if (!existsAlready)
                        newItems.Add(match);
                }
            }
            finally
            {
                // Notifications are resumed in finally, so an exception during matching does not
                // leave them suspended.
                ResumeNotification(true, false);
            }
            return matchedItems;
        }

        #endregion

        public void Remove(string connectionIdentifier)
        {
            // A null or empty identifier is ignored. Otherwise the first entry whose
            // ConnectionIdentifier matches ordinally and case-insensitively is removed.
            if (string.IsNullOrEmpty(connectionIdentifier))
                return;

            var kp = this.FirstOrDefault(item => item.ConnectionIdentifier.Equals(connectionIdentifier, StringComparison.OrdinalIgnoreCase));
            if (kp == null)
                return;

            Remove(kp);
        }

        internal void RemoveLegacyProjectsFromList()
        {
            // Remove legacy sqlite project files from list
            foreach (var item in this.ToList())
            {
                // Match invalid version number if it exists
                if (item.ProjectType == ProjectType.DesktopSQLite && Regex.IsMatch(item.ConnectionString, ".ct.3$|.ct.4$|.ct.5$"))
                {
                    this.Remove(item);
                }
            }
        }

        public void Reset(string projectsFolderPath)
        {
            var projectsFolder = new DirectoryInfo(projectsFolderPath);
            // A missing folder leaves the list untouched. Otherwise the list is rebuilt only from
            // files found on disk.
            if (!projectsFolder.Exists)
                return;

            Reset(projectsFolder, false);
        }

        public void Reset(DirectoryInfo projectsFolder, bool scanProjectsFolderOnly)
        {
            // When scanProjectsFolderOnly is true, the current entries are kept and new files are
            // appended. When it is false, the result contains only scanned files.
            var knownProjects = scanProjectsFolderOnly ? new List<KnownProject>(this) : new List<KnownProject>();

            foreach (FileInfo fileInfo in projectsFolder.GetFiles("*.ct?6", SearchOption.AllDirectories))
            {
                // Searches all subfolders. A file whose path already appears as a connection
                // string, compared case-insensitively, is skipped.
                if (!knownProjects.Any(item => item.ConnectionString.Equals(fileInfo.FullName, StringComparison.OrdinalIgnoreCase)))
                {
                    var kP = new KnownProject(ProjectType.DesktopSQLite, fileInfo.FullName);
                    // A previous entry that compares Equal passes its color scheme on to the new
                    // entry, so the color survives the rebuild.
                    var existingKnownProject = this.FirstOrDefault(item => item.Equals(kP));
                    if (existingKnownProject != null)
                        kP.ColorSchemeIdentifier = existingKnownProject.ColorSchemeIdentifier;

                    knownProjects.Add(kP);
                    Telemetry.TrackTrace("KnownProject", SeverityLevel.Verbose, ("fileInfo", fileInfo.FullName));
                }
            }

            ReplaceBy(knownProjects);
        }

        public void Validate()
        {
            try
            {
                foreach (KnownProject knownProject in this.ToList())
                {
                    // First pass: removes SQLite entries whose ConnectionIdentifier is not an
                    // existing file.
                    if (knownProject.ProjectType == ProjectType.DesktopSQLite && !File.Exists(knownProject.ConnectionIdentifier))
                    {
                        Remove(knownProject);
                    }
                }

                foreach (KnownProject kp in this.ToList().Distinct())
                {
                    // Counts are taken against the live collection. Example: two entries that are
                    // not Equal but share identifier P. The first is removed while the count is 2,
                    // and the second is kept because the count is then 1.
                    if (this.Count(i => i.ConnectionIdentifier == kp.ConnectionIdentifier) != 1)
                        Remove(kp);
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ReproduceCollectionChange(CollectionChangedEventArgs<KnownProject> e)
        {
            // Replays change records from another collection. Records without data, and change
            // types other than Insert and Remove, are ignored.
            if (!e.HasRecords)
                return;

            switch (e.ChangeType)
            {
                case CollectionChangeType.Insert:
                    for (int i = 0; i < e.Records.Count; i++)
                    {
                        CollectionChangeRecord<KnownProject> record = e.Records[i];
                        // The index is clamped to Count, and insertion goes through the duplicate
                        // checks, so an existing entry is moved rather than duplicated.
                        Insert(Math.Min(this.Count, record.NewIndex), record.Item);
                    }
                    break;
                case CollectionChangeType.Remove:
                    for (int i = 0; i < e.Records.Count; i++)
                    {
                        CollectionChangeRecord<KnownProject> record = e.Records[i];
                        // The record's ConnectionString is passed to Remove(string), which
                        // compares it case-insensitively with each entry's ConnectionIdentifier.
                        Remove(record.Item.ConnectionString);
                    }
                    break;
            }
        }

        #region LegacyKnownProjects

        public void ScanMissingLegacyProjectsOnDisk(string legacyProjectsFolder)
        {
            try
            {
                var projectsFolder = new DirectoryInfo(legacyProjectsFolder);
                if (!projectsFolder.Exists)
                    return;

                // Every file path is collected before the loop. A file that matches more than one
                // pattern is added once, because of the Any check below.
                foreach (var fileInfo in KnownProject.LegacyFileExtensionSearchPattern.SelectMany(p => projectsFolder.GetFiles(p, SearchOption.AllDirectories)).ToList())
                {
                    if (!this.LegacyKnownProjects.Any(item => item.ConnectionString.Equals(fileInfo.FullName, StringComparison.OrdinalIgnoreCase)))
                    {
                        var legacyknownProject = new KnownProject(ProjectType.DesktopSQLite, fileInfo.FullName);
                        this.LegacyKnownProjects.Add(legacyknownProject);
                        Telemetry.TrackTrace("LoadLegacyProjects", SeverityLevel.Verbose, ("fileInfo", fileInfo.FullName));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at Error level and swallowed. Projects added before the
                // failure remain in LegacyKnownProjects.
                Telemetry.TrackException(ex, SeverityLevel.Error);
            }
        }

        #endregion
    }
}
