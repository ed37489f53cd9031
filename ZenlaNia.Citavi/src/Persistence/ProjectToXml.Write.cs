/*
 * Serializes a Project, or a chosen part of it, into XML through an XmlWriterSafe. Callers narrow
 * the output by setting InitialReferencesToSave, InitialThoughtsToSave or
 * InitialProjectTasksToSave. While all three are null the whole project is written; otherwise the
 * lazily built Collected sets derive related parents, series titles, tasks and thoughts from those
 * starting sets. Every setter that affects selection calls ResetCollections. The Write overloads
 * validate the linked-file setting, take or create a writer, and pass control to WritePrivateC4 or
 * WritePrivate depending on Compatibility.
 */
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
#nullable enable
namespace ZenlaNia.Citavi.Persistence
{
    public partial class ProjectToXml
    {
        #region Fields

        /// <summary>
        /// With this default, every Write overload goes to WritePrivate unless Compatibility is set
        /// to Citavi4.
        /// </summary>
        private ProjectXmlExportCompatibility _compatibility = ProjectXmlExportCompatibility.Citavi6;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectToXml"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="settings">The settings.</param>
        /// <exception cref="System.ArgumentNullException">project</exception>
        public ProjectToXml(Project project, WriteProjectDataToXmlSettings? settings = null)
        {
            Project = project ?? throw new System.ArgumentNullException(nameof(project));
            // A null argument leaves Settings null, so every "?? true" default below applies until
            // WritePrivateC4 assigns default settings.
            if (settings != null)
            {
                this.Settings = settings;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// True when categories are enabled (a null Settings counts as enabled), the project has
        /// categories, and either the whole project is saved or a non-empty reference or thought
        /// selection exists.
        /// </summary>
        private bool AreCategoriesToBeSaved
        {
            get
            {
                if ((Settings?.WriteCategories ?? true) && Project.Categories.Any())
                {
                    if (!SaveCompleteProject)
                    {
                        // Only non-empty reference or thought sets count, so a partial export
                        // holding only project tasks, or only empty sets, writes no categories.
                        if ((InitialReferencesToSave?.Any() == true) || InitialThoughtsToSave?.Any() == true)
                        { return true; }
                    }
                    else
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public System.Collections.Generic.HashSet<Reference> CollectedReferencesToBeSaved
        {
            get
            {
                // EnsureInitialized runs the factory on the first read and returns the stored set
                // afterwards; concurrent first reads may run the factory more than once, but only
                // one result is kept.
                return System.Threading.LazyInitializer.EnsureInitialized(ref _collectedReferencesToBeSaved, () =>
                {
                    if (SaveCompleteProject)
                    {
                        // Complete export: every project reference, fed to the set in the order
                        // given by ReferenceHasParentComparer.
                        return new System.Collections.Generic.HashSet<Reference>(Project.References.OrderBy(reference => reference, ReferenceHasParentComparer.Default));
                    }
                    // Partial export: each selected reference's ParentReference is added alongside
                    // it, duplicates are dropped and the result is sorted; selecting only C whose
                    // parent is B yields {B, C}. A null selection gives an empty set.
                    return _initialReferencesToSave == null ? new() : new System.Collections.Generic.HashSet<Reference>(_initialReferencesToSave.Where(r => r.ParentReference != null).Select(r => r.ParentReference!).Concat(InitialReferencesToSave!).Distinct().OrderBy(reference => reference, ReferenceHasParentComparer.Default));
                });
            }
        }

        public System.Collections.Generic.HashSet<SeriesTitle> CollectedSeriesTitlesToBeSaved
        {
            get
            {
                return System.Threading.LazyInitializer.EnsureInitialized(ref _collectedSeriesTitlesToBeSaved, () =>
                 {
                     if (SaveCompleteProject)
                     {
                         // Switching AutoSort on changes the project's own series title
                         // collection, and it stays on after the export. The switch happens
                         // between SuspendNotification and ResumeNotification.
                         if (!Project.SeriesTitles.AutoSort)
                         {
                             Project.SeriesTitles.SuspendNotification();
                             Project.SeriesTitles.AutoSort = true;
                             Project.SeriesTitles.ResumeNotification();
                         }
                         return new System.Collections.Generic.HashSet<SeriesTitle>(Project.SeriesTitles);
                     }
                     // Reading this forces CollectedReferencesToBeSaved to be built first; each
                     // distinct series title of those references appears once, ordered by
                     // FullName.
                     return new System.Collections.Generic.HashSet<SeriesTitle>(CollectedReferencesToBeSaved.Where(r => r.SeriesTitle != null).Select(r => r.SeriesTitle).Distinct().OrderBy(seriesTitle => seriesTitle.FullName));
                 });
            }
        }

        public System.Collections.Generic.HashSet<TaskItem> CollectedTaskItemsToBeSaved
        {
            get
            {
                return System.Threading.LazyInitializer.EnsureInitialized(ref _collectedTaskItemsToBeSaved, () =>
                {
                    // Starts from the project-level task set; when SaveReferenceTasks is false,
                    // that same set instance is returned rather than a copy.
                    var allTaskItems = CollectedProjectTasksToBeSaved;
                    if (Settings?.SaveReferenceTasks ?? true)
                    {
                        // Complete export takes every task item that has a Reference, ordered by
                        // it; partial export takes the tasks of the collected references only.
                        var projectTasks = SaveCompleteProject
                            ? Project.AllTaskItems.OrderBy(t => t.Reference).Where(t => t.Reference != null)
                            : CollectedReferencesToBeSaved.SelectMany(r => r.Tasks, (r, t) => new { r, t }).OrderBy(a => a.t.Reference).Select(a => a.t);
                        // A new set is built for the union, so CollectedProjectTasksToBeSaved
                        // itself is not modified.
                        allTaskItems = new System.Collections.Generic.HashSet<TaskItem>(allTaskItems.Concat(projectTasks));
                    }
                    return allTaskItems;
                });
            }
        }

        public System.Collections.Generic.HashSet<KnowledgeItem> CollectedThoughtsToBeSaved
        {
            get
            {
                return System.Threading.LazyInitializer.EnsureInitialized(ref _collectedThoughtsToBeSaved, () =>
                {
                    // Only an explicit false disables thoughts; a null Settings still saves them.
                    if (Settings?.SaveThoughts == false)
                    {
                        return new System.Collections.Generic.HashSet<KnowledgeItem>();
                    }

                    // The source is all project thoughts, the selected thoughts, or nothing, and
                    // each candidate must pass MatchesLinkedResourceStatus on its _address.
                    var thoughtsToBeSaved = new System.Collections.Generic.HashSet<KnowledgeItem>((SaveCompleteProject ? Project.Thoughts : (_initialThoughtsToSave != null ? InitialThoughtsToSave! : Enumerable.Empty<KnowledgeItem>())).Where(t => MatchesLinkedResourceStatus(t._address)));

                    return thoughtsToBeSaved;
                });
            }
        }

        public ProjectXmlExportCompatibility Compatibility
        {
            get => _compatibility;
            set
            {
                _compatibility = value;
                // Changing the target format invalidates any sets already collected for the
                // previous value.
                ResetCollections();
            }
        }

        public System.Collections.Generic.HashSet<Reference>? InitialReferencesToSave
        {
            get => _initialReferencesToSave;
            set
            {
                // The check runs before assignment, so a set containing a reference from another
                // project throws and leaves the previous selection and the cached sets untouched.
                // Null removes the restriction; an empty set still counts as a partial selection
                // that exports no references.
                if (value != null && value.Any(item => item.Project != Project))
                { throw new System.InvalidOperationException("References do not all belong to current project"); }
                _initialReferencesToSave = value;
                ResetCollections();
            }
        }

        public System.Collections.Generic.HashSet<TaskItem>? InitialProjectTasksToSave
        {
            get => _initialProjectTasksToSave;
            set
            {
                // Same rule as for references: foreign tasks throw before anything is stored.
                if (value != null && value.Any(item => item.Project != Project))
                {
                    throw new System.InvalidOperationException("Project tasks do not all belong to current project");
                }
                _initialProjectTasksToSave = value;
                ResetCollections();
            }
        }

        public System.Collections.Generic.HashSet<KnowledgeItem>? InitialThoughtsToSave
        {
            get => _initialThoughtsToSave;
            set
            {
                // Same rule again for thoughts; null clears, and an empty set still switches to
                // partial export.
                if (value != null && value.Any(item => item.Project != Project))
                { throw new System.InvalidOperationException("Thoughts do not all belong to current project."); }
                _initialThoughtsToSave = value;
                ResetCollections();
            }
        }

        public Project Project { get; private set; }

        public WriteProjectDataToXmlSettings? Settings
        {
            get => _settings;
            set
            {
                _settings = value;
                ResetCollections();
            }
        }

        /// <summary>
        /// Complete export only when all three selections are null; setting just
        /// InitialThoughtsToSave to an empty set makes this false, and CollectedReferencesToBeSaved
        /// is then empty.
        /// </summary>
        private bool SaveCompleteProject => InitialReferencesToSave == null && InitialThoughtsToSave == null && InitialProjectTasksToSave == null;

        #endregion

        #region Methods

        /// <summary>
        /// The caller owns this writer; the method neither creates nor disposes it. The lifted
        /// comparison is false for null settings, so only a set IncludeLinkedFiles value is
        /// rejected.
        /// </summary>
        public void Write(System.Xml.XmlWriterSafe w, System.Threading.CancellationToken cancellationToken, System.IProgress<PercentageAndTextProgressInfo>? progress = null)
        {
            if (_settings?.IncludeLinkedFiles > IncludeLinkedFilesType.None)
            { throw new System.InvalidOperationException("IncludeLinkedFiles may only be used for Write(filePath)"); }

            if (Compatibility == ProjectXmlExportCompatibility.Citavi4)
            {
                WritePrivateC4(w, cancellationToken, progress);
            }
            else
            {
                WritePrivate(w, cancellationToken, progress);
            }
        }

        public void Write(System.Text.StringBuilder stringBuilder, System.Threading.CancellationToken cancellationToken, System.IProgress<PercentageAndTextProgressInfo>? progress = null)
        {
            if (_settings?.IncludeLinkedFiles > IncludeLinkedFilesType.None)
            { throw new System.InvalidOperationException("IncludeLinkedFiles may only be used for Write(filePath)"); }

            // The writer is created with GetXmlWriterSettings and disposed when the method exits,
            // including on a thrown cancellation.
            using var w = System.Xml.XmlWriterSafe.Create(stringBuilder, GetXmlWriterSettings());
            if (Compatibility == ProjectXmlExportCompatibility.Citavi4)
            {
                WritePrivateC4(w, cancellationToken, progress);
            }
            else
            {
                WritePrivate(w, cancellationToken, progress);
            }
        }

        public void Write(System.IO.Stream stream, System.Threading.CancellationToken cancellationToken, System.IProgress<PercentageAndTextProgressInfo>? progress = null)
        {
            if (_settings?.IncludeLinkedFiles > IncludeLinkedFilesType.None)
            { throw new System.InvalidOperationException("IncludeLinkedFiles may only be used for Write(filePath)"); }

            // Same pattern as the StringBuilder overload, with the writer disposed on exit.
            using var w = System.Xml.XmlWriterSafe.Create(stream, GetXmlWriterSettings());
            if (Compatibility == ProjectXmlExportCompatibility.Citavi4)
            {
                WritePrivateC4(w, cancellationToken, progress);
            }
            else
            {
                WritePrivate(w, cancellationToken, progress);
            }
        }

        /// <summary>
        /// The only overload that accepts IncludeLinkedFiles, because only a file path provides a
        /// directory for the exported files.
        /// </summary>
        public void Write(string filePath, System.Threading.CancellationToken cancellationToken, System.IProgress<PercentageAndTextProgressInfo>? progress = null)
        {
            if (_settings?.IncludeLinkedFiles > IncludeLinkedFilesType.None)
            {
                // Linked files require SaveAsCloudDbXml; this overload reports the conflict as an
                // ArgumentException, unlike the InvalidOperationException in the other overloads.
                if (!_settings.SaveAsCloudDbXml)
                { throw new System.ArgumentException("IncludeLinkedFiles may only be set when SaveAsCloudDbXml is true"); }

                // Stores the directory that contains the target file in _exportDirectoryInfo.
                _exportDirectoryInfo = new System.IO.DirectoryInfo(System.IO.Path.GetDirectoryName(filePath)!);
            }

            using var w = System.Xml.XmlWriterSafe.Create(filePath, GetXmlWriterSettings());

            if (Compatibility == ProjectXmlExportCompatibility.Citavi4)
            {
                WritePrivateC4(w, cancellationToken, progress);
            }
            else
            {
                WritePrivate(w, cancellationToken, progress);
            }
        }

        private void WritePrivateC4(System.Xml.XmlWriterSafe w, System.Threading.CancellationToken cancellationToken, System.IProgress<System.Threading.Tasks.PercentageAndTextProgressInfo>? progress)
        {
            // Assigning through the property also calls ResetCollections and keeps the default
            // settings on this instance for later calls.
            if (Settings == null)
            {
                Settings = new WriteProjectDataToXmlSettings();
            }

            // With Fragment conformance, no document start is written, so the output can be
            // embedded in a larger document; the matching test near the end skips
            // WriteEndDocument.
            if (w.Settings?.ConformanceLevel != System.Xml.ConformanceLevel.Fragment)
            {
                w.WriteStartDocument();
            }

            w.WriteStartElement("CitaviExchangeData");
            w.WriteAttributeString("Version", Environment.InformationalVersion.ToString());
            if (!string.IsNullOrEmpty(Settings.ProjectName))
            {
                w.WriteAttributeString("Name", Settings.ProjectName);
            }

            if (Project.DesktopProjectConfiguration != null)
            {
                // The FilePath attribute carries the desktop configuration's ConnectionIdentifier.
                w.WriteAttributeString("FilePath", Project.DesktopProjectConfiguration.ConnectionIdentifier);
            }

            if (Project.PersistenceManager != null)
            {
                // This child element must come after all root attributes, because an XmlWriter
                // rejects attributes once element content has begun.
                w.WriteStartElement("ProjectRecordVersion");
                w.WriteValue(Project.PersistenceManager.Changeset);
                w.WriteEndElement();
            }
            if (AreCategoriesToBeSaved)
            {
                SaveCategoriesC4(w, this.Project, this.Settings);
            }
            // Settings cannot be null here because it was assigned above.
            if (Settings!.WriteProjectSettings)
            {
                SaveProjectSettingsC4(w, this.Project);
            }

            // Sections follow a fixed order: lookup entities (keywords, libraries, periodicals,
            // persons, publishers, series titles), then references, thoughts, project tasks,
            // entity links, and finally the category and keyword mappings. Progress is reported at
            // 10, 15, 20 and upward before each section.
            if (CollectedKeywordsToBeSaved?.Any() == true)
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.Keywords, 10);
                w.WriteStartElement("Keywords");
                SaveKeywordsC4(w, CollectedKeywordsToBeSaved!, Settings);
                w.WriteEndElement();
                // Cancellation is checked after each section closes; throwing leaves the root
                // element unclosed and skips Flush.
                cancellationToken.ThrowIfCancellationRequested();
            }

            if (CollectedLibrariesToBeSaved?.Any() == true)
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.Libraries, 15);
                w.WriteStartElement("Libraries");
                SaveLibrariesC4(w, CollectedLibrariesToBeSaved!, Settings);
                w.WriteEndElement();
                cancellationToken.ThrowIfCancellationRequested();
            }

            if (CollectedPeriodicalsToBeSaved?.Any() == true)
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.Periodicals, 20);
                w.WriteStartElement("Periodicals");
                SavePeriodicalsC4(w, CollectedPeriodicalsToBeSaved!, Settings);
                w.WriteEndElement();
                cancellationToken.ThrowIfCancellationRequested();
            }

            if (CollectedPersonsToBeSaved?.Any() == true)
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.Persons, 25);
                w.WriteStartElement("Persons");
                SavePersonsC4(w, CollectedPersonsToBeSaved!, Settings);
                w.WriteEndElement();
                cancellationToken.ThrowIfCancellationRequested();
            }

            if (CollectedPublishersToBeSaved?.Any() == true)
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.Publishers, 30);
                w.WriteStartElement("Publishers");
                SavePublishersC4(w, CollectedPublishersToBeSaved!, Settings);
                w.WriteEndElement();
                cancellationToken.ThrowIfCancellationRequested();
            }

            if (CollectedSeriesTitlesToBeSaved?.Any() == true)
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.SeriesTitles, 35);
                w.WriteStartElement("SeriesTitles");
                SaveSeriesTitlesC4(w, CollectedSeriesTitlesToBeSaved!, Settings);
                w.WriteEndElement();
                cancellationToken.ThrowIfCancellationRequested();
            }

            if (CollectedReferencesToBeSaved?.Any() == true)
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.References, 70);
                w.WriteStartElement("References");
                // Unlike the lookup sections, references receive the token and progress object.
                SaveReferencesC4(w, CollectedReferencesToBeSaved!, Settings, cancellationToken, progress);
                w.WriteEndElement();
                cancellationToken.ThrowIfCancellationRequested();
            }

            if (CollectedThoughtsToBeSaved?.Any() == true)
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.Thoughts, 80);
                w.WriteStartElement("Thoughts");
                SaveKnowledgeItemsC4(w, CollectedThoughtsToBeSaved!, Settings, cancellationToken, progress);
                w.WriteEndElement();
                cancellationToken.ThrowIfCancellationRequested();
            }

            // Only project-level tasks are written in this section; CollectedTaskItemsToBeSaved is
            // not used by this method.
            if (CollectedProjectTasksToBeSaved?.Any() == true)
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.TaskItems, 85);
                w.WriteStartElement("ProjectTasks");
                SaveTaskItemsC4(w, CollectedProjectTasksToBeSaved, Settings);
                w.WriteEndElement();
                cancellationToken.ThrowIfCancellationRequested();
            }

            if (CollectedEntityLinksToBeSaved.Any())
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.EntityLinks, 88);
                w.WriteStartElement("EntityLinks");
                SaveEntityLinksC4(w, CollectedEntityLinksToBeSaved, Settings);
                w.WriteEndElement();
                cancellationToken.ThrowIfCancellationRequested();
            }

            // The category mapping is written only when the categories section above was written.
            if (AreCategoriesToBeSaved && CollectedKnowledgeItemsToBeSaved.Any())
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.KnowledgeItem_Categories, 90);
                // Skips the element entirely when no collected knowledge item has categories, so
                // no empty CategoryKnowledgeItems is produced.
                if (CollectedKnowledgeItemsToBeSaved.Where(k => k._categories?.Any() == true).Any())
                {
                    w.WriteStartElement("CategoryKnowledgeItems");
                    SaveCategoryKnowledgeItemsC4(w, Project, CollectedKnowledgeItemsToBeSaved);
                    w.WriteEndElement();
                    cancellationToken.ThrowIfCancellationRequested();
                }
            }

            if (CollectedKeywordsToBeSaved.Any() && CollectedKnowledgeItemsToBeSaved.Any())
            {
                progress.ReportSafe(ZenlaNia.Resources.Entities.KnowledgeItem_Keywords, 95);
                // Requires at least one knowledge item whose keywords overlap the collected
                // keywords; otherwise KeywordKnowledgeItems is omitted.
                if (CollectedKnowledgeItemsToBeSaved.Where(k => k._keywords?.Any() == true && k._keywords.Intersect(CollectedKeywordsToBeSaved).Any()).Any())
                {
                    w.WriteStartElement("KeywordKnowledgeItems");
                    SaveKeywordKnowledgeItemsC4(w, Project, CollectedKeywordsToBeSaved, CollectedKnowledgeItemsToBeSaved);
                    w.WriteEndElement();
                    cancellationToken.ThrowIfCancellationRequested();
                }
            }

            // Closes CitaviExchangeData.
            w.WriteEndElement();

            if (w.Settings?.ConformanceLevel != System.Xml.ConformanceLevel.Fragment)
            {
                w.WriteEndDocument();
            }

            // Flushing before the final report means the caller's stream or builder holds the full
            // output when 100 percent is reported.
            w.Flush();
            progress.ReportSafe(100);
        }

        /// <summary>
        /// Recursive: a category with children gets its own nested Categories element, so parent A
        /// with child B becomes Categories/Category(A)/Categories/Category(B).
        /// </summary>
        private static void SaveCategoriesC4(System.Xml.XmlWriterSafe w, ICategoryHierarchyParent categoryParent, WriteProjectDataToXmlSettings settings)
        {
            w.WriteStartElement("Categories");
            foreach (var category in categoryParent.Categories)
            {
                w.WriteStartElement("Category");
                w.WriteAttributeString("ID", category.Id.ToString());
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(category.CreatedBy))
                    {
                        w.WriteAttributeString("CreatedBy", category.CreatedBy);
                    }

                    // DateTime.MinValue is treated as "not set" and omitted; other values are
                    // passed through TrimToSecond before writing.
                    if (category.CreatedOn > System.DateTime.MinValue)
                    {
                        w.WriteStartAttribute("CreatedOn");
                        w.WriteValue(category.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }

                    if (!string.IsNullOrEmpty(category.ModifiedBy))
                    {
                        w.WriteAttributeString("ModifiedBy", category.ModifiedBy);
                    }

                    if (category.ModifiedOn > System.DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(category.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }

                // Name must be written before the ReservedData child element, because attributes
                // cannot follow element content.
                w.WriteAttributeString("Name", category._valueData.Name);
                if (!string.IsNullOrEmpty(category._valueData.ReservedData))
                {
                    w.WriteStartElement("ReservedData");
                    // CDATA keeps ReservedData as written, without entity escaping.
                    w.WriteCData(category._valueData.ReservedData);
                    w.WriteEndElement();
                }

                if (category.HasChildren)
                {
                    SaveCategoriesC4(w, category, settings);
                }

                w.WriteEndElement();
            }

            w.WriteEndElement();
        }

        /// <summary>
        /// Walks project.AllCategories and writes a Category entry only for categories that share
        /// at least one knowledge item with the saved set. The intersection limits the listed IDs
        /// to items that are actually exported.
        /// </summary>
        private static void SaveCategoryKnowledgeItemsC4(System.Xml.XmlWriterSafe w, Project project, System.Collections.Generic.IEnumerable<KnowledgeItem> allKnowledgeItemsToBeSaved)
        {
            foreach (var category in project.AllCategories)
            {
                if (category._knowledgeItems?.Any() == true)
                {
                    var knowledgeItemsOfCategoryToBeSaved = category._knowledgeItems.Intersect(allKnowledgeItemsToBeSaved);
                    if (knowledgeItemsOfCategoryToBeSaved?.Any() == true)
                    {
                        w.WriteStartElement("Category");
                        w.WriteAttributeString("ID", category.Id.ToString());
                        // The IDs of the intersecting items are rendered through ToString with ";"
                        // as the argument.
                        w.WriteElementString("KnowledgeItemIDs", knowledgeItemsOfCategoryToBeSaved.Select(item => item.Id).ToString(";"));
                        w.WriteEndElement();
                    }
                }
            }
        }

        private static void SaveEntityLinksC4(System.Xml.XmlWriterSafe w, System.Collections.Generic.IEnumerable<EntityLink> entityLinksToBeSaved, WriteProjectDataToXmlSettings settings)
        {
            foreach (var entityLink in entityLinksToBeSaved)
            {
                // The check compares exact runtime types, so only links whose source or target is
                // exactly Annotation, Group or ImportGroup are skipped; a skipped link writes
                // nothing.
                if (entityLink._source.GetType() == typeof(Annotation) || entityLink._source.GetType() == typeof(Group) || entityLink._source.GetType() == typeof(ImportGroup) ||
                    entityLink._target.GetType() == typeof(Annotation) || entityLink._target.GetType() == typeof(Group) || entityLink._target.GetType() == typeof(ImportGroup))
                { continue;}

                w.WriteStartElement("EntityLink");
                w.WriteAttributeString("ID", entityLink.Id.ToString());
                if (settings.WriteCreationAndModificationInfo)
                {
                    if (!string.IsNullOrEmpty(entityLink.CreatedBy))
                    {
                        w.WriteAttributeString("CreatedBy", entityLink.CreatedBy);
                    }

                    if (entityLink.CreatedOn > System.DateTime.MinValue)
                    {
                        w.WriteStartAttribute("CreatedOn");
                        w.WriteValue(entityLink.CreatedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }

                    if (!string.IsNullOrEmpty(entityLink.ModifiedBy))
                    {
                        w.WriteAttributeString("ModifiedBy", entityLink.ModifiedBy);
                    }

                    if (entityLink.ModifiedOn > System.DateTime.MinValue)
                    {
                        w.WriteStartAttribute("ModifiedOn");
                        w.WriteValue(entityLink.ModifiedOn.TrimToSecond());
                        w.WriteEndAttribute();
                    }
                }

                // A relation type of None is omitted; any other value is written as its enum name.
                if (entityLink._valueData.RelationType != EntityLinkRelationType.None)
                {
                    w.WriteAttributeString("RelationType", entityLink._valueData.RelationType.ToString());
                }

                if (entityLink._source != null)
                {
                    w.WriteStartElement("ActiveEntity");
                    // Type is the runtime class name of the source entity, and ID is its Id.
                    w.WriteAttributeString("Type", entityLink._source.GetType().Name);
                    w.WriteAttributeString("ID", entityLink._source.Id.ToString());
                    if (!string.IsNullOrEmpty(entityLink._valueData.SourceData))
                    {
                        // The link's SourceData is written as the Pages attribute of the active
                        // entity.
                        w.WriteAttributeString("Pages", entityLink._valueData.SourceData);
                    }
                    w.WriteEndElement();
                }

                if (entityLink._target != null)
                {
                    w.WriteStartElement("PassiveEntity");
                    w.WriteAttributeString("Type", entityLink._target.GetType().Name);
                    w.WriteAttributeString("ID", entityLink._target.Id.ToString());
                    if (!string.IsNullOrEmpty(entityLink._valueData.TargetData))
                    {
                        // TargetData is written as the Pages attribute of the passive entity in
                        // the same way.
                        w.WriteAttributeString("Pages", entityLink._valueData.TargetData);
                    }
                    w.WriteEndElement();
                }

                // Notes are written only when WriteNotes is enabled and the text is non-empty.
                if (settings.WriteNotes && !string.IsNullOrEmpty(entityLink._valueData.Notes))
                {
                    w.WriteElementString("Notes", entityLink._valueData.Notes);
                }

                if (!string.IsNullOrEmpty(entityLink._valueData.ReservedData))
                {
                    w.WriteStartElement("ReservedData");
                    w.WriteCData(entityLink._valueData.ReservedData);
                    w.WriteEndElement();
                }

                w.WriteEndElement();
            }
        }
        #endregion
    }
}
