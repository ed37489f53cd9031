/*
 * Keeps the Word citation placeholders of one publication, ordered by each placeholder's
 * IndexForSorting, and moves them between Word field codes and in-memory objects. Load reads each
 * field's Base64 JSON code and deserializes a placeholder. It then resolves each entry's reference
 * against the lookup project, using the static PopulateReferenceFromOnlineJson helpers to fill in
 * missing reference data, parents, periodicals, series titles, persons and publishers from the raw
 * JSON. Save and SaveAsJson go the other way, serializing dirty placeholders; Save writes the new
 * field codes to Word in batches through a macro. Add creates new placeholders on a Word range,
 * and SplitWordPlaceholder turns one multi-entry placeholder into one placeholder per entry.
 * Notifications can be held back between SuspendEvents and ResumeEvents, and removing a
 * placeholder disposes it and unlinks its associated partner.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Citavi.WordAddIn.Interop;

namespace ZenlaNia.Citavi.Citations
{
    /// <summary>
    /// Ordering rule for the items: ascending by IndexForSorting. FindInsertIndex keeps it when one
    /// item is added, and RefreshSorting restores it after bulk loads that append in field order.
    /// </summary>
    public class WordPlaceholderCollection
        : ObservableCollection<WordPlaceholder>
    {
        /// <summary>
        /// JSON key read for the abbreviation of persons, periodicals and series titles when
        /// reference data is rebuilt from JSON.
        /// </summary>
        private const string ABBREVIATION_KEY = "Abbreviation";

        /// <summary>
        /// Runs for every change, including the Move calls made by RefreshSorting. Only Remove
        /// triggers the cleanup below; every action, Remove included, then goes on to the
        /// suspension check.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Only the items in OldItems are handled, so the cleanup runs once for each
            // placeholder that was removed.
            if (e.Action == NotifyCollectionChangedAction.Remove)
                // Release references/entities in collection
                foreach (WordPlaceholder placeholder in e.OldItems)
                {
                    // A removed placeholder may be paired with another one through its tag. The
                    // partner's back-link is cleared so that it no longer names a tag that has
                    // left the collection.
                    if (!string.IsNullOrEmpty(placeholder.AssociateWithPlaceholderTag))
                    {
                        // The removed item is already out of the collection, so FindTag can only
                        // return the partner or null.
                        WordPlaceholder associatedPlaceholder = FindTag(placeholder.AssociateWithPlaceholderTag);
                        if (associatedPlaceholder != null)
                            associatedPlaceholder.AssociateWithPlaceholderTag = null;
                    }
                    // Each removed placeholder is disposed here, after its partner link has been
                    // cleared.
                    placeholder.Dispose();
                }
            // While events are suspended, notifications are queued rather than raised. Once more
            // than ten are queued, later ones are dropped. ResumeEvents then sees a count above
            // ten and raises one Reset instead of replaying them.
            if (EventsSuspended)
            {
                if (_notificationQueue.Count > 10)
                    return;
                _notificationQueue.Enqueue(e);
            }
            else base.OnCollectionChanged(e);
        }
        /// <summary>
        /// Filled only while EventsSuspended is true. It holds at most eleven events, because
        /// queuing stops once the count passes ten.
        /// </summary>
        private readonly Queue<NotifyCollectionChangedEventArgs> _notificationQueue = new Queue<NotifyCollectionChangedEventArgs>();

        /// <summary>
        /// The publication is fixed for the collection's lifetime, and Add rejects any placeholder
        /// whose WordPublication differs from it.
        /// </summary>
        public WordPlaceholderCollection(WordPublication publication)
        {
            this.Publication = publication;
        }

        /// <summary>
        /// Switched on by SuspendEvents and off by ResumeEvents; OnCollectionChanged reads it to
        /// decide between queuing and raising.
        /// </summary>
        private bool EventsSuspended { get; set; } = false;

        public WordPublication Publication { get; private set; }

        /// <summary>
        /// Inserts an existing placeholder at its sorted position. It rejects null, a placeholder
        /// of another publication, and a placeholder that is already present according to Contains.
        /// </summary>
        public void Add(WordPlaceholder placeholder)
        {
            if (placeholder == null)
                throw new ArgumentNullException("item");
            if (placeholder.WordPublication != Publication)
                throw new ArgumentException("This entry belongs to a different publication. You cannot insert it into this collection.");
            if (Contains(placeholder))
                throw new ArgumentException("Cannot insert the same entry twice.");

            // FindInsertIndex yields a value from 0 to Count, and Insert at Count appends, so the
            // ascending IndexForSorting order holds afterwards.
            int insetIndex = FindInsertIndex(placeholder);

            if (insetIndex < 0)
                base.Add(placeholder);
            else
                Insert(insetIndex, placeholder);
        }

        /// <summary>
        /// Creates a placeholder field in Word at the given range and wraps it in a WordPlaceholder
        /// with the given references and citation options. It links the new placeholder to another
        /// one when a tag is passed and inserts it in sorted position. Returns null when Word gives
        /// no field and no bridge error was recorded, and throws when one was.
        /// </summary>
        public WordPlaceholder Add(Microsoft.Office.Interop.Word.Range range, List<Reference> references, PlaceholderParameters placeholderParameters, string associateWithPlaceholderTag)
        {
            WordField wordField = DocumentUtility.AddCitaviPlaceholderField(this.Publication.Document, range, "ADDIN CITAVI.PLACEHOLDER ");

            // A null field together with a recorded VBA bridge exception is a hard failure. A null
            // field without one only yields null to the caller.
            if (wordField == null && VBABridge.LastException != null)
                throw new Exception(VBABridge.LastException.ToString());

            if (wordField == null)
                return null;

            // A fresh GUID per call makes the tag unique among placeholders created here.
            Guid phGuid = Guid.NewGuid();

            // A field that reports the enum's default story type takes the story type of the range
            // it was inserted into.
            if (wordField.StoryType == default(Microsoft.Office.Interop.Word.WdStoryType))
                wordField.StoryType = range.StoryType;

            // The same tag is written to both the content control and the field. Load later takes
            // the field's Tag as the placeholder's Tag.
            string phTag = "CitaviPlaceholder#" + phGuid.ToString();


            // Both checks run before any text or tag is written, so a field lacking a result or a
            // content control fails before these writes.
            if (wordField.Result == null)
                throw new NullReferenceException("Field.Result is null");

            if (wordField.Result.ParentContentControl == null)
                throw new NullReferenceException("Field.Result.ParentContentControl is null");


            // Whatever text the new field's result holds is replaced by a single space.
            wordField.Result.Text = " ";
            wordField.Result.ParentContentControl.Tag = phTag;
            wordField.Tag = phTag;

            WordPlaceholder phCollectionPlaceholder = new WordPlaceholder(this.Publication, wordField);
            // The association is two-way. The new placeholder points at the given tag, and if a
            // placeholder with that tag is in the collection, it is pointed back at the new one. A
            // tag that is not found still leaves the one-way link.
            if (!string.IsNullOrEmpty(associateWithPlaceholderTag))
            {
                phCollectionPlaceholder.AssociateWithPlaceholderTag = associateWithPlaceholderTag;
                WordPlaceholder theOtherPlaceholder = FindTag(associateWithPlaceholderTag);
                if (theOtherPlaceholder != null)
                {
                    theOtherPlaceholder.AssociateWithPlaceholderTag = phCollectionPlaceholder.Tag;
                }
            }
            phCollectionPlaceholder.AssociateWithPlaceholderTag = associateWithPlaceholderTag;
            // A null list leaves the placeholder without entries, so the options loop below has
            // nothing to iterate.
            if (references != null)
                phCollectionPlaceholder.Entries.AddRange(references);

            // Derives the standard prefix and suffix flags from whether custom text was given and
            // writes them back into the caller's parameters object, then copies the options onto
            // every entry.
            if (placeholderParameters != null)
            {
                placeholderParameters.UseStandardSuffix = String.IsNullOrEmpty(placeholderParameters.Suffix);
                placeholderParameters.UseStandardPrefix = String.IsNullOrEmpty(placeholderParameters.Prefix);
                // i counts entries so that the prefix goes only to the first entry and the suffix
                // only to the last; with a single reference, both land on it.
                int i = 0;
                foreach (WordPlaceholderEntry placeholderEntry in phCollectionPlaceholder.Entries)
                {
                    placeholderEntry.BibOnly = placeholderParameters.BibOnly;
                    placeholderEntry.NoBib = placeholderParameters.NoBib;
                    placeholderEntry.NoPar = placeholderParameters.NoPar;
                    placeholderEntry.PageRange = placeholderParameters.PageRange;
                    placeholderEntry.Option1 = placeholderParameters.Option1;
                    placeholderEntry.Option2 = placeholderParameters.Option2;
                    placeholderEntry.Option3 = placeholderParameters.Option3;

                    // only set the Prefix and UseStandardPrefix for the first reference
                    if (i == 0)
                    {
                        placeholderEntry.Prefix = placeholderParameters.Prefix;
                        placeholderEntry.UseStandardPrefix = placeholderParameters.UseStandardPrefix;
                    }
                    else
                    {
                        placeholderEntry.UseStandardPrefix = true;
                    }

                    placeholderEntry.PageRange = placeholderParameters.PageRange;
                    placeholderEntry.PersonOnly = placeholderParameters.PersonOnly;
                    placeholderEntry.RuleSetOverride = placeholderParameters.RuleSetOverride;

                    // only set the Suffix and UseStandardPrefix for the last reference
                    if (i == references.Count - 1)
                    {
                        placeholderEntry.Suffix = placeholderParameters.Suffix;
                        placeholderEntry.UseStandardSuffix = placeholderParameters.UseStandardSuffix;
                    }
                    else
                    {
                        placeholderEntry.UseStandardSuffix = true;
                    }

                    // If one of the entries in a placeholder has a custom prefix or suffix, the prefix and suffix options 
                    // have effect on the whole placeholder
                    if (!(placeholderParameters.UseStandardPrefix && placeholderParameters.UseStandardSuffix))
                    {
                        // Example: three references, Prefix "see" and an empty Suffix.
                        // UseStandardPrefix is false and UseStandardSuffix is true. The first
                        // entry gets "see", the other entries get no prefix, and the last entry
                        // gets the empty suffix. Because the two flags are not both true, every
                        // entry ends with both UseStandardPrefix and UseStandardSuffix false.
                        placeholderEntry.UseStandardSuffix = false;
                        placeholderEntry.UseStandardPrefix = false;
                    }

                    placeholderEntry.QuotationType = placeholderParameters.QuotationType;
                    placeholderEntry.YearOnly = placeholderParameters.YearOnly;
                    i++;

                    // Each entry is checked against its placeholder only after all of its options
                    // are set.
                    phCollectionPlaceholder.ValidatePlaceholderParamters(placeholderEntry);
                }

            }

            // Marked dirty so that the next Save writes its field code; Add then places it in
            // sorted order.
            phCollectionPlaceholder.IsDirty = true;
            Add(phCollectionPlaceholder);

            return phCollectionPlaceholder;
        }

        /// <summary>
        /// Hands the prepared citations to the Word macro in a single call.
        /// </summary>
        internal void Emit(List<WordPlaceholderCitation> list)
        {
            // An empty list never reaches the macro.
            if (list.Count == 0)
                return;

            // A false result throws only if the bridge recorded an exception; otherwise it is
            // ignored and the method returns normally.
            if (!DocumentUtility.RunMacro<bool>(Publication.Document, WordMacro.EmitPlaceholders, list.ToArray()))
            {
                if (VBABridge.LastException != null)
                    throw new Exception(VBABridge.LastException.ToString());
            }
        }

        /// <summary>
        /// Linear search that returns the first placeholder whose Tag equals the given tag, or null
        /// when none does.
        /// </summary>
        public WordPlaceholder FindTag(string tag)
        {
            return this.FirstOrDefault(item => item.Tag == tag);
        }

        /// <summary>
        /// Returns the position of the first item whose IndexForSorting is at least the new one's,
        /// so a new placeholder goes before items with an equal index. Example: for indices 1.0,
        /// 3.0, 5.0, a new 3.0 gives position 1 and a new 6.0 gives Count, which appends.
        /// </summary>
        private int FindInsertIndex(WordPlaceholder placeholder)
        {
            double idx = placeholder.IndexForSorting;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].IndexForSorting >= idx)
                    return i;
            }
            return Count;
        }

        /// <summary>
        /// Searches the placeholders in collection order and each placeholder's entries in entry
        /// order, and returns the first entry with the reference id, or null.
        /// </summary>
        public PlaceholderEntry GetFirstPlaceholderEntryByReferenceId(Guid referenceId)
        {
            return
                (from placeholder
                    in this
                from entry
                    in placeholder.Entries
                where entry.ReferenceId == referenceId
                select entry)
            .FirstOrDefault();
        }

        public WordPlaceholder GetPlaceholderFromKnowledgeItemId(Guid id)
        {
            // Flattens all entries and takes the first one associated with the knowledge item id.
            WordPlaceholderEntry phEntry = this.SelectMany(i => i.Entries).FirstOrDefault(i => i.AssociateWithKnowledgeItemId == id);

            // Returns that entry's owning placeholder, or null when no entry matches.
            return phEntry?.WordPlaceholder;
        }

        /// <summary>
        /// Loads from the field collection's inner list through the overload below.
        /// </summary>
        internal IEnumerable<WordPlaceholder> Load(WordFieldCollection list)
        {
            return Load(list.InnerList);
        }

        /// <summary>
        /// Turns Word fields into placeholders appended to the collection and returns those added
        /// by this call. Every field with a non-empty code yields a placeholder. When its code
        /// cannot be decoded or deserialized, an empty placeholder bound to the field is added
        /// instead. After the loop, the references of all entries in the whole collection are
        /// pushed to the publication, and the collection is re-sorted.
        /// </summary>
        internal IEnumerable<WordPlaceholder> Load(IEnumerable<WordField> fields)
        {
            List<WordPlaceholder> addedPlaceholders = new List<WordPlaceholder>();

            // To ensure that the tags are unique, first fill a list of used tags.
            HashSet<string> usedTags = new HashSet<string>();

            ClonePool.Reset();

            foreach (WordField wordField in fields)
            {
                // A field with no code is skipped with a trace and gets no placeholder.
                if (string.IsNullOrEmpty(wordField.Code))
                {
                    ZenlaNia.ApplicationInsights.Telemetry.TrackTrace("FieldCode is null: " + wordField.Tag);
                    continue;
                }

                string jsonCode = null;

                try
                {
                    // Takes the text between "ADDIN CitaviPlaceholder{" and the first following
                    // "}", which is the form Save writes, and Base64-decodes it. A code without
                    // that pattern gives an empty string to decode. A decoding exception is
                    // tracked and leaves jsonCode null.
                    jsonCode = StringUtility.DecodeFrom64(Regex.Match(wordField.Code, "ADDIN CitaviPlaceholder\\{(?<JSON>.+?)\\}").Groups["JSON"].Value);
                }
                catch (Exception exception)
                {
                    Telemetry.TrackException(exception);
                }

                // Without JSON, the field gets a placeholder holding no deserialized data,
                // appended in field order.
                if (string.IsNullOrEmpty(jsonCode))
                {
                    WordPlaceholder placeholder = new WordPlaceholder(this.Publication, wordField);
                    Insert(Count, placeholder);
                    addedPlaceholders.Add(placeholder);
                    ZenlaNia.ApplicationInsights.Telemetry.TrackTrace("FieldCode-Match is empty: " + wordField.Tag);
                    continue;
                }

                try
                {
                    JsonSerializerSettings jsonSettings = new JsonSerializerSettings();
                    // Deserialization errors go to the contract exception handler. Anything that
                    // still throws lands in the catch below.
                    jsonSettings.Error = WordPlaceholderContractExceptionHandler.Validate;

                    // Deserialize the placeholder
                    WordPlaceholder placeholderInstance = CitaviJsonConvert.DeserializeObject<WordPlaceholder>(jsonCode
                        , jsonSettings
                        , CitaviEntityCloneOption.RetainOriginalId
                        , CitaviSerializationContextType.WordPlaceholder
                    );

                    // A second, untyped parse of the same JSON feeds
                    // PopulateReferenceFromOnlineJson. If this parse fails, jObject stays null and
                    // that step returns at once.
                    JObject jObject = null;
                    try
                    {
                        jObject = JObject.Parse(jsonCode);
                    }
                    catch { /* no Op */ }

                    // For each entry, the code first tries a reference already in the lookup
                    // project by the entry's id or static id, then by the embedded reference's
                    // static ids. Failing that, it keeps the embedded reference, fills it from the
                    // JSON and looks for a match by PubMedId, by DOI plus title, or by ISBN plus
                    // title.
                    foreach (WordPlaceholderEntry entry in placeholderInstance.Entries)
                    {
                        // Restores the link from the entry to its placeholder, which
                        // deserialization does not set here.
                        entry.WordPlaceholder = placeholderInstance;

                        // if the reference already exists, replace it with the existing one.
                        Reference referenceInProject = this.Publication.LookupProject.References.FindIdOrStaticId(entry.ReferenceId);

                        // The static-id scan runs only when the entry's own id found nothing and
                        // an embedded reference exists to supply static ids; it stops at the first
                        // hit.
                        if (referenceInProject == null && entry.Reference != null)
                        {
                            // if the reference was not found, check if was saved to the document with a different reference id
                            foreach (Guid staticId in entry.Reference.StaticIds)
                            {
                                referenceInProject = this.Publication.LookupProject.References.FindIdOrStaticId(staticId);
                                if (referenceInProject != null)
                                    break;
                            }
                        }

                        if (referenceInProject != null)
                        {
                            // if the reference was resolved then just reset it. 
                            // The preserved mapping in the json possibly points to the wrong reference
                            var entryReferenceId = entry.ReferenceId; // keep the entry reference id to not overwrite it. In some cases the found reference has another reference id.
                            entry.Reference = referenceInProject;
                            entry.ReferenceId = entryReferenceId;
                            continue;
                        }

                        // Reached only when no existing reference was found.
                        if (entry.Reference != null)
                        {
                            // The embedded reference is attached to the publication's own project,
                            // not to the lookup project, before it is initialized and filled.
                            entry.Reference.SetProject(this.Publication.Project);

                            // Initialize the reference to populate missed properties like the reference type specific fields
                            entry.Reference.BeginInitialize();
                            entry.Reference.EndInitialize();

                            // Fills the fields the deserialized reference lacks from the matching
                            // entry in the raw JSON. Without a matching entry, nothing changes.
                            PopulateReferenceFromOnlineJson(
                                entry.Reference,
                                jObject,
                                entry.ReferenceId,
                                this.Publication.LookupProject);

                            // if the reference is not in the project, create a new one
                            Reference reference = entry.Reference;

                            // Null means no identifier was tried yet. Each later test runs only
                            // while no candidate has been found.
                            IEnumerable<Reference> foundReferences = null;

                            // Identify references by PubMedId if exists
                            if (!string.IsNullOrEmpty(reference.PubMedId))
                            {
                                // A PubMedId match alone is enough here, while the DOI and ISBN
                                // tests below also require an equal Title. foundReferences is a
                                // lazy query, so every Any or First call re-runs it against the
                                // lookup project.
                                foundReferences = this.Publication.LookupProject.References.Where(r1 => r1.PubMedId == reference.PubMedId);
                            }

                            // Identify references by DOI if exists
                            if (foundReferences == null || !foundReferences.Any())
                            {
                                if (!string.IsNullOrEmpty(reference.Doi))
                                {
                                    // Example: the same DOI with a different Title is not a match,
                                    // and the ISBN test is tried next.
                                    foundReferences = this.Publication.LookupProject.References.Where(r1 => r1.Doi == reference.Doi && r1.Title == reference.Title);
                                }
                            }

                            // Identify references by ISBN if exists
                            if (foundReferences == null || !foundReferences.Any())
                            {
                                if (!string.IsNullOrEmpty((string)reference.Isbn))
                                {
                                    foundReferences = this.Publication.LookupProject.References.Where(r1 => (string)r1.Isbn == (string)reference.Isbn && r1.Title == reference.Title);
                                }
                            }

                            // If a reference was found remap it otherwise leave the deserialized one
                            if (foundReferences != null && foundReferences.Any())
                                entry.Reference = foundReferences.First();
                        }
                        else
                        {
                            // reference is unavailable
                            entry.HasTemporaryReference = true;
                        }

                    }

                    // Binds the deserialized placeholder to this publication and to the actual
                    // Word field, replacing whatever the JSON held for them.
                    placeholderInstance.WordPublication = this.Publication;
                    placeholderInstance.WordField = wordField;

                    // Tags must be unique among the placeholders loaded in this call. The first
                    // field with a given tag keeps it, and any later field with the same tag gets
                    // a new tag from SetNewTag. Tags of placeholders that were in the collection
                    // before the call are not in usedTags.
                    if (usedTags.Contains(wordField.Tag))
                    {
                        placeholderInstance.SetNewTag();
                    }
                    else
                        placeholderInstance.Tag = wordField.Tag;

                    // The final tag is recorded, including a newly generated one.
                    usedTags.Add(placeholderInstance.Tag);

                    // Appended rather than sorted into place; RefreshSorting at the end fixes the
                    // order.
                    Insert(Count, placeholderInstance);
                    addedPlaceholders.Add(placeholderInstance);
                }
                catch (Exception exception)
                {
                    // Any failure while deserializing or resolving falls back to an empty
                    // placeholder for the field, so the field is still represented in the
                    // collection.
                    WordPlaceholder placeholder = new WordPlaceholder(this.Publication, wordField);
                    Insert(Count, placeholder);
                    addedPlaceholders.Add(placeholder);
                    Telemetry.TrackException(exception);
                }
            }

            // Add all references that used in placeholders to the publication
            List<Reference> refList = new List<Reference>();
            // Covers every placeholder in the collection, including those that were present before
            // this call. The query is lazy and runs again in the second loop below.
            var entries = this.SelectMany(placeholder => placeholder.Entries, (placeholder, entry) => entry);
            foreach (var entry in entries)
            {
                // Entries that are still without a reference contribute nothing here and are
                // resolved after AddReferences.
                if(entry.Reference != null)
                {
                    var refId = entry.Reference.Id;
                    // De-duplicates by Id, so a reference shared by several entries is added once,
                    // and the first instance seen is the one kept.
                    if(!refList.Any(item => item.Id == refId))
                        refList.Add(entry.Reference);
                }
            }

            // persist the referenced to the publication
            var addedToPublication = this.Publication.AddReferences(refList);

            // resolve the reference for the placeholders
            foreach (var entry in entries)
            {
                // An entry still without a reference is looked up by ReferenceId among the
                // references that AddReferences returned; a miss leaves it null.
                if (entry.Reference == null)
                    entry.Reference = addedToPublication.FindId(entry.ReferenceId);

                // mark the entries as not dirty
                entry.IsDirty = false;
            }

            // Placeholders were appended in field order, and re-sorting by IndexForSorting
            // restores the collection's ordering rule.
            RefreshSorting();
            return addedPlaceholders;
        }

        /// <summary>
        /// String entry point: it does nothing for null or empty JSON, otherwise it parses the text
        /// and delegates to the JObject overload. Parse errors are tracked and never thrown.
        /// </summary>
        internal static void PopulateReferenceFromOnlineJson(Reference reference, string json, Guid referenceId, Project lookupProject = null)
        {
            try
            {
                if (string.IsNullOrEmpty(json))
                    return;

                // Parse the complete JSON string as a JSON object
                var jObj = JObject.Parse(json);

                PopulateReferenceFromOnlineJson(reference, jObj, referenceId, lookupProject);
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception);
            }
        }

        /// <summary>
        /// Looks for the first element of the "Entries" array whose "ReferenceId" parses as a GUID
        /// equal to referenceId and that carries a "Reference" object, and fills the reference from
        /// it. Elements with that id but no Reference object are passed over and the search goes
        /// on. Any exception is tracked and swallowed.
        /// </summary>
        internal static void PopulateReferenceFromOnlineJson(Reference reference, JObject jObj, Guid referenceId, Project lookupProject = null)
        {
            try
            {
                if (jObj == null)
                    return;

                // Get the value of the specified property from the "Entries" array
                var jEntries = jObj["Entries"] as JArray;
                // A missing or non-array "Entries" member leaves the reference untouched.
                if (jEntries == null)
                    return;

                foreach (var jEntry in jEntries)
                {
                    // Check if the "ReferenceId" in the current entry is the specified refID
                    if (!TryGetGuid(jEntry["ReferenceId"], out Guid entryReferenceId)
                        || entryReferenceId != referenceId
                    )
                    {
                        continue;
                    }

                    // Get the nested property from the "Entry" property
                    var jRef = jEntry["Reference"] as JObject;

                    // navigate to the reference entry int the document and fill the field
                    if (jRef != null)
                    {
                        PopulateReferenceFields(reference, jRef, lookupProject);
                        // Only the first usable match fills the reference.
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception);
            }
        }

        /// <summary>
        /// Fills a reference from one JSON reference object. Most steps fill only properties that
        /// are still empty. ISBN, page range and year are written whenever the JSON holds a usable
        /// value. The legacy extra properties are merged first so that every later lookup sees
        /// them.
        /// </summary>
        private static void PopulateReferenceFields(Reference reference, JObject jRef, Project lookupProject)
        {
            MergeExtraProperties(jRef);

            // SetStringProperty fills a property only when it is null or empty on the reference,
            // so values that were already deserialized win over the JSON copy.
            SetStringProperty(reference, jRef, nameof(Reference.Year));
            SetStringProperty(reference, jRef, nameof(Reference.Subtitle));
            SetStringProperty(reference, jRef, nameof(Reference.Doi));
            SetStringProperty(reference, jRef, nameof(Reference.Volume));
            SetStringProperty(reference, jRef, nameof(Reference.Number));
            SetStringProperty(reference, jRef, nameof(Reference.Edition));
            SetStringProperty(reference, jRef, nameof(Reference.Language));
            SetStringProperty(reference, jRef, nameof(Reference.Notes));
            SetStringProperty(reference, jRef, nameof(Reference.Abstract));
            SetStringProperty(reference, jRef, nameof(Reference.PlaceOfPublication));
            SetStringProperty(reference, jRef, nameof(Reference.Date));
            SetStringProperty(reference, jRef, nameof(Reference.AccessDate));
            SetStringProperty(reference, jRef, nameof(Reference.PubMedId));
            SetStringProperty(reference, jRef, nameof(Reference.SourceOfBibliographicInformation));
            SetStringProperty(reference, jRef, nameof(Reference.OriginalPublication));
            SetStringProperty(reference, jRef, nameof(Reference.TitleSupplement));
            SetStringProperty(reference, jRef, nameof(Reference.SpecificField1));
            SetStringProperty(reference, jRef, nameof(Reference.SpecificField2));
            SetStringProperty(reference, jRef, nameof(Reference.SpecificField3));
            SetStringProperty(reference, jRef, nameof(Reference.SpecificField4));
            SetStringProperty(reference, jRef, nameof(Reference.SpecificField5));
            SetStringProperty(reference, jRef, nameof(Reference.SpecificField6));
            SetStringProperty(reference, jRef, nameof(Reference.SpecificField7));
            SetStringProperty(reference, jRef, nameof(Reference.OnlineAddress));
            SetStringProperty(reference, jRef, nameof(Reference.Additions));
            SetStringProperty(reference, jRef, nameof(Reference.Affiliation));

            // JObject lookups are case-sensitive, so a JSON key spelled "DOI" or "PubMedID" is not
            // found by the calls above. These retries read those spellings, and the
            // case-insensitive property map still maps them to Doi and PubMedId.
            if (string.IsNullOrWhiteSpace(reference.Doi))
            {
                SetStringProperty(reference, jRef, "DOI");
            }

            if (string.IsNullOrWhiteSpace(reference.PubMedId))
            {
                SetStringProperty(reference, jRef, "PubMedID");
            }

            // Copies every other public writable string property that the JSON holds as a string.
            // The excluded names are handled by dedicated steps, or they are id lists and markers
            // rather than plain text fields.
            SetWritableStringPropertiesFromJson(reference, jRef,
                nameof(Reference.Id),
                nameof(Reference.Title),
                nameof(Reference.ShortTitle),
                nameof(Reference.Year),
                nameof(Reference.YearResolved),
                nameof(Reference.ReferenceType),
                "ReferenceTypeId",
                "AuthorsIds",
                "EditorsIds",
                "CollaboratorsIds",
                "OtherPersonsIds",
                "TranslatorsIds",
                "OrganizationsIds",
                nameof(Reference.PageRange),
                nameof(Reference.Isbn),
                "$id");
            // The reference type is set before related entities, so a parent built for this
            // reference can fall back to the first parent type that its type allows.
            TrySetReferenceTypeFromJson(reference, jRef);
            TrySetRelatedEntitiesFromJson(reference, jRef, lookupProject);

            // A non-empty ISBN in the JSON overwrites the existing value, converted through the
            // explicit Isbn cast.
            string isbn = jRef[nameof(Reference.Isbn)]?.ToString();
            if (!string.IsNullOrEmpty(isbn))
            {
                reference.Isbn = (Isbn)isbn;
            }

            // A page range, from either an object or a string token, also overwrites the existing
            // one whenever it can be built.
            JToken jPageRange = jRef[nameof(Reference.PageRange)];
            if (jPageRange != null && TryBuildPageRange(jPageRange, out PageRange pageRange))
            {
                reference.PageRange = pageRange;
            }

            // Persons come from the shared Persons array or, lacking one, from per-role arrays.
            PopulatePersonsFromJsonEntry(reference, jRef);

            // Publishers are only added, never removed, and only when the name is not already
            // present.
            PopulatePublishersFromJsonEntry(reference, jRef);

            // The year is set last and unconditionally when present, and a setter exception is
            // tracked instead of ending the fill.
            string year = jRef[nameof(Reference.Year)]?.ToString();
            if (!string.IsNullOrEmpty(year))
            {
                try
                {
                    reference.Year = year;
                }
                catch (Exception exception)
                {
                    Telemetry.TrackException(exception);
                }
            }
        }

        /// <summary>
        /// Copies each member of a "_extraProperties" object up to the reference object itself, but
        /// only where no member of that name exists yet. The JObject passed in is changed in place.
        /// </summary>
        private static void MergeExtraProperties(JObject jRef)
        {
            var extraProperties = jRef["_extraProperties"] as JObject;
            if (extraProperties == null)
            {
                return;
            }

            foreach (var extraProperty in extraProperties.Properties())
            {
                // Prefer explicit outer values and only fall back to legacy _extraProperties payloads
                // for older WAI documents that still stored fields there.
                if (jRef[extraProperty.Name] == null)
                {
                    // Example: with "Volume" only inside _extraProperties, it is copied up; with
                    // "Volume" also on the outer object, the outer value stays.
                    jRef[extraProperty.Name] = extraProperty.Value;
                }
            }
        }

        /// <summary>
        /// Reads one JSON member by its exact name and writes it to the Reference string property
        /// matched case-insensitively. It writes only when the JSON text is non-empty and the
        /// current value is null or empty. Unknown names and setter failures are ignored.
        /// </summary>
        private static void SetStringProperty(Reference reference, JObject jRef, string propertyName)
        {
            string propertyValue = jRef[propertyName]?.ToString();
            if (string.IsNullOrEmpty(propertyValue))
            {
                return;
            }

            try
            {
                // The property map only holds public writable string properties, so a name with no
                // such property is skipped without an exception.
                if (ReferenceWritableStringProperties.TryGetValue(propertyName, out PropertyInfo propertyInfo)
                    && string.IsNullOrEmpty(propertyInfo.GetValue(reference) as string))
                {
                    propertyInfo.SetValue(reference, propertyValue);
                }
            }
            catch
            {
                /* ignore - best effort */
            }
        }

        /// <summary>
        /// Accepts an object token or a string token. Any other token type, or null, gives false
        /// and PageRange.Empty.
        /// </summary>
        private static bool TryBuildPageRange(JToken jPageRange, out PageRange pageRange)
        {
            pageRange = PageRange.Empty;
            if (jPageRange == null)
            {
                return false;
            }

            switch (jPageRange.Type)
            {
                case JTokenType.Object:
                {
                    return TryBuildPageRangeFromObject((JObject)jPageRange, out pageRange);
                }
                case JTokenType.String:
                {
                    return TryBuildPageRangeFromString(jPageRange.ToString(), out pageRange);
                }
            }

            return false;
        }

        /// <summary>
        /// Tries three readings of the string in turn: XML when it starts with "&lt;", embedded
        /// JSON when it starts with "{", and finally the normalized text itself. XML that parses to
        /// Empty, or that throws, falls through to the later readings.
        /// </summary>
        private static bool TryBuildPageRangeFromString(string raw, out PageRange pageRange)
        {
            pageRange = PageRange.Empty;

            raw = raw?.Trim();
            if (string.IsNullOrEmpty(raw))
            {
                return false;
            }

            if (raw.StartsWith("<", StringComparison.Ordinal))
            {
                try
                {
                    var fromXml = PageRange.FromXml(raw);
                    if (fromXml != PageRange.Empty)
                    {
                        pageRange = fromXml;
                        return true;
                    }
                }
                catch
                {
                    /* fall back to string normalization */
                }
            }

            // When the JSON parses, its result is returned as is. A JSON object without
            // OriginalString therefore yields false without trying the plain-text reading; only a
            // parse exception falls through.
            if (raw.StartsWith("{", StringComparison.Ordinal))
            {
                try
                {
                    return TryBuildPageRangeFromObject(JObject.Parse(raw), out pageRange);
                }
                catch
                {
                    /* fall back to string normalization */
                }
            }

            // Any remaining non-empty text is accepted and applied through PageRange.Update, so
            // this path returns true for every non-blank string that reaches it.
            string normalized = NormalizeSerializedPageRangeString(raw);
            if (string.IsNullOrEmpty(normalized))
            {
                return false;
            }

            pageRange = PageRange.Empty.Update(normalized);
            return true;
        }

        /// <summary>
        /// Requires an "OriginalString" member. NumberingType and NumeralSystem are applied only
        /// when present and valid, each on top of the range built from the text.
        /// </summary>
        private static bool TryBuildPageRangeFromObject(JObject jObject, out PageRange pageRange)
        {
            pageRange = PageRange.Empty;

            string normalized = NormalizeSerializedPageRangeString(
                jObject["OriginalString"]?.ToString());
            if (string.IsNullOrEmpty(normalized))
            {
                return false;
            }

            pageRange = PageRange.Empty.Update(normalized);

            if (TryReadEnum(jObject["NumberingType"], out NumberingType numberingType))
            {
                pageRange = pageRange.Update(numberingType);
            }

            if (TryReadEnum(jObject["NumeralSystem"], out NumeralSystem numeralSystem))
            {
                pageRange = pageRange.Update(numeralSystem);
            }

            return true;
        }

        /// <summary>
        /// Reads an enum from an integer or a string token. An integer must be a defined member. A
        /// string is parsed case-insensitively and must also be defined, so the text "3" is refused
        /// for an enum that has no member 3. Null tokens, blank text and exceptions give false with
        /// the default value.
        /// </summary>
        private static bool TryReadEnum<TEnum>(JToken token, out TEnum value) where TEnum : struct
        {
            value = default;
            if (token == null || token.Type == JTokenType.Null)
            {
                return false;
            }

            try
            {
                if (token.Type == JTokenType.Integer)
                {
                    long rawValue = token.Value<long>();
                    if (!Enum.IsDefined(typeof(TEnum), (int)rawValue))
                    {
                        return false;
                    }

                    value = (TEnum)Enum.ToObject(typeof(TEnum), rawValue);
                    return true;
                }

                // Covers string tokens and any other non-integer token through its text form.
                string serializedValue = token.ToString();
                if (string.IsNullOrWhiteSpace(serializedValue))
                {
                    return false;
                }

                return Enum.TryParse(serializedValue, true, out value)
                       && Enum.IsDefined(typeof(TEnum), value);
            }
            catch
            {
                /* ignore - best effort */
                return false;
            }
        }

        /// <summary>
        /// Reduces the stored page-range forms to their plain original text. Example:
        /// {"OriginalString":"12-15"} returns "12-15" through the recursive call. XML returns the
        /// parsed range's OriginalString, or its ToString when that is null. Anything else comes
        /// back trimmed, and blank input gives null.
        /// </summary>
        private static string NormalizeSerializedPageRangeString(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            value = value.Trim();

            if (value.StartsWith("{"))
            {
                try
                {
                    var json = JObject.Parse(value);
                    string nested = json["OriginalString"]?.ToString();
                    if (!string.IsNullOrWhiteSpace(nested))
                    {
                        // The recursion handles an OriginalString that is itself JSON or XML.
                        return NormalizeSerializedPageRangeString(nested);
                    }
                }
                catch
                {
                    /* fall through */
                }
            }

            if (value.StartsWith("<"))
            {
                try
                {
                    var pageRange = PageRange.FromXml(value);
                    string original = pageRange.OriginalString ?? pageRange.ToString();
                    if (!string.IsNullOrWhiteSpace(original))
                    {
                        return original;
                    }
                }
                catch
                {
                    // When PageRange.FromXml throws, the text of the first os element is taken
                    // directly, case-insensitively and across line breaks. Example:
                    // "<x><os>12-15</os></x>" gives "12-15".
                    Match osMatch = Regex.Match(value, "<os>(.*?)</os>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (osMatch.Success)
                    {
                        return osMatch.Groups[1].Value.Trim();
                    }
                }
            }

            // Falls back to the trimmed input, including XML or JSON text that yielded nothing
            // better.
            return value;
        }

        /// <summary>
        /// Fields copied onto a parent reference rebuilt from JSON, each through the fill-only
        /// SetStringProperty.
        /// </summary>
        private static readonly string[] ParentStringProperties =
        {
            nameof(Reference.Title),
            nameof(Reference.Subtitle),
            nameof(Reference.Year),
            nameof(Reference.Volume),
            nameof(Reference.Number),
            nameof(Reference.Edition),
            nameof(Reference.PlaceOfPublication),
            nameof(Reference.OnlineAddress),
            nameof(Reference.Date),
            nameof(Reference.AccessDate),
            nameof(Reference.Doi),
            nameof(Reference.PubMedId),
            nameof(Reference.SourceOfBibliographicInformation),
        };

        /// <summary>
        /// Built once for the type through reflection. It holds every public writable string
        /// instance property of Reference, keyed by name case-insensitively, so JSON names match
        /// regardless of case.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo> ReferenceWritableStringProperties =
            typeof(Reference).GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.CanWrite && p.PropertyType == typeof(string))
                .ToDictionary(p => p.Name, p => p, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Copies each JSON string member whose name matches a writable string property and is not
        /// excluded. It writes only into properties that are null, empty or whitespace. Non-string
        /// tokens, blank values and setter failures are skipped one property at a time.
        /// </summary>
        private static void SetWritableStringPropertiesFromJson(Reference reference, JObject jRef, params string[] excludedPropertyNames)
        {
            // Exclusions are also compared case-insensitively, so "referencetype" is excluded just
            // as "ReferenceType" is.
            var excluded = new HashSet<string>(excludedPropertyNames ?? Array.Empty<string>(), StringComparer.OrdinalIgnoreCase);
            var propertyInfos = ReferenceWritableStringProperties;

            foreach (var property in jRef.Properties())
            {
                if (excluded.Contains(property.Name)
                    || property.Value.Type != JTokenType.String
                    || !propertyInfos.TryGetValue(property.Name, out PropertyInfo propertyInfo))
                {
                    continue;
                }

                string propertyValue = property.Value.ToString();
                if (string.IsNullOrWhiteSpace(propertyValue))
                {
                    continue;
                }

                try
                {
                    if (string.IsNullOrWhiteSpace(propertyInfo.GetValue(reference) as string))
                    {
                        propertyInfo.SetValue(reference, propertyValue);
                    }
                }
                catch
                {
                    /* ignore - best effort */
                }
            }
        }

        /// <summary>
        /// Changes the type only when the JSON value parses to a known type that differs from the
        /// current one. Any failure leaves the type unchanged.
        /// </summary>
        private static void TrySetReferenceTypeFromJson(Reference reference, JObject jRef)
        {
            try
            {
                var jReferenceType = jRef["ReferenceType"];
                if (jReferenceType == null)
                {
                    return;
                }

                string referenceTypeValue = jReferenceType.ToString();
                if (string.IsNullOrWhiteSpace(referenceTypeValue))
                {
                    return;
                }

                if (!TryParseReferenceTypeId(referenceTypeValue, out var referenceTypeId))
                {
                    return;
                }

                // An id that parses but maps to no type returns null here and leaves the reference
                // as it was.
                var referenceType = ReferenceType.GetReferenceType(referenceTypeId);
                if (referenceType != null && reference.ReferenceType != referenceType)
                {
                    reference.ReferenceType = referenceType;
                }
            }
            catch
            {
                /* ignore - best effort */
            }
        }

        /// <summary>
        /// First parses the raw text case-insensitively as a ReferenceTypeId name or number. If
        /// that fails, it parses again with every character that is not a letter or digit removed,
        /// so spacing and punctuation in a name are tolerated. Example: "Some Type" is retried as
        /// "SomeType".
        /// </summary>
        private static bool TryParseReferenceTypeId(string rawValue, out ReferenceTypeId referenceTypeId)
        {
            referenceTypeId = ReferenceTypeId.None;
            if (string.IsNullOrWhiteSpace(rawValue))
            {
                return false;
            }

            if (Enum.TryParse(rawValue, true, out referenceTypeId))
            {
                return true;
            }

            return Enum.TryParse(new string(rawValue.Where(char.IsLetterOrDigit).ToArray()), true, out referenceTypeId);
        }

        /// <summary>
        /// Links the reference to its parent reference, periodical and series title from the JSON.
        /// Nothing happens unless the reference already belongs to a project. Each link has its own
        /// try block, so a failure in one does not stop the others.
        /// </summary>
        private static void TrySetRelatedEntitiesFromJson(Reference reference, JObject jRef, Project lookupProject)
        {
            var project = reference?.Project;
            if (project == null)
            {
                return;
            }

            try
            {
                var jParent = jRef["ParentReference"] as JObject;
                // The parent id comes from ParentReferenceId or, failing that, from the Id of the
                // nested ParentReference object.
                if (TryGetGuid(jRef["ParentReferenceId"], out Guid parentReferenceId)
                    || TryGetGuid(jParent?["Id"], out parentReferenceId))
                {
                    // Lookup order is by id in both projects and their load buckets, then by the
                    // nested object's static ids. Only when both fail is a new parent built from
                    // the JSON. A result with the reference's own id is never set as its parent.
                    Reference parentReference = FindReferenceInProjects(project, lookupProject, parentReferenceId)
                        ?? FindReferenceByStaticIds(project, lookupProject, jParent?["StaticIds"] as JArray)
                        ?? CreateParentReferenceFromJson(reference, jParent, parentReferenceId, lookupProject);
                    if (parentReference != null && parentReference.Id != reference.Id)
                    {
                        reference.ParentReference = parentReference;
                    }
                }
            }
            catch
            {
                /* ignore - best effort */
            }

            try
            {
                Periodical periodical = null;

                if (TryGetGuid(jRef["PeriodicalId"], out Guid periodicalId))
                {
                    // An id hit in the reference's own project wins over one in the lookup
                    // project.
                    periodical = project.Periodicals.FindId(periodicalId) ?? lookupProject?.Periodicals?.FindId(periodicalId);
                }

                if (periodical == null)
                {
                    var jPeriodical = jRef["Periodical"] as JObject;
                    // The name comes from a nested object's Name or, when "Periodical" is a plain
                    // value, from its text.
                    string periodicalName = jPeriodical != null ? jPeriodical["Name"]?.ToString() : jRef["Periodical"]?.ToString();
                    if (!string.IsNullOrWhiteSpace(periodicalName))
                    {
                        // Matches by name case-insensitively in the project, then in the lookup
                        // project. A miss creates the periodical in the lookup project when there
                        // is one, and otherwise in the reference's project.
                        periodical = project.Periodicals.FirstOrDefault(p => string.Equals(p.Name, periodicalName, StringComparison.OrdinalIgnoreCase))
                            ?? lookupProject?.Periodicals?.FirstOrDefault(p => string.Equals(p.Name, periodicalName, StringComparison.OrdinalIgnoreCase))
                            ?? lookupProject?.Periodicals?.Add(periodicalName)
                            ?? project.Periodicals.Add(periodicalName);

                        // An abbreviation is read only from the object form, and it only fills an
                        // empty StandardAbbreviation.
                        string periodicalAbbreviation = jPeriodical?[ABBREVIATION_KEY]?.ToString();
                        if (!string.IsNullOrWhiteSpace(periodicalAbbreviation)
                            && string.IsNullOrWhiteSpace(periodical.StandardAbbreviation))
                        {
                            periodical.StandardAbbreviation = periodicalAbbreviation;
                        }
                    }
                }

                if (periodical != null)
                {
                    reference.Periodical = periodical;
                }
            }
            catch
            {
                /* ignore - best effort */
            }

            try
            {
                SeriesTitle seriesTitle = null;

                // Series titles follow the same id, name, creation and abbreviation rules as
                // periodicals above.
                if (TryGetGuid(jRef["SeriesTitleId"], out Guid seriesTitleId))
                {
                    seriesTitle = project.SeriesTitles.FindId(seriesTitleId) ?? lookupProject?.SeriesTitles?.FindId(seriesTitleId);
                }

                if (seriesTitle == null)
                {
                    var jSeriesTitle = jRef["SeriesTitle"] as JObject;
                    string seriesTitleName = (jSeriesTitle?["Name"])?.ToString() ?? jRef["SeriesTitle"]?.ToString();
                    if (!string.IsNullOrWhiteSpace(seriesTitleName))
                    {
                        seriesTitle = project.SeriesTitles.FirstOrDefault(s => string.Equals(s.Name, seriesTitleName, StringComparison.OrdinalIgnoreCase))
                            ?? lookupProject?.SeriesTitles?.FirstOrDefault(s => string.Equals(s.Name, seriesTitleName, StringComparison.OrdinalIgnoreCase))
                            ?? lookupProject?.SeriesTitles?.Add(seriesTitleName)
                            ?? project.SeriesTitles.Add(seriesTitleName);

                        string seriesTitleAbbreviation = jSeriesTitle?[ABBREVIATION_KEY]?.ToString();
                        if (!string.IsNullOrWhiteSpace(seriesTitleAbbreviation)
                            && string.IsNullOrWhiteSpace(seriesTitle.StandardAbbreviation))
                        {
                            seriesTitle.StandardAbbreviation = seriesTitleAbbreviation;
                        }
                    }
                }

                if (seriesTitle != null)
                {
                    reference.SeriesTitle = seriesTitle;
                }
            }
            catch
            {
                /* ignore - best effort */
            }
        }

        /// <summary>
        /// Returns null for an empty GUID. Otherwise it searches, in order, the project and the
        /// lookup project by id or static id, then each project's LoadBucket by plain id, and
        /// returns the first hit.
        /// </summary>
        private static Reference FindReferenceInProjects(Project project, Project lookupProject, Guid referenceId)
        {
            if (referenceId == Guid.Empty)
            {
                return null;
            }

            return project?.References?.FindIdOrStaticId(referenceId)
                ?? lookupProject?.References?.FindIdOrStaticId(referenceId)
                ?? project?.LoadBucket?.References?.FindId(referenceId)
                ?? lookupProject?.LoadBucket?.References?.FindId(referenceId);
        }

        /// <summary>
        /// Walks the static-id list in order and skips items that are not GUIDs. It returns the
        /// first reference found by static id in either project, or by id in either load bucket. A
        /// missing list or no hit gives null.
        /// </summary>
        private static Reference FindReferenceByStaticIds(Project project, Project lookupProject, JArray staticIdsToken)
        {
            if (staticIdsToken == null)
            {
                return null;
            }

            foreach (var token in staticIdsToken)
            {
                if (!TryGetGuid(token, out Guid staticId))
                {
                    continue;
                }

                Reference referenceByStaticId = project?.References?.FindStaticId(staticId)
                    ?? lookupProject?.References?.FindStaticId(staticId)
                    ?? project?.LoadBucket?.References?.FindId(staticId)
                    ?? lookupProject?.LoadBucket?.References?.FindId(staticId);
                if (referenceByStaticId != null)
                {
                    return referenceByStaticId;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds and registers a parent reference from its JSON when none exists yet. Returns null
        /// when the child has no project, the JSON is missing or the id is empty, and also on any
        /// exception.
        /// </summary>
        private static Reference CreateParentReferenceFromJson(Reference childReference, JObject parentJson, Guid parentReferenceId, Project lookupProject)
        {
            if (childReference?.Project == null || parentJson == null || parentReferenceId == Guid.Empty)
            {
                return null;
            }

            try
            {
                // Looks once more for an existing parent before building one, so a reference the
                // projects already hold is returned rather than duplicated.
                Reference existingReference = FindReferenceInProjects(childReference.Project, lookupProject, parentReferenceId)
                    ?? FindReferenceByStaticIds(childReference.Project, lookupProject, parentJson["StaticIds"] as JArray);
                if (existingReference != null)
                {
                    return existingReference;
                }

                // The type falls back from the JSON value to the first parent type that the
                // child's type allows, and then to Book.
                ReferenceType referenceType = GetReferenceTypeFromJson(parentJson)
                    ?? childReference.ReferenceType?.GetAllowedParents()?.FirstOrDefault()
                    ?? ReferenceType.Book;
                // The rebuilt parent keeps the id from the JSON, so later lookups by that id find
                // it once it is registered.
                var parent = new Reference(childReference.Project, referenceType, null, parentJson["Title"]?.ToString() ?? string.Empty)
                {
                    Id = parentReferenceId
                };

                if (parentJson != null)
                {
                    MapParentBibliographicFields(parent, parentJson);
                    // The periodical and series title found here are attached to the parent, not
                    // to the child.
                    TrySetPeriodicalFromJson(parent, childReference.Project, parentJson, lookupProject);
                    TrySetSeriesTitleFromJson(parent, childReference.Project, parentJson, lookupProject);
                }

                return RegisterRebuiltParent(parent, childReference.Project);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Fills a rebuilt parent in this order: the ParentStringProperties list, then the "DOI"
        /// and "PubMedID" spellings, then all other plain string members that are not excluded,
        /// then the type, persons and publishers.
        /// </summary>
        private static void MapParentBibliographicFields(Reference parent, JObject parentJson)
        {
            foreach (string propertyName in ParentStringProperties)
            {
                SetStringProperty(parent, parentJson, propertyName);
            }

            if (string.IsNullOrWhiteSpace(parent.Doi))
            {
                SetStringProperty(parent, parentJson, "DOI");
            }

            if (string.IsNullOrWhiteSpace(parent.PubMedId))
            {
                SetStringProperty(parent, parentJson, "PubMedID");
            }

            SetWritableStringPropertiesFromJson(parent, parentJson,
                nameof(Reference.Id),
                nameof(Reference.ReferenceType),
                "ReferenceTypeId",
                "$id",
                "AuthorsIds",
                "EditorsIds",
                "CollaboratorsIds",
                "OtherPersonsIds",
                "TranslatorsIds",
                "OrganizationsIds");
            TrySetReferenceTypeFromJson(parent, parentJson);
            PopulatePersonsFromJsonEntry(parent, parentJson);
            PopulatePublishersFromJsonEntry(parent, parentJson);
        }

        /// <summary>
        /// Unlike the child path, a name here does not search existing periodicals. When no id
        /// matches, a periodical with that name is added to the project at once, and a missing name
        /// leaves the parent without a periodical.
        /// </summary>
        private static void TrySetPeriodicalFromJson(Reference parent, Project project, JObject parentJson, Project lookupProject)
        {
            try
            {
                Periodical periodical = null;

                if (TryGetGuid(parentJson["PeriodicalId"], out Guid periodicalId))
                {
                    periodical = project.Periodicals.FindId(periodicalId)
                        ?? lookupProject?.Periodicals?.FindId(periodicalId);
                }

                if (periodical == null)
                {
                    JToken periodicalToken = parentJson["Periodical"];
                    // Takes the Name of an object token, or the text of a plain token.
                    string periodicalName = ((periodicalToken as JObject)?["Name"] ?? periodicalToken)?.ToString();
                    if (string.IsNullOrWhiteSpace(periodicalName))
                    {
                        return;
                    }

                    periodical = project.Periodicals.Add(periodicalName);
                }

                parent.Periodical = periodical;
            }
            catch
            {
                /* ignore - best effort */
            }
        }

        /// <summary>
        /// Follows the same rules as TrySetPeriodicalFromJson, applied to the series title.
        /// </summary>
        private static void TrySetSeriesTitleFromJson(Reference parent, Project project, JObject parentJson, Project lookupProject)
        {
            try
            {
                SeriesTitle seriesTitle = null;

                if (TryGetGuid(parentJson["SeriesTitleId"], out Guid seriesTitleId))
                {
                    seriesTitle = project.SeriesTitles.FindId(seriesTitleId)
                        ?? lookupProject?.SeriesTitles?.FindId(seriesTitleId);
                }

                if (seriesTitle == null)
                {
                    JToken seriesTitleToken = parentJson["SeriesTitle"];
                    string seriesTitleName = ((seriesTitleToken as JObject)?["Name"] ?? seriesTitleToken)?.ToString();
                    if (string.IsNullOrWhiteSpace(seriesTitleName))
                    {
                        return;
                    }

                    seriesTitle = project.SeriesTitles.Add(seriesTitleName);
                }

                parent.SeriesTitle = seriesTitle;
            }
            catch
            {
                /* ignore - best effort */
            }
        }

        /// <summary>
        /// Adds the parent to the project's references and returns whatever the collection's Add
        /// returns. On failure, the exception is tracked and the unregistered parent is returned,
        /// so the child still gets a parent object.
        /// </summary>
        private static Reference RegisterRebuiltParent(Reference parent, Project project)
        {
            try
            {
                return ((CitaviEntityCollection<Reference>)project.References).Add(parent);
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception);
                return parent;
            }
        }

        /// <summary>
        /// Parses the type in the same way as TrySetReferenceTypeFromJson but returns it instead of
        /// setting it. A missing or unparsable value, or any exception, gives null.
        /// </summary>
        private static ReferenceType GetReferenceTypeFromJson(JObject jRef)
        {
            try
            {
                if (jRef == null)
                {
                    return null;
                }

                var jReferenceType = jRef["ReferenceType"];
                if (jReferenceType == null)
                {
                    return null;
                }

                string referenceTypeValue = jReferenceType.ToString();
                if (string.IsNullOrWhiteSpace(referenceTypeValue))
                {
                    return null;
                }

                if (!TryParseReferenceTypeId(referenceTypeValue, out var referenceTypeId))
                {
                    return null;
                }

                return ReferenceType.GetReferenceType(referenceTypeId);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Parses the token's text as a GUID, so both string tokens and GUID tokens work. Null or
        /// unparsable tokens give false and Guid.Empty.
        /// </summary>
        private static bool TryGetGuid(JToken token, out Guid id)
        {
            id = Guid.Empty;
            return token != null && Guid.TryParse(token.ToString(), out id);
        }

        private static void PopulatePersonsFromJsonEntry(Reference reference, JObject jRef)
        {
            // new JSON-sourced references carry their authors as a single shared
            // "Persons" array, paired with semicolon-separated id lists on each role
            var jPersons = jRef["Persons"] as JArray;
            // Without a non-empty Persons array, the per-role inline arrays are read instead.
            if (jPersons == null || !jPersons.Any())
            {
                PopulatePersonsFromRoleArrays(reference, jRef);
                return;
            }

            // Roles that already hold persons are skipped.
            var roles = new[]
            {
                BuildRole(jRef, "AuthorsIds",        reference.Authors),
                BuildRole(jRef, "EditorsIds",        reference.Editors),
                BuildRole(jRef, "CollaboratorsIds",  reference.Collaborators),
                BuildRole(jRef, "TranslatorsIds",    reference.Translators),
                BuildRole(jRef, "OtherPersonsIds",   reference.OthersInvolved),
                BuildRole(jRef, "OrganizationsIds",  reference.Organizations),
            };

            // Each person goes to the first role, in the order above, whose id list holds its Id.
            // Example: AuthorsIds "a;b" and EditorsIds "b;c" put a and b among the authors and
            // only c among the editors. Ids are compared exactly, including case.
            foreach (var jPerson in jPersons)
            {
                // A person without an Id cannot be matched to any role and is skipped.
                string personId = jPerson["Id"]?.ToString();
                if (string.IsNullOrEmpty(personId)) continue;

                foreach (var role in roles)
                {
                    // Skip was fixed when the roles were built, so persons added in this loop do
                    // not make a role skip the persons that follow.
                    if (role.Skip || !role.PersonIds.Contains(personId)) continue;
                    role.Target.Add(
                        jPerson["LastName"]?.ToString()   ?? "",
                        jPerson["FirstName"]?.ToString()  ?? "",
                        jPerson["MiddleName"]?.ToString() ?? "",
                        jPerson[ABBREVIATION_KEY]?.ToString() ?? "",
                        jPerson["Prefix"]?.ToString()     ?? "",
                        jPerson["Suffix"]?.ToString()     ?? "");
                    break;
                }
            }
        }

        /// <summary>
        /// Working state for one person role: the ids it claims, the collection to add to, and
        /// whether that collection already held persons when the role was built.
        /// </summary>
        private sealed class PersonRole
        {
            public HashSet<string>        PersonIds { get; set; }
            public ReferencePersonCollection Target  { get; set; }
            public bool                   Skip       { get; set; }
        }

        /// <summary>
        /// Splits the role's id list on semicolons and drops empty pieces, so "a;;b" gives a and b,
        /// and a missing member gives an empty set.
        /// </summary>
        private static PersonRole BuildRole(JObject jRef, string idsPropertyName, ReferencePersonCollection target)
        {
            var ids = (jRef[idsPropertyName]?.ToString() ?? "")
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            return new PersonRole
            {
                PersonIds = new HashSet<string>(ids),
                Target    = target,
                Skip      = target.Any(),
            };
        }

        // pre-Persons WAI fields stored each role as its own inline object array
        private static void PopulatePersonsFromRoleArrays(Reference reference, JObject jRef)
        {
            if (reference == null || jRef == null) return;

            // The id index covers the whole JSON tree that jRef belongs to, so $ref pointers can
            // resolve to person objects defined elsewhere in it. Lazy defers building it until the
            // first $ref is met.
            var definitionsById = new Lazy<Dictionary<string, JObject>>(() => BuildJsonIdIndex(jRef.Root));

            // Roles are filled independently, and each is skipped if it already has persons.
            AddPersonsFromRoleArray(reference.Authors, jRef, nameof(Reference.Authors), definitionsById);
            AddPersonsFromRoleArray(reference.Editors, jRef, nameof(Reference.Editors), definitionsById);
            AddPersonsFromRoleArray(reference.Collaborators, jRef, nameof(Reference.Collaborators), definitionsById);
            AddPersonsFromRoleArray(reference.Translators, jRef, nameof(Reference.Translators), definitionsById);
            AddPersonsFromRoleArray(reference.OthersInvolved, jRef, nameof(Reference.OthersInvolved), definitionsById);
            AddPersonsFromRoleArray(reference.Organizations, jRef, nameof(Reference.Organizations), definitionsById);
        }

        /// <summary>
        /// Adds persons from the JSON array named after the role, and only into an empty target.
        /// Each item is either an inline person object or a $ref to one. Items that do not resolve,
        /// or that have neither a last nor a first name, are skipped.
        /// </summary>
        private static void AddPersonsFromRoleArray(ReferencePersonCollection target, JObject jRef, string roleName,
            Lazy<Dictionary<string, JObject>> definitionsById)
        {
            if (target == null || target.Any()) return;

            var jPersons = jRef[roleName] as JArray;
            if (jPersons == null || !jPersons.Any()) return;

            foreach (var jPerson in jPersons)
            {
                var personValue = jPerson as JObject;
                if (!TryResolveJsonReference(personValue, definitionsById, out var jPersonDefinition))
                    continue;

                string lastName = jPersonDefinition["LastName"]?.ToString() ?? string.Empty;
                string firstName = jPersonDefinition["FirstName"]?.ToString() ?? string.Empty;
                if (string.IsNullOrWhiteSpace(lastName) && string.IsNullOrWhiteSpace(firstName))
                    continue;

                target.Add(
                    lastName,
                    firstName,
                    jPersonDefinition["MiddleName"]?.ToString() ?? string.Empty,
                    jPersonDefinition[ABBREVIATION_KEY]?.ToString() ?? string.Empty,
                    jPersonDefinition["Prefix"]?.ToString() ?? string.Empty,
                    jPersonDefinition["Suffix"]?.ToString() ?? string.Empty
                );
            }
        }

        /// <summary>
        /// An object without "$ref" is the person itself. With one, the person is looked up in the
        /// index, and an unknown id gives false.
        /// </summary>
        private static bool TryResolveJsonReference(JObject token, Lazy<Dictionary<string, JObject>> definitionsById,
            out JObject person)
        {
            person = null;
            if (token == null) return false;

            string refId = token["$ref"]?.ToString();
            if (string.IsNullOrEmpty(refId))
            {
                person = token;
                return true;
            }

            return definitionsById != null && definitionsById.Value.TryGetValue(refId, out person);
        }

        /// <summary>
        /// Maps each "$id" in the tree to its object, walking descendants in document order, and
        /// keeps the first object for a given id. A root that is not a container gives an empty
        /// map.
        /// </summary>
        private static Dictionary<string, JObject> BuildJsonIdIndex(JToken root)
        {
            var definitionsById = new Dictionary<string, JObject>(StringComparer.Ordinal);
            if (!(root is JContainer container)) return definitionsById;

            foreach (var item in container.Descendants().OfType<JObject>())
            {
                string id = item["$id"]?.ToString();
                if (string.IsNullOrEmpty(id) || definitionsById.ContainsKey(id)) continue;
                definitionsById[id] = item;
            }

            return definitionsById;
        }

        /// <summary>
        /// Reads "OnlinePublishers" if that member exists, and "Publishers" otherwise. When the
        /// chosen member is not a non-empty array, nothing is added, even if the other member has
        /// data.
        /// </summary>
        private static void PopulatePublishersFromJsonEntry(Reference reference, JObject jRef)
        {
            var jPublishers = jRef["OnlinePublishers"] ?? jRef["Publishers"];
            var jArray = jPublishers as JArray;
            if (jArray == null || !jArray.Any()) return;

            foreach (var jPublisher in jArray)
            {
                // A publisher's name is its Name, else its FullName, else the token's own text, as
                // for a plain string entry.
                string publisherName = ((jPublisher as JObject)?["Name"])?.ToString()
                    ?? ((jPublisher as JObject)?["FullName"])?.ToString()
                    ?? jPublisher.ToString();
                // Skips blank names and names already on the reference, compared
                // case-insensitively, which also covers names added earlier in this loop.
                if (string.IsNullOrWhiteSpace(publisherName) || reference.Publishers.Any(p => string.Equals(p.Name, publisherName, StringComparison.OrdinalIgnoreCase)))
                    continue;

                reference.Publishers.Add(publisherName);
            }
        }

        /// <summary>
        /// Builds citations for Emit from every placeholder, or only from those in the given set,
        /// in collection order. With clearCachedTextUnits, each placeholder's FormattedText is
        /// cleared first, and placeholders that PrepareEmit reports as invalid are left out.
        /// </summary>
        internal List<WordPlaceholderCitation> PreprareEmit(bool clearCachedTextUnits, IEnumerable<WordPlaceholder> placeholders)
        {
            var list = new List<WordPlaceholderCitation>();

            // Iterates a copy, so changes to the collection during PrepareEmit do not break the
            // loop.
            foreach (WordPlaceholder placeholder in this.ToList())
            {
                if (placeholders != null && !placeholders.Contains(placeholder))
                    continue;

                if (clearCachedTextUnits)
                    placeholder.FormattedText = null;

                WordPlaceholderCitation item = placeholder.PrepareEmit(out bool isValid);

                if (isValid)
                    list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Ends suspension for the collection and for each placeholder. Queued notifications are
        /// either discarded or raised: more than ten become one Reset, otherwise each is replayed
        /// in order.
        /// </summary>
        public void ResumeEvents(bool raisePendingEvents = true)
        {
            // Cleared first, so that replayed events reach the base handler instead of being
            // queued again.
            EventsSuspended = false;

            if (raisePendingEvents == false)
            {
                _notificationQueue.Clear();
            }
            else
            {
                if (_notificationQueue.Count > 10)
                {
                    _notificationQueue.Clear();
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }
                else
                    while (_notificationQueue.Count > 0)
                        OnCollectionChanged(_notificationQueue.Dequeue());
            }

            // A null item stops the loop with an exception, which leaves later placeholders still
            // suspended.
            foreach (var placeholder in this)
            {
                if (placeholder == null)
                    throw new NullReferenceException("Placeholder in WordPlaceholderCollection must not be NULL");

                placeholder.ResumeEvents(raisePendingEvents);
            }

            _notificationQueue.Clear();
        }

        /// <summary>
        /// Serializes dirty placeholders to JSON array text, without reference data and with new
        /// ids, and stamps each one with the current WAIVersion. Placeholders with no entry list,
        /// or with any entry lacking a reference, are left out. IsDirty is not reset, and no field
        /// is written.
        /// </summary>
        public string SaveAsJson()
        {
            // Get settings from the full serializer factory function.
            var jsonSettings = new JsonSerializerSettings();
            CitaviJsonConfig.Configure(
                jsonSettings,
                CitaviSerializationContextType.WordPlaceholder,
                StreamingContextStates.All,
                CitaviEntityCloneOption.CreateNewId);

            // Set a full contract resolver for WordPlaceholder.
            // Only WordPlaceholder and its properties are resolved in full.
            // All other types are resolved using a minimal contract for Citavi entities.
            var contractResolver = new WordPlaceholderContractResolver();
            jsonSettings.ContractResolver = contractResolver;

            // Place holder reference data is not needed.
            contractResolver.IncludeReferenceData = false;

            // Each placeholder is written followed by a line break and a comma, between the
            // opening and closing brackets.
            StringBuilder builder = new StringBuilder("[");

            foreach (var placeholder in this.Where(i => i.IsDirty).ToList())
            {
                if (placeholder.Entries == null)
                    continue;

                if (placeholder.Entries.Any(r => r.Reference == null))
                    continue;

                placeholder.WAIVersion = Environment.InformationalVersion.ToString();

                string jsonPlaceholder = JsonConvert.SerializeObject(placeholder, jsonSettings);
                builder.AppendLine(jsonPlaceholder);
                builder.Append(",");
            }

            builder.Append("]");

            return builder.ToString();
        }

        /// <summary>
        /// Writes dirty placeholders back into their Word field codes. Each one is serialized and
        /// Base64-encoded into the "ADDIN CitaviPlaceholder{...}" form that Load reads. It is
        /// written only when its code changed or ignoreDirtyState is set, and the writes reach Word
        /// through a macro in batches.
        /// </summary>
        public void Save(bool ignoreDirtyState = false)
        {
            // Get the state of the AsTravelingLibrary setting from the document.
            bool asTravelingLibrary = true;
            // Defaults to traveling-library mode when the document property is absent.
            if (DocumentUtility.HasDocumentPropery(this.Publication.Document, DocumentPropertyType.AsTravelingLibrary))
            {
                asTravelingLibrary = DocumentUtility.GetDocumentProperty<bool>(
                    this.Publication.Document, DocumentPropertyType.AsTravelingLibrary);
            }

            // Get settings from the full serializer factory function.
            var jsonSettings = new JsonSerializerSettings();
            CitaviJsonConfig.Configure(
                jsonSettings,
                CitaviSerializationContextType.WordPlaceholder,
                StreamingContextStates.All,
                CitaviEntityCloneOption.CreateNewId);

            // Set a full contract resolver for WordPlaceholder.
            // Only WordPlaceholder and its properties are resolved in full.
            // All other types are resolved using a minimal contract for Citavi entities.
            var contractResolver = new WordPlaceholderContractResolver();
            jsonSettings.ContractResolver = contractResolver;
            jsonSettings.Error = WordPlaceholderContractExceptionHandler.Validate;

            // Paired lists: the field at an index gets the code at the same index, and SaveFields
            // empties both after each flush.
            List<WordField> placeholdersToUpdate = new List<WordField>();
            List<string> jsonPlaceholders = new List<string>();

            // Cache the publication references across placeholders, since many placeholders
            // reference the same Reference instance.
            var travelingModeReducedReferenceCache = new Dictionary<Reference, Reference>();

            foreach (var placeholder in this.Where(i => i.IsDirty).ToList())
            {
                if (placeholder.Entries == null)
                    continue;
                if (placeholder.Entries.Any(r => r.Reference == null))
                    continue;
                // Placeholders without entries, or with any entry missing its reference, are not
                // saved and stay dirty.
                if (!placeholder.Entries.Any())
                    continue;

                // Enable or disable reference data, depending on the AsTravelingLibrary document setting.
                contractResolver.IncludeReferenceData = asTravelingLibrary;

                // The code before saving, which is compared with the new one so that unchanged
                // fields are skipped.
                string oldCode = placeholder.WordField.Code;

                placeholder.WAIVersion = Environment.InformationalVersion.ToString();

                // In traveling mode, each entry's reference is replaced for the moment by the
                // publication's reduced copy. The finally block puts the originals back even if
                // serialization throws.
                var travelingModeOriginals = SwapInPublicationReferences(
                    placeholder, asTravelingLibrary, travelingModeReducedReferenceCache);

                string jsonPlaceholder;
                try
                {
                    jsonPlaceholder = JsonConvert.SerializeObject(placeholder, jsonSettings);
                }
                finally
                {
                    RestoreReferences(travelingModeOriginals);
                }

                if (string.IsNullOrEmpty(jsonPlaceholder))
                    throw new Exception("JsonConvert.SerializeObject failed");

                string newCode = "ADDIN CitaviPlaceholder{" + StringUtility.EncodeToBase64(jsonPlaceholder) + "}";

                // An unchanged code is not written and the placeholder stays dirty, unless
                // ignoreDirtyState forces the write.
                if (newCode != oldCode || ignoreDirtyState)
                {
                    placeholder.IsDirty = false;
                    placeholdersToUpdate.Add(placeholder.WordField);
                    jsonPlaceholders.Add(newCode);

                    // to prevent an overflow limit chuncks of 1000 - just to be safe
                    if (placeholdersToUpdate.Count > 1000)
                    {
                        // Flushes once the batch passes 1000 fields, that is at 1001. SaveFields
                        // clears both lists, so the next batch starts empty.
                        this.SaveFields(placeholdersToUpdate, jsonPlaceholders);
                    }
                }
            }

            // Writes the remainder; an empty batch returns at once.
            this.SaveFields(placeholdersToUpdate, jsonPlaceholders);
        }

        /// <summary>
        /// Sends all codes to Word in one macro call and throws if the call reports failure. It
        /// then mirrors each code into the in-memory WordField, so later comparisons in Save see
        /// the new text, and clears both lists passed in.
        /// </summary>
        private void SaveFields(List<WordField> fields, List<string> codes)
        {
            if (!fields.Any())
            {
                return;
            }

            if (DocumentUtility.RunMacro<bool>(Publication.Document, WordMacro.UpdateFieldCodes, fields.ToArray(),
                    codes.ToArray()) == false)
                throw new Exception(VBABridge.LastException.ToString());

            for (var i = 0; i < fields.Count(); i++)
            {
                fields[i].Code = codes[i];
            }

            fields.Clear();
            codes.Clear();
        }

        // Swap each placeholder entry's Reference for the corresponding publication Reference for serialization.
        // Mutation is reverted after serialization by RestoreReferences.
        // No-op when not in traveling mode.
        private List<KeyValuePair<PlaceholderEntry, Reference>> SwapInPublicationReferences(
            WordPlaceholder placeholder,
            bool asTravelingLibrary,
            Dictionary<Reference, Reference> reducedReferenceCache)
        {
            // Returns the entries it changed together with their original references; an empty
            // list means there is nothing to restore.
            var originals = new List<KeyValuePair<PlaceholderEntry, Reference>>();
            if (!asTravelingLibrary || placeholder.Entries == null)
                return originals;
            try
            {
                foreach (var entry in placeholder.Entries)
                {
                    var current = entry.Reference;
                    if (current == null) continue;

                    // The cache is keyed by the original reference and shared by all placeholders
                    // in one Save, so each distinct reference gets one publication copy. A null
                    // result is cached as well and leaves the entry unchanged.
                    if (!reducedReferenceCache.TryGetValue(current, out var publicationReference))
                    {
                        publicationReference = Publication.CreatePublicationReference(current);
                        reducedReferenceCache[current] = publicationReference;
                    }
                    if (publicationReference == null) continue;

                    originals.Add(new KeyValuePair<PlaceholderEntry, Reference>(entry, current));
                    entry.SetReferenceForSerialization(publicationReference);
                }
            }
            catch
            {
                // Undoes the swaps made so far before rethrowing, so no entry keeps the reduced
                // reference.
                RestoreReferences(originals);
                throw;
            }
            return originals;
        }

        /// <summary>
        /// Puts each entry's original reference back through the same serialization setter.
        /// </summary>
        private static void RestoreReferences(List<KeyValuePair<PlaceholderEntry, Reference>> originals)
        {
            foreach (var pair in originals)
                pair.Key.SetReferenceForSerialization(pair.Value);
        }

        /// <summary>
        /// Holds back the collection's notifications and those of every current placeholder until
        /// ResumeEvents. Placeholders added later are not suspended by this call.
        /// </summary>
        public void SuspendEvents()
        {
            EventsSuspended = true;

            foreach (var placeholder in this)
                placeholder.SuspendEvents();
        }

        /// <summary>
        /// Replaces a placeholder that has several entries with one new placeholder per entry,
        /// placed one after another where the old field was and separated by single spaces. Returns
        /// null for a null placeholder or one with a single entry, and otherwise the new
        /// placeholders in entry order.
        /// </summary>
        public List<WordPlaceholder> SplitWordPlaceholder(WordPlaceholder placeholder)
        {
            List<WordPlaceholder> placeholders = new List<WordPlaceholder>();

            if (placeholder == null || placeholder.Entries.Count == 1)
                return null;

            WordField wordField = placeholder.WordField;

            // delete the current field code                
            wordField.Result.ParentContentControl.Delete(false);
            // The insertion point is one position before the start of the field code, captured
            // before the field is deleted.
            int start = wordField.Field.Code.Start - 1;

            Microsoft.Office.Interop.Word.Range range;

            // In a footnote, the insertion range is taken from the footnote and collapsed to the
            // result's start. Elsewhere it is a collapsed document range at the computed start.
            if (wordField.Result.StoryType == Microsoft.Office.Interop.Word.WdStoryType.wdFootnotesStory)
            {
                // Get the footnote reference range
                range = wordField.Result.Footnotes[1].Range;
                range.SetRange(wordField.Result.Start, wordField.Result.Start);
            }
            else
            {
                object rangeStart = start;
                object rangeEnd = start;

                range = Publication.Document.Range(ref rangeStart, ref rangeEnd);
            }

            // Deleting the field removes the old code from the document; the content control was
            // removed before it with its contents kept.
            wordField.Field.Delete();

            // Remove the placeholder from the list!!
            Remove(placeholder);

            // The Remove above runs OnCollectionChanged, which disposes the old placeholder and
            // clears any partner's link to it.
            WordPlaceholder result = null;

            for (int i = 0; i < placeholder.Entries.Count; i++)
            {
                var entry = placeholder.Entries[i];

                // Each new placeholder holds a single reference, so Add gives it both the entry's
                // prefix and its suffix. No association tag is carried over.
                result = Add(range, new List<Reference>() { entry.Reference }, entry.GetPlaceholderParameters(), null);
                placeholders.Add(result);

                // The next insertion point is derived from the content control that was just
                // created.
                range = result.WordField.Result.ParentContentControl.Range;

                // Move the range to the end, otherwise a bug is triggered.
                object direction = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd;
                range.Collapse(ref direction);
                // Moves one position past the control's end before the next placeholder is
                // inserted.
                range.SetRange(range.End + 1, range.End + 1);

                // Not for the last placeholder: insert a space to separate from the following place holder.
                if (i < placeholder.Entries.Count - 1)
                    range.InsertAfter(" ");

                // Move the range to the end, otherwise a bug is triggered.
                object finalDirection = Microsoft.Office.Interop.Word.WdCollapseDirection.wdCollapseEnd;
                range.Collapse(ref finalDirection);
            }

            return placeholders;
        }

        /// <summary>
        /// Clears the lock on every placeholder by passing null to SetLock.
        /// </summary>
        internal void ResetLocks()
        {
            // Reset all locks, because we most likely moved the text
            foreach (var placeholder in this)
                placeholder.SetLock(null);
        }

        /// <summary>
        /// Refresh the sorting of the placeholders in the collection in order to account for movements happening on the word document
        /// </summary>
        internal void RefreshSorting()
        {
            // Sorts a copy, then moves items into place one position at a time. Example: indices
            // [3, 1, 2] sort to [1, 2, 3]. Position 0 moves 1 from index 1 to 0, giving [1, 3, 2];
            // position 1 moves 2 from index 2 to 1; position 2 is already right. Each Move raises
            // a notification, or queues one while events are suspended.
            List<WordPlaceholder> sortedPlaceholders = new List<WordPlaceholder>(this);

            // List.Sort is not stable, so placeholders with equal IndexForSorting may end up in
            // either order.
            sortedPlaceholders.Sort((a, b) => a.IndexForSorting.CompareTo(b.IndexForSorting));

            for (int i = 0; i < sortedPlaceholders.Count; i++)
            {
                int indexInCollection = this.IndexOf(sortedPlaceholders[i]);
                if (indexInCollection != i)
                {
                    this.Move(indexInCollection, i);
                }
            }
        }
    }
}
