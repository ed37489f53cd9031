/*
 * Holds the switches that steer how entities are cloned into a target project: which parts of
 * knowledge items and references are copied, how existing target entities are matched, whether ids
 * and creation info are renewed, and how linked resources are handled. Every property setter goes
 * through ChangeProperty, which refuses changes once BuiltIn is set, so the lazily created static
 * presets act as shared frozen instances. The presets assign backing fields directly inside their
 * object initializers, which never passes through that guard. Callers who need other values take a
 * preset, call Clone to get an unfrozen copy, and change that copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// A new instance clones every content part, creates new ids, matches by id and by key, and
    /// updates creation info. Matching by reference identifier, resolving entity links, forced
    /// linked-resource copies, result collection and whole-project copy all start switched off.
    /// </summary>
    public class CitaviEntityCloneOptions
    {
        /// <summary>
        /// Returns an editable copy: BuiltIn is not carried over, so it stays false on the new
        /// instance even when this instance is a preset, and the copy's setters work again.
        /// </summary>
        public CitaviEntityCloneOptions Clone()
        {
            // Fields are assigned directly, so copying never reaches ChangeProperty. The linked
            // resource type list goes into a new List holding the same elements, so adding or
            // removing types on the copy leaves the source list untouched; a null list stays null.
            return new CitaviEntityCloneOptions
            {
                _cloneKnowledgeItemCategories = this._cloneKnowledgeItemCategories,
                _cloneKnowledgeItemGroups = this._cloneKnowledgeItemGroups,
                _cloneKnowledgeItemKeywords = this._cloneKnowledgeItemKeywords,
                _cloneLinkedResourceTypes = this._cloneLinkedResourceTypes == null ? null : new List<LinkedResourceType>(this._cloneLinkedResourceTypes),
                _cloneLocations = this._cloneLocations,
                _cloneQuotations = this._cloneQuotations,
                _cloneReferenceAbstract = this._cloneReferenceAbstract,
                _cloneReferenceCategories = this._cloneReferenceCategories,
                _cloneReferenceCustomField1 = this._cloneReferenceCustomField1,
                _cloneReferenceCustomField2 = this._cloneReferenceCustomField2,
                _cloneReferenceCustomField3 = this._cloneReferenceCustomField3,
                _cloneReferenceCustomField4 = this._cloneReferenceCustomField4,
                _cloneReferenceCustomField5 = this._cloneReferenceCustomField5,
                _cloneReferenceCustomField6 = this._cloneReferenceCustomField6,
                _cloneReferenceCustomField7 = this._cloneReferenceCustomField7,
                _cloneReferenceCustomField8 = this._cloneReferenceCustomField8,
                _cloneReferenceCustomField9 = this._cloneReferenceCustomField9,
                _cloneReferenceEvaluation = this._cloneReferenceEvaluation,
                _cloneReferenceGroups = this._cloneReferenceGroups,
                _cloneReferenceKeywords = this._cloneReferenceKeywords,
                _cloneReferenceNotes = this._cloneReferenceNotes,
                _cloneReferenceTableOfContents = this._cloneReferenceTableOfContents,
                _cloneReferenceTasks = this._cloneReferenceTasks,
                _collectResults = this._collectResults,
                _copyEntireProject = this._copyEntireProject,
                _createNewId = this._createNewId,
                _linkedResourceCloneOption = this._linkedResourceCloneOption,
                _linkedResourceForceCopy = this._linkedResourceForceCopy,
                _matchById = this._matchById,
                _matchByKey = this._matchByKey,
                _matchByReferenceIdentifier = this._matchByReferenceIdentifier,
                _resolveEntityLinks = this._resolveEntityLinks,
                _updateCreationAndModificationInfo = this._updateCreationAndModificationInfo
            };
        }

        /// <summary>
        /// Like the reference switches further down, each knowledge item switch defaults to true,
        /// so that part is cloned unless it is switched off.
        /// </summary>
        public bool CloneKnowledgeItemCategories
        {
            get => this._cloneKnowledgeItemCategories;
            // On a built-in preset ChangeProperty throws InvalidOperationException before the
            // field is written; reading is never guarded, so getters work on presets as well.
            set => this.ChangeProperty(() => this._cloneKnowledgeItemCategories = value);
        }
        private bool _cloneKnowledgeItemCategories = true;

        public bool CloneKnowledgeItemGroups
        {
            get => this._cloneKnowledgeItemGroups;
            set => this.ChangeProperty(() => this._cloneKnowledgeItemGroups = value);
        }
        private bool _cloneKnowledgeItemGroups = true;

        public bool CloneKnowledgeItemKeywords
        {
            get => this._cloneKnowledgeItemKeywords;
            set => this.ChangeProperty(() => this._cloneKnowledgeItemKeywords = value);
        }
        private bool _cloneKnowledgeItemKeywords = true;

        /// <summary>
        /// Unlike the boolean switches, this list starts out null, and no preset sets it. The
        /// getter returns the stored list itself, so changes made through it show up in this
        /// instance.
        /// </summary>
        public List<LinkedResourceType> CloneLinkedResourceTypes
        {
            get => this._cloneLinkedResourceTypes;
            // Only replacing the list is guarded by ChangeProperty; the assigned list is stored as
            // given, not copied.
            set => this.ChangeProperty(() => this._cloneLinkedResourceTypes = value);
        }
        private List<LinkedResourceType> _cloneLinkedResourceTypes;

        public bool CloneLocations
        {
            get => this._cloneLocations;
            set => this.ChangeProperty(() => this._cloneLocations = value);
        }
        private bool _cloneLocations = true;

        public bool CloneQuotations
        {
            get => this._cloneQuotations;
            set => this.ChangeProperty(() => this._cloneQuotations = value);
        }
        private bool _cloneQuotations = true;

        public bool CloneReferenceAbstract
        {
            get => this._cloneReferenceAbstract;
            set => this.ChangeProperty(() => this._cloneReferenceAbstract = value);
        }

        private bool _cloneReferenceAbstract = true;

        public bool CloneReferenceCategories
        {
            get => this._cloneReferenceCategories;
            set => this.ChangeProperty(() => this._cloneReferenceCategories = value);
        }
        private bool _cloneReferenceCategories = true;

        /// <summary>
        /// The nine custom field switches are independent of each other; Clone copies each one
        /// separately, and none of the presets turns any of them off.
        /// </summary>
        public bool CloneReferenceCustomField1
        {
            get => _cloneReferenceCustomField1;
            set => this.ChangeProperty(() => _cloneReferenceCustomField1 = value);
        }
        private bool _cloneReferenceCustomField1 = true;

        public bool CloneReferenceCustomField2
        {
            get => this._cloneReferenceCustomField2;
            set => this.ChangeProperty(() => this._cloneReferenceCustomField2 = value);
        }
        private bool _cloneReferenceCustomField2 = true;

        public bool CloneReferenceCustomField3
        {
            get => this._cloneReferenceCustomField3;
            set => this.ChangeProperty(() => this._cloneReferenceCustomField3 = value);
        }
        private bool _cloneReferenceCustomField3 = true;

        public bool CloneReferenceCustomField4
        {
            get => this._cloneReferenceCustomField4;
            set => this.ChangeProperty(() => this._cloneReferenceCustomField4 = value);
        }
        private bool _cloneReferenceCustomField4 = true;

        public bool CloneReferenceCustomField5
        {
            get => this._cloneReferenceCustomField5;
            set => this.ChangeProperty(() => this._cloneReferenceCustomField5 = value);
        }
        private bool _cloneReferenceCustomField5 = true;

        public bool CloneReferenceCustomField6
        {
            get => this._cloneReferenceCustomField6;
            set => this.ChangeProperty(() => this._cloneReferenceCustomField6 = value);
        }
        private bool _cloneReferenceCustomField6 = true;

        public bool CloneReferenceCustomField7
        {
            get => this._cloneReferenceCustomField7;
            set => this.ChangeProperty(() => this._cloneReferenceCustomField7 = value);
        }
        private bool _cloneReferenceCustomField7 = true;

        public bool CloneReferenceCustomField8
        {
            get => this._cloneReferenceCustomField8;
            set => this.ChangeProperty(() => this._cloneReferenceCustomField8 = value);
        }
        private bool _cloneReferenceCustomField8 = true;

        public bool CloneReferenceCustomField9
        {
            get => this._cloneReferenceCustomField9;
            set => this.ChangeProperty(() => this._cloneReferenceCustomField9 = value);
        }
        private bool _cloneReferenceCustomField9 = true;

        public bool CloneReferenceEvaluation
        {
            get => this._cloneReferenceEvaluation;
            set => this.ChangeProperty(() => this._cloneReferenceEvaluation = value);
        }

        private bool _cloneReferenceEvaluation = true;

        public bool CloneReferenceGroups
        {
            get => this._cloneReferenceGroups;
            set => this.ChangeProperty(() => this._cloneReferenceGroups = value);
        }
        private bool _cloneReferenceGroups = true;

        public bool CloneReferenceKeywords
        {
            get => this._cloneReferenceKeywords;
            set => this.ChangeProperty(() => this._cloneReferenceKeywords = value);
        }
        private bool _cloneReferenceKeywords = true;

        public bool CloneReferenceNotes
        {
            get => this._cloneReferenceNotes;
            set => this.ChangeProperty(() => this._cloneReferenceNotes = value);
        }

        private bool _cloneReferenceNotes = true;

        public bool CloneReferenceTableOfContents
        {
            get => this._cloneReferenceTableOfContents;
            set => this.ChangeProperty(() => this._cloneReferenceTableOfContents = value);
        }
        private bool _cloneReferenceTableOfContents = true;

        public bool CloneReferenceTasks
        {
            get => this._cloneReferenceTasks;
            set => this.ChangeProperty(() => this._cloneReferenceTasks = value);
        }
        private bool _cloneReferenceTasks = true;

        /// <summary>
        /// Marks a frozen preset. The private setter limits writes to this class, and only the
        /// static presets set it to true; Clone and the constructor leave it false.
        /// </summary>
        public bool BuiltIn { get; private set; }

        /// <summary>
        /// Collect created/modified entities during the clone operation.
        /// </summary>
        internal bool CollectResults
        {
            get => this._collectResults;
            set => this.ChangeProperty(() => this._collectResults = value);
        }
        /// <summary>
        /// Starts false, is carried over by Clone, and is not turned on by any preset.
        /// </summary>
        private bool _collectResults;

        /// <summary>
        /// Clone the entire project.
        /// </summary>
        internal bool CopyEntireProject
        {
            get => this._copyEntireProject;
            set => this.ChangeProperty(() => this._copyEntireProject = value);
        }
        /// <summary>
        /// Starts false, is carried over by Clone, and is not turned on by any preset.
        /// </summary>
        private bool _copyEntireProject;

        /// <summary>
        /// Creates a new <see cref="ICitaviEntity.Id"/>.
        /// </summary>
        public bool CreateNewId
        {
            get => this._createNewId;
            set => this.ChangeProperty(() => this._createNewId = value);
        }
        /// <summary>
        /// Defaults to true; CreateWorkingCopy and RetainOriginalId turn it off so clones keep the
        /// source ids.
        /// </summary>
        private bool _createNewId = true;

        /// <summary>
        /// Indicates how to clone and reference (and update) <see cref="ILinkedResource"/>s in target project.
        /// </summary>       
        [EditorBrowsable(EditorBrowsableState.Never)]
        public LinkedResourceCloneOption LinkedResourceCloneOption
        {
            get => this._linkedResourceCloneOption;
            set => this.ChangeProperty(() => this._linkedResourceCloneOption = value);
        }
        /// <summary>
        /// Left at the enum's zero value unless set; CreateWorkingCopy and RetainOriginalId set it
        /// to LinkedResourceCloneOption.Clone.
        /// </summary>
        private LinkedResourceCloneOption _linkedResourceCloneOption;

        /// <summary>
        /// Indicates wether to resolve <see cref="ILinkedResource"/>s paths anyway even if they are not cloned
        /// </summary>
        internal bool LinkedResourceForceCopy
        {
            get => this._linkedResourceForceCopy;
            set => this.ChangeProperty(() => this._linkedResourceForceCopy = value);
        }
        /// <summary>
        /// Only the CopyPaste preset turns this on.
        /// </summary>
        private bool _linkedResourceForceCopy;

        /// <summary>
        /// Tries to match the <see cref="ICitaviEntity.Id"/>
        /// </summary>
        public bool MatchById
        {
            get => this._matchById;
            set => this.ChangeProperty(() => this._matchById = value);
        }
        /// <summary>
        /// Id and key matching both start on. CreateWorkingCopy turns both off, while CopyPaste
        /// turns off only id matching, so pasted entities can still be matched by key.
        /// </summary>
        private bool _matchById = true;

        /// <summary>
        /// Tries to match the <see cref="ICitaviEntity.IdFromProject"/>
        /// </summary>
        public bool MatchByKey
        {
            get => this._matchByKey;
            set => this.ChangeProperty(() => this._matchByKey = value);
        }
        /// <summary>
        /// Defaults to true; of the presets, only CreateWorkingCopy sets it to false.
        /// </summary>
        private bool _matchByKey = true;

        /// <summary>
        /// Tries to match <see cref="IReference"/>s by the <see cref="IReference.ReferenceSourceIdentifier"/>
        /// </summary>
        public bool MatchByReferenceIdentifier
        {
            get => this._matchByReferenceIdentifier;
            set => this.ChangeProperty(() => this._matchByReferenceIdentifier = value);
        }
        /// <summary>
        /// Starts false. CreateWorkingCopy sets it to false explicitly as well, so no preset
        /// enables this kind of matching.
        /// </summary>
        private bool _matchByReferenceIdentifier;


        /// <summary>
        /// Indicates wether to resolve/update references in the entity graph like <see cref="IReference.ReferenceLinks"/> or <see cref="IQuotation.QuotationLinks"/>
        /// </summary>
        public bool ResolveEntityLinks
        {
            get => this._resolveEntityLinks;
            set => this.ChangeProperty(() => this._resolveEntityLinks = value);
        }
        /// <summary>
        /// Starts false; only the CopyPaste preset enables resolving links between entities.
        /// </summary>
        private bool _resolveEntityLinks;

        /// <summary>
        /// For <see cref="IQuotation"/>s: Defines the <see cref="IReference"/>s to move <see cref="IQuotation"/>s
        /// </summary>
        public IEnumerable<Guid> TargetReferenceIds
        {
            get => this._targetReferenceIds;
            set => this.ChangeProperty(() => this._targetReferenceIds = value);
        }
        /// <summary>
        /// Starts null and is not set by any preset.
        /// </summary>
        private IEnumerable<Guid> _targetReferenceIds;

        /// <summary>
        /// Updates the CreationAndModification info of the clones.
        /// </summary>
        public bool UpdateCreationAndModificationInfo
        {
            get => this._updateCreationAndModificationInfo;
            set => this.ChangeProperty(() => this._updateCreationAndModificationInfo = value);
        }
        /// <summary>
        /// Defaults to true; CreateWorkingCopy, KeepCreationAndModification and RetainOriginalId
        /// set it to false so clones keep the source timestamps.
        /// </summary>
        private bool _updateCreationAndModificationInfo = true;

        /// <summary>
        /// Takes each assignment as a delegate so that the BuiltIn check runs first. When it
        /// throws, the action never runs and the field keeps its old value. Example:
        /// CitaviEntityCloneOptions.Default.MatchById = false throws, while
        /// Default.Clone().MatchById = false succeeds.
        /// </summary>
        private void ChangeProperty(Action action)
        {
            if (this.BuiltIn)
                throw new InvalidOperationException("Cannot change built-in options. Create a new CitaviEntityCloneOptions instance instead.");

            action();
        }

        /// <summary>
        /// Creates options used when creating a working copy of a <see cref="Project"/>.
        /// </summary>
        public static CitaviEntityCloneOptions CreateWorkingCopy
        {
            // EnsureInitialized builds the instance on the first read and stores it; if threads
            // race, the factory may run more than once, but every caller receives the one stored
            // object. BuiltIn is set first in the initializer, and the rest are backing fields,
            // not properties; assigning a property such as CreateNewId here would reach
            // ChangeProperty after BuiltIn became true and throw.
            get => LazyInitializer.EnsureInitialized(ref _createWorkingCopy, () =>
                              new CitaviEntityCloneOptions
                              {
                                  BuiltIn = true,
                                  _linkedResourceCloneOption = LinkedResourceCloneOption.Clone,
                                  _createNewId = false,
                                  _matchById = false,
                                  _matchByKey = false,
                                  _matchByReferenceIdentifier = false,
                                  _updateCreationAndModificationInfo = false
                              });
        }
        /// <summary>
        /// Shared cached instance, null until CreateWorkingCopy is first read.
        /// </summary>
        private static CitaviEntityCloneOptions _createWorkingCopy;

        /// <summary>
        /// Creates options used when copy and pasting entities (i.e. notes, quotations...) between <see cref="Project"/>.
        /// </summary>
        public static CitaviEntityCloneOptions CopyPaste
        {
            // Everything not listed keeps the constructor defaults, so key matching, new ids and
            // updated creation info stay on for pasted entities.
            get => LazyInitializer.EnsureInitialized(ref _copyPaste, () =>
                              new CitaviEntityCloneOptions
                              {
                                  BuiltIn = true,
                                  _linkedResourceForceCopy = true,
                                  _matchById = false,
                                  _resolveEntityLinks = true
                              });
        }
        /// <summary>
        /// Shared cached instance, null until CopyPaste is first read.
        /// </summary>
        private static CitaviEntityCloneOptions _copyPaste;

        /// <summary>
        /// Creates default options
        /// </summary>
        public static CitaviEntityCloneOptions Default
        {
            // Holds the same values as a newly constructed instance but is frozen; callers who
            // want editable defaults construct a new instance or clone this one.
            get => LazyInitializer.EnsureInitialized(ref _default, () => new CitaviEntityCloneOptions { BuiltIn = true });
        }
        /// <summary>
        /// Shared cached instance, null until Default is first read.
        /// </summary>
        private static CitaviEntityCloneOptions _default;

        /// <summary>
        /// Creates options used when cloning entities but retain the existing creation and modification information.
        /// </summary>
        public static CitaviEntityCloneOptions KeepCreationAndModification
        {
            // Differs from Default only in keeping the source creation and modification info.
            get => LazyInitializer.EnsureInitialized(ref _keepCreationAndModification, () =>
                              new CitaviEntityCloneOptions
                              {
                                  BuiltIn = true,
                                  _updateCreationAndModificationInfo = false
                              });
        }
        /// <summary>
        /// Shared cached instance, null until KeepCreationAndModification is first read.
        /// </summary>
        private static CitaviEntityCloneOptions _keepCreationAndModification;

        /// <summary>
        /// Creates options used when cloning entities retaining the original Ids.
        /// </summary>
        public static CitaviEntityCloneOptions RetainOriginalId
        {
            // Differs from CreateWorkingCopy only in leaving id and key matching at their default
            // of on; matching by reference identifier stays off in both.
            get => LazyInitializer.EnsureInitialized(ref _retainOriginalId, () =>
                              new CitaviEntityCloneOptions
                              {
                                  BuiltIn = true,
                                  _linkedResourceCloneOption = LinkedResourceCloneOption.Clone,
                                  _createNewId = false,
                                  _updateCreationAndModificationInfo = false
                              });
        }
        /// <summary>
        /// Shared cached instance, null until RetainOriginalId is first read.
        /// </summary>
        private static CitaviEntityCloneOptions _retainOriginalId;
    }
}
