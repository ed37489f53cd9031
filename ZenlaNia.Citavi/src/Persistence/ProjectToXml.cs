/*
 * Works out, once and lazily, which entities of a project go into an XML export, each as its own
 * set. Settings, Compatibility and SaveCompleteProject steer every set. In whole-project mode most
 * sets take the project's collections directly. Otherwise the selection spreads outward from
 * CollectedReferencesToBeSaved and CollectedKnowledgeItemsToBeSaved, so reading one property can
 * trigger the initialisation of the sets it depends on. Each result is cached in its backing
 * field, so changing settings or the project after the first read has no effect on sets already
 * built.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Linq;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Azure;
using System.Threading;
using System.Collections.Concurrent;
using System.Web;
using ZenlaNia.WordProcessing;
using System.Data;
using System.Data.SqlTypes;
using System.Linq.Expressions;
using ZenlaNia.Pdf;

namespace ZenlaNia.Citavi.Persistence {
  public partial class ProjectToXml {
    #region Variables

    /// <summary>
    /// Backing caches for the Collected properties; each stays null until its getter first runs
    /// LazyInitializer.EnsureInitialized, then holds that result for the rest of this instance's
    /// life.
    /// </summary>
    private HashSet<Annotation> _collectedAnnotationsToBeSaved;
    private HashSet<EntityLink> _collectedEntityLinksToBeSaved;
    private HashSet<Group> _collectedGroupsToBeSaved;
    private HashSet<ImportGroup> _collectedImportGroupsToBeSaved;
    private HashSet<Keyword> _collectedKeywordsToBeSaved;
    private HashSet<KnowledgeItem> _collectedKnowledgeItemsToBeSaved;
    private HashSet<Library> _collectedLibrariesToBeSaved;
    private HashSet<Location> _collectedLocationsToBeSaved;
    private HashSet<Periodical> _collectedPeriodicalsToBeSaved;
    private HashSet<Person> _collectedPersonsToBeSaved;
    private HashSet<TaskItem> _collectedProjectTasksToBeSaved;
    private HashSet<Publisher> _collectedPublishersToBeSaved;
    private HashSet<Reference> _collectedReferencesToBeSaved;
    private HashSet<SeriesTitle> _collectedSeriesTitlesToBeSaved;
    private HashSet<TaskItem> _collectedTaskItemsToBeSaved;
    private HashSet<KnowledgeItem> _collectedThoughtsToBeSaved;
    /// <summary>
    /// Preset selections; of these, only _initialProjectTasksToSave is consulted here, by
    /// CollectedProjectTasksToBeSaved in partial mode.
    /// </summary>
    private HashSet<Reference> _initialReferencesToSave;
    private HashSet<TaskItem> _initialProjectTasksToSave;
    private HashSet<KnowledgeItem> _initialThoughtsToSave;
    private DirectoryInfo _exportDirectoryInfo;
    private WriteProjectDataToXmlSettings _settings;
    #endregion

    #region Properties

    ///<summary>
    ///  Gets annotations to be saved.
    ///</summary>
    public HashSet<Annotation> CollectedAnnotationsToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedAnnotationsToBeSaved, () =>
        {
          // The checks use "== false", so a null Settings never suppresses anything; only an
          // explicit false does. Versions below Citavi51 get no annotations at all.
          if (Compatibility < ProjectXmlExportCompatibility.Citavi51 || Settings?.WriteAnnotations == false)
            return new HashSet<Annotation>();

          // Keeps PDF abstract and table-of-contents annotations: a link's source must be a
          // Reference and its target an Annotation. Both the annotation's Location and that
          // reference must already be in their collected sets, so annotations never outlive a
          // dropped location or reference.
          var collectedAnnotationsFromReferences = Settings?.SaveReferenceContent == false ? Enumerable.Empty<Annotation>() : Project.EntityLinks.Where(el => el.Indication.Equals("PdfAbstract", StringComparison.Ordinal) || el.Indication.Equals("PdfTableOfContents", StringComparison.Ordinal)).Select(el => new {el = el, an = el.Target as Annotation}).Select(a => new {a, r = a.el.Source as Reference}).Where(a => a.a.an != null && a.r != null && CollectedLocationsToBeSaved.Contains(a.a.an.Location) && CollectedReferencesToBeSaved.Contains(a.r)).Select(a => a.a.an);
          // Quotation annotations: the source must be a knowledge item that does not mirror a
          // reference property, has a Reference, and is either a text item with a quotation type
          // or a file item. It must also be in CollectedKnowledgeItemsToBeSaved, and the
          // annotation's location must be collected.
          var collectedAnnotationsFromQuotations = Settings?.SaveReferenceQuotations == false ? Enumerable.Empty<Annotation>() : Project.EntityLinks.Where(el => el.Indication == "PdfKnowledgeItem").Select(el => new {el = el, an = el.Target as Annotation}).Select(a => new {a, ki = a.el.Source as KnowledgeItem}).Where(a => a.a.an != null && a.ki != null && a.ki.MirrorsReferencePropertyId == ReferencePropertyId.None && (a.ki.KnowledgeItemType == KnowledgeItemType.Text && a.ki.QuotationType != QuotationType.None || a.ki.KnowledgeItemType == KnowledgeItemType.File) && a.ki.Reference != null && CollectedLocationsToBeSaved.Contains(a.a.an.Location) && CollectedKnowledgeItemsToBeSaved.Contains(a.ki)).Select(a => a.a.an);
          // Task annotations follow the same pattern, keyed on the task being in
          // CollectedTaskItemsToBeSaved.
          var collectedAnnotationsFromTasks = Settings?.SaveReferenceTasks == false ? Enumerable.Empty<Annotation>() : Project.EntityLinks.Where(el => el.Indication == "PdfTaskItem").Select(el => new {el = el, an = el.Target as Annotation}).Select(a => new {a, ti = a.el.Source as TaskItem}).Where(a => a.a.an != null && a.ti != null && CollectedLocationsToBeSaved.Contains(a.a.an.Location) && CollectedTaskItemsToBeSaved.Contains(a.ti)).Select(a => a.a.an);

          // Each source is de-duplicated on its own; an annotation reached from two sources is
          // still merged when the HashSet is built below.
          IEnumerable<Annotation> collectedAnnotations = collectedAnnotationsFromReferences.Distinct();
          collectedAnnotations = collectedAnnotations.Concat(collectedAnnotationsFromQuotations.Distinct());
          collectedAnnotations = collectedAnnotations.Concat(collectedAnnotationsFromTasks.Distinct());

          // The three queries are deferred, so they only run here, and this is where the location,
          // reference, knowledge-item and task sets get initialised if they were not already.
          return new HashSet<Annotation>(collectedAnnotations);
        });
      }

    }

    ///<summary>
    ///  Gets entity links to be saved.
    ///</summary>
    public HashSet<EntityLink> CollectedEntityLinksToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedEntityLinksToBeSaved, () =>
        {
          var list = new HashSet<EntityLink>();

          foreach (var entityLink in Project.EntityLinks)
          {
            // Links with a missing end are dropped before any other test.
            if (entityLink.Source == null || entityLink.Target == null)
              continue;

            // Citavi45 output keeps only plain links, those with a null, empty or "ReferenceLink"
            // indication.
            if (Compatibility == ProjectXmlExportCompatibility.Citavi45)
            {
              switch (entityLink.Indication)
              {
                case null:
                case "":
                case "ReferenceLink":
                  break;
                default:
                  continue; // skip all unknown links
              }
            }

            // Turning off WriteEntityLinks drops exactly those plain links but keeps typed ones
            // such as PDF links. Combined with Citavi45, every link is skipped: the step above
            // keeps only plain links and this step removes them.
            if (Settings?.WriteEntityLinks == false && (entityLink.Indication == null || entityLink.Indication == "" || entityLink.Indication == "ReferenceLink"))
              continue;

            // Both ends must pass CheckEntityIsSaved, so a link is written only when source and
            // target are written as well.
            if (!CheckEntityIsSaved(entityLink.Source) || !CheckEntityIsSaved(entityLink.Target))
              continue;

            list.Add(entityLink);
          }

          return list;
        });
      }
    }


    ///<summary>
    ///  Gets groups to be saved.
    ///</summary>
    public HashSet<Group> CollectedGroupsToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedGroupsToBeSaved, () =>
        {
          // Groups require Citavi51 or later, and are dropped when WriteGroups is explicitly
          // false.
          if (Settings?.WriteGroups == false || Compatibility < ProjectXmlExportCompatibility.Citavi51)
            return new HashSet<Group>();

          if (SaveCompleteProject)
          {
            // AutoSort is switched on with notifications suspended and resumed without a UI
            // refresh. This permanently changes the project's collection setting, not just the
            // exported copy.
            if (!Project.Groups.AutoSort)
            {
              Project.Groups.SuspendNotification();
              Project.Groups.AutoSort = true;
              Project.Groups.ResumeNotification(refreshUi: false);
            }

            return new HashSet<Group>(Project.Groups);
          }

          // Partial mode unions the groups of collected references and collected knowledge items,
          // then orders them by FullName.
          var collectedGroups = CollectedReferencesToBeSaved.
            SelectMany(r => r.Groups,
            (r, c) => c).Concat(
            CollectedKnowledgeItemsToBeSaved.
            SelectMany(i => i.Groups,
            (i, c) => c)).Distinct();

          return new HashSet<Group>(collectedGroups.OrderBy(c => c.FullName));
        });
      }
    }

    ///<summary>
    ///  Gets import groups to be saved.
    ///</summary>
    public HashSet<ImportGroup> CollectedImportGroupsToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedImportGroupsToBeSaved, () =>
        {
          if (Settings?.WriteImportGroups == false || Compatibility < ProjectXmlExportCompatibility.Citavi51)
            return new HashSet<ImportGroup>();

          if (SaveCompleteProject)
          {
            if (!Project.ImportGroups.AutoSort)
            {
              Project.ImportGroups.SuspendNotification();
              Project.ImportGroups.AutoSort = true;
              Project.ImportGroups.ResumeNotification(refreshUi: false);
            }

            return new HashSet<ImportGroup>(Project.ImportGroups);
          }

          // Pairs every collected reference with every import group and keeps the groups that
          // contain it. The work is roughly references × import groups membership checks, for
          // example 200 references and 50 groups give 10,000 checks.
          var collectedReferences = CollectedReferencesToBeSaved.
            SelectMany(reference => Project.ImportGroups,
            (reference, importGroup) => new { reference, importGroup }).
            Where(a => a.importGroup.References.Contains(a.reference)).
            Select(a => a.importGroup).Distinct();

          // Import groups are ordered newest first by CreatedOn, unlike the name ordering used
          // elsewhere.
          return new HashSet<ImportGroup>(collectedReferences.OrderByDescending(i => i.CreatedOn));
        });
      }
    }

    ///<summary>
    ///  Gets keywords to be saved.
    ///</summary>
    public HashSet<Keyword> CollectedKeywordsToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedKeywordsToBeSaved, () =>
        {
          // Unlike groups, keywords have no version gate; only an explicit WriteKeywords of false
          // empties them.
          if (Settings?.WriteKeywords == false)
            return new HashSet<Keyword>();

          if (SaveCompleteProject)
          {
            if (!Project.Keywords.AutoSort)
            {
              Project.Keywords.SuspendNotification();
              Project.Keywords.AutoSort = true;
              Project.Keywords.ResumeNotification(refreshUi: false);
            }

            return new HashSet<Keyword>(Project.Keywords);
          }
          var collectedKeywords = CollectedReferencesToBeSaved.
            SelectMany(r => r.Keywords,
            (r, k) => k).Concat(
            CollectedKnowledgeItemsToBeSaved.
            SelectMany(i => i.Keywords,
            (i, k) => k)).Distinct();

          return new HashSet<Keyword>(collectedKeywords.OrderBy(k => k.FullName));
        });
      }
    }

    ///<summary>
    ///  Gets thoughts and quotations to be saved.
    ///</summary>
    public HashSet<KnowledgeItem> CollectedKnowledgeItemsToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedKnowledgeItemsToBeSaved, () =>
        {
          // Thoughts come first and are added without any of the filters below.
          var collectedQuotations = CollectedThoughtsToBeSaved;
          // Three cases: quotations disabled gives none; whole-project mode takes every knowledge
          // item that has a Reference; partial mode takes the quotations of the collected
          // references.
          var knowledgeItems = Settings?.SaveReferenceQuotations == false ? Enumerable.Empty<KnowledgeItem>() : SaveCompleteProject ? Project.AllKnowledgeItems.Where(ki => ki.Reference != null) : CollectedReferencesToBeSaved.SelectMany(r => r.Quotations, (r, q) => q);
          // Each quotation must match the linked-resource status of its address. Below Citavi51,
          // reference-property items and highlights are also excluded. Only this quotation part is
          // ordered, by Reference then QuotationIndex, and it follows the thoughts.
          var collectedKnowledgeItems =
            collectedQuotations.Concat(
            knowledgeItems.Where(q =>
              MatchesLinkedResourceStatus(q._address) &&
              (Compatibility >= ProjectXmlExportCompatibility.Citavi51 ||  // Thoughts do not follow the rule of quotations.
              (q.KnowledgeItemType != KnowledgeItemType.ReferenceProperty &&
              q.QuotationType != QuotationType.Highlight))).OrderBy(q => q.Reference).ThenBy(q => q.QuotationIndex));

          return new HashSet<KnowledgeItem>(collectedKnowledgeItems);
        });
      }
    }

    ///<summary>
    ///  Gets libraries to be saved.
    ///</summary>
    public HashSet<Library> CollectedLibrariesToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedLibrariesToBeSaved, () =>
        {
          // Libraries and locations are both tied to SaveReferenceLocations.
          if (Settings?.SaveReferenceLocations == false)
            return new HashSet<Library>();

          // Whole-project mode returns the project's libraries as they are, without the AutoSort
          // step used for other collections.
          if (SaveCompleteProject)
            return new HashSet<Library>(Project.Libraries);

          // Only library-type locations with a non-null Library contribute; the results are
          // ordered by Priority, then FullName.
          var collectedLibraries = CollectedReferencesToBeSaved.
            SelectMany(r => r.Locations, (r, l) => new { r, l }).
            Where(a => a.l.LocationType == LocationType.Library && a.l.Library != null).
            Select(a => a.l.Library).Distinct().OrderBy(library => library.Priority).
            ThenBy(library => library.FullName);
          return new HashSet<Library>(collectedLibraries);
        });
      }
    }

    ///<summary>
    ///  Gets locations to be saved.
    ///</summary>
    public HashSet<Location> CollectedLocationsToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedLocationsToBeSaved, () =>
        {
          if (Settings?.SaveReferenceLocations == false)
            return new HashSet<Location>();

          // Whole-project mode uses every location in the project, partial mode only the locations
          // of collected references. The linked-resource status filter applies in both cases, and
          // CollectedAnnotationsToBeSaved relies on this set.
          var collectedLocations = !SaveCompleteProject ? CollectedReferencesToBeSaved.SelectMany(r => r.Locations, (r, l) => l) : Project.AllLocations;

          return new HashSet<Location>(collectedLocations.Where(l => MatchesLinkedResourceStatus(l._address)));
        });
      }
    }

    ///<summary>
    ///  Gets periodicals to be saved.
    ///</summary>
    public HashSet<Periodical> CollectedPeriodicalsToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedPeriodicalsToBeSaved, () =>
        {
          if (SaveCompleteProject)
          {
            if (!Project.Periodicals.AutoSort)
            {
              Project.Periodicals.SuspendNotification();
              Project.Periodicals.AutoSort = true;
              Project.Periodicals.ResumeNotification(refreshUi: false);
            }

            return new HashSet<Periodical>(Project.Periodicals);
          }

          // References without a periodical are skipped before de-duplication.
          var collectedPeriodicals = CollectedReferencesToBeSaved.Where(r => r.Periodical != null).Select(r => r.Periodical).Distinct();

          return new HashSet<Periodical>(collectedPeriodicals.OrderBy(periodical => periodical.FullName));
        });
      }
    }

    ///<summary>
    ///  Gets persons to be saved.
    ///</summary>
    public HashSet<Person> CollectedPersonsToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedPersonsToBeSaved, () =>
        {
          if (SaveCompleteProject)
          {
            if (!Project.Persons.AutoSort)
            {
              Project.Persons.SuspendNotification();
              Project.Persons.AutoSort = true;
              Project.Persons.ResumeNotification(refreshUi: false);
            }

            return new HashSet<Person>(Project.Persons);
          }

          // Collects persons from all six roles on each collected reference plus the editors of
          // any series title, de-duplicates across roles, and orders them by resolved sort name.
          var collectedPersons = CollectedReferencesToBeSaved.SelectMany(r => r.Authors, (r, a) => a).
            Concat(CollectedReferencesToBeSaved.SelectMany(r => r.Collaborators, (r, c) => c)).
            Concat(CollectedReferencesToBeSaved.SelectMany(r => r.Editors, (r, e) => e)).
            Concat(CollectedReferencesToBeSaved.SelectMany(r => r.Organizations, (r, o) => o)).
            Concat(CollectedReferencesToBeSaved.SelectMany(r => r.OthersInvolved, (r, i) => i)).
            Concat(CollectedReferencesToBeSaved.SelectMany(r => r.Translators, (r, t) => t)).
            Concat(CollectedReferencesToBeSaved.Where(r => r.SeriesTitle != null).SelectMany(r => r.SeriesTitle.Editors, (r, e) => e)).Distinct();

          return new HashSet<Person>(collectedPersons.OrderBy(person => person.GetFullNameForSortingResolved()));
        });
      }
    }

    ///<summary>
    ///  Gets all project tasks to be saved
    ///</summary>
    public HashSet<TaskItem> CollectedProjectTasksToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedProjectTasksToBeSaved, () =>
        {
          if (Settings?.WriteProjectTasks == false)
            return new HashSet<TaskItem>();

          // Partial mode exports only preset project tasks. The backing field is tested rather
          // than the property, so nothing is read from InitialProjectTasksToSave when no preset
          // was given; the result is then an empty set.
          if (!SaveCompleteProject)
          {
            if (_initialProjectTasksToSave != null)
              return InitialProjectTasksToSave;

            return new HashSet<TaskItem>();
          }

          return new HashSet<TaskItem>(Project.Tasks);
        });
      }
    }

    ///<summary>
    ///  Gets publishers to be saved.
    ///</summary>
    public HashSet<Publisher> CollectedPublishersToBeSaved
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _collectedPublishersToBeSaved, () =>
        {
          if (SaveCompleteProject)
          {
            if (!Project.Publishers.AutoSort)
            {
              Project.Publishers.SuspendNotification();
              Project.Publishers.AutoSort = true;
              Project.Publishers.ResumeNotification(refreshUi: false);
            }

            return new HashSet<Publisher>(Project.Publishers);
          }

          // Publishers from all collected references are de-duplicated and ordered by FullName.
          var collectedPublishers = CollectedReferencesToBeSaved.
            SelectMany(r => r.Publishers, (r, p) => p).Distinct();

          return new HashSet<Publisher>(collectedPublishers.OrderBy(publisher => publisher.FullName));
        });
      }
    }
    #endregion
  }
}
