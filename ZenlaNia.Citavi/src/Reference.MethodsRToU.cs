/*
 * Copies an edited copy of a reference back into the live one, rebuilds project links, renders
 * text previews and applies property values that arrive from other users. ReplaceContentByEditItem
 * compares the scalar value data, the three rich-text parts and each related list or single
 * relation against the edit copy. It replaces only the parts that differ and collects their
 * descriptors, so notifications go out together at the end, or as one reset.
 * UpdateMultiUserChanges writes each incoming value either through its property descriptor or
 * straight from its database column, then clears rich-text renderings that are now stale.
 * ToString(TextFormat) caches the RTF preview in _lastRtf, and some update paths set _updateRtf so
 * the cache is rebuilt on the next call.
 */
using Newtonsoft.Json;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// Represents the bibliographic object.
    /// </summary>
    public sealed partial class Reference : CitaviEntity, IProjectEntity<Reference>, ICitaviEntity<Reference>, ICitaviEntity, IComparable, IComparable<Reference>, IResortAfterItemChange<Reference>, ICategorizable, IGroupable, ITaggable, IHasPageRange, IHasLinkedResource, IDetachable, IHasLinkedResourceInternal
    {
        /// <summary>
        /// Copies editItem into this reference part by part and returns whether any descriptor is
        /// left in the change list. When e is null, every relation helper is told to handle
        /// resorting, and the ReferenceType assignment runs with notifications suspended. When e is
        /// given and is not a reset, the notification for e.Property is raised early and dropped
        /// from the list. When e is a reset, a single reset notification replaces the per-property
        /// ones.
        /// </summary>
        internal bool ReplaceContentByEditItem(Reference editItem, ReplaceContentByEditItemOption replaceContentOption, CitaviPropertyChangedEventArgs e = null)
        {
            /* 
             * There are two types of properties: scalar properties and relations.
             * With scalar properties (e.g. Title, Abstract, Publisher etc)
             * it's no problem if you change the content of the whole reference
             * because there is ether a some value or null.
             * 
             * But for referential property types like ReferenceType, Publisher, Periodical etc.
             * updating a reference is more complicated.
             * 
             * To handle these cases, there must be a mechanism to track if an
             * referential Property of the editItem is unchanged or if it has changes.
             * 
             * Another special problem for referential properties is:
             * For some properties the order of the different items is important,
             * e.g. order for Keywords or Authors.
             */

            /// Handle scalar properties
            var changedPropertyDescriptors = _valueData.GetChanges(editItem._valueData).ToList();
            // GetChanges yields the descriptors whose values differ. Any difference at all
            // replaces the whole value data, not just the differing fields.
            if (changedPropertyDescriptors.Any())
            {
                // The new value data is editItem's data cloned with this reference as its owner,
                // so it is not shared with editItem's owner.
                _valueData = editItem._valueData.Clone(this);
                if (e != null && !e.IsReset)
                {
                    // The short title is recomputed before the notification, so listeners of
                    // e.Property already see the updated short title.
                    UpdateShortTitle(ShortTitleDataChange.All, false, true);
                    OnPropertyChanged((ReferencePropertyDescriptor)e.Property, e.OldValue);
                    // Removed here so the notification loop at the end does not raise e.Property a
                    // second time.
                    changedPropertyDescriptors.Remove((ReferencePropertyDescriptor)e.Property);
                }
            }

            /// Handle scalar properties where _valueData holds a reference (clone) not a value.
            if (_abstract._valueData.GetChanges(editItem._abstract._valueData).Any())
            {
                // Abstract, Evaluation and TableOfContents each keep their own _valueData object,
                // so the comparison above does not cover them. Each is compared and cloned on its
                // own and reported under its single descriptor.
                _abstract._valueData = editItem._abstract._valueData.Clone(_abstract);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Abstract);
            }
            if (_evaluation._valueData.GetChanges(editItem._evaluation._valueData).Any())
            {
                _evaluation._valueData = editItem._evaluation._valueData.Clone(_evaluation);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Evaluation);
            }
            if (_tableOfContents._valueData.GetChanges(editItem._tableOfContents._valueData).Any())
            {
                _tableOfContents._valueData = editItem._tableOfContents._valueData.Clone(_tableOfContents);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.TableOfContents);
            }

            /// Handle multiple referential properties
            /// Authors, Categories, Collaborators, Editors, Groups, Keywords,
            ///  Locations, Organizations, OthersInvolved
            if (!_authors.SequenceEqual(editItem._authors, IdEqualityComparer.Default))
            {
                // Authors are compared as an ordered sequence of ids, so reordering the same
                // authors counts as a change. The helper receives the list selector, the project's
                // Persons pool, the option and a factory that builds a Person from a template
                // while keeping its original id.
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Authors, project => project.Persons, replaceContentOption, 
                    template => new Person(Project, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Authors);
            }
            // Under SyncBibliographicInformation, categories, groups, keywords, locations,
            // quotations and tasks are skipped entirely. Only the person lists, parent reference,
            // periodical, publishers, reference type and series title can change on that path.
            if (replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation && // Update from mendeley
                !_categories.ContentEquals(editItem._categories, false, IdEqualityComparer.Default))
            {
                // Categories are drawn from project.AllCategories, and no factory is passed,
                // unlike for persons.
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Categories, project => project.AllCategories, replaceContentOption,
                    null, handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Categories);
            }
            // Collaborators, editors, organizations, others involved and translators all follow
            // the author pattern: an ordered id comparison, the Persons pool and a Person factory.
            if (!_collaborators.SequenceEqual(editItem._collaborators, IdEqualityComparer.Default))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Collaborators, project => project.Persons, replaceContentOption, 
                    template => new Person(Project, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Collaborators);
            }
            if (!_editors.SequenceEqual(editItem._editors, IdEqualityComparer.Default))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Editors, project => project.Persons, replaceContentOption, 
                    template => new Person(Project, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Editors);
            }
            if (replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation && // Update from mendeley
                !_groups.ContentEquals(editItem._groups, false, IdEqualityComparer.Default))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Groups, project => project.Groups, replaceContentOption,
                    null, handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Groups);
            }
            if (replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation && // Update from mendeley
                !_keywords.ContentEquals(editItem._keywords, false, IdEqualityComparer.Default))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Keywords, project => project.Keywords, replaceContentOption,
                    null, handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Keywords);
            }
            if (replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation && // Update from mendeley
                !_locations.ContentEquals(editItem._locations, false, IdEqualityComparer.Default))
            {
                // Locations use the overload without a project pool, and their factory binds each
                // new Location to this reference instead of to Project. Quotations and tasks below
                // work the same way.
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Locations, replaceContentOption,
                    template => new Location(this, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Locations);
            }
            if (!_organizations.SequenceEqual(editItem._organizations, IdEqualityComparer.Default))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Organizations, project => project.Persons, replaceContentOption, 
                    template => new Person(Project, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Organizations);
            }
            if (!_othersInvolved.SequenceEqual(editItem._othersInvolved, IdEqualityComparer.Default))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.OthersInvolved, project => project.Persons, replaceContentOption, 
                    template => new Person(Project, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.OthersInvolved);
            }

            /// Handle single referential properties
            /// ParentReference, Periodicals, Publishers, Quotations, SeriesTitle, Tasks, Translators
            if (IdEqualityComparer.Default.Equals(_parentReference, editItem._parentReference) == false)
            {
                // Single relations pass a getter on the backing field and a setter that assigns
                // through the public property. The property's setter logic therefore runs when the
                // relation is replaced.
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item._parentReference, (item, subItem) => item.ParentReference = subItem, project => project.References, replaceContentOption,
                    template => new Reference(Project, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.ParentReference);
            }
            // Periodical and series title are compared by id, so a different object that carries
            // the same id does not count as a change.
            if (!IdEqualityComparer.Default.Equals(_periodical, editItem._periodical))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item._periodical, (item, subItem) => item.Periodical = subItem, project => project.Periodicals, replaceContentOption,
                    template => new Periodical(Project, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Periodical);
            }
            // Publishers are a list, so unlike the single relations around them they use the
            // ordered-sequence comparison and the list overload of the helper.
            if (!_publishers.SequenceEqual(editItem._publishers, IdEqualityComparer.Default))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Publishers, project => project.Publishers, replaceContentOption,
                     template => new Publisher(Project, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Publishers);
            }
            if (replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation && // Update from mendeley
                !_quotations.SequenceEqual(editItem._quotations, IdEqualityComparer.Default))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Quotations, replaceContentOption,
                    template => new KnowledgeItem(this, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Quotations);
            }
            // ReferenceType is compared with != rather than by id and is assigned through the
            // property. The surrounding suspend and resume happen only when e is null, and the
            // change is then announced by the final loop.
            if (_referenceType != editItem._referenceType)
            {
                if (e == null)
                    SuspendPropertyChangeNotification();
                ReferenceType = editItem._referenceType;
                if (e == null)
                    ResumePropertyChangeNotification();
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.ReferenceType);
            }
            if (!IdEqualityComparer.Default.Equals(_seriesTitle, editItem._seriesTitle))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item._seriesTitle, (item, subItem) => item.SeriesTitle = subItem, project => project.SeriesTitles, replaceContentOption,
                    template => new SeriesTitle(Project, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.SeriesTitle);
            }
            if (replaceContentOption != ReplaceContentByEditItemOption.SyncBibliographicInformation && // Update from mendeley
                !_tasks.ContentEquals(editItem._tasks, false, IdEqualityComparer.Default))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Tasks, replaceContentOption,
                    template => new TaskItem(this, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Tasks);
            }
            if (!_translators.SequenceEqual(editItem._translators, IdEqualityComparer.Default))
            {
                ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item.Translators, project => project.Persons, replaceContentOption, 
                    template => new Person(Project, template, CitaviEntityCloneOptions.RetainOriginalId), handleResorting: e == null);
                changedPropertyDescriptors.Add(ReferencePropertyDescriptor.Translators);
            }

            /// Notify changed properties.

            if (e != null && e.IsReset)
            {
                // Reset path: the RTF preview is marked stale, the short title is recomputed, and
                // one reset notification stands in for the per-property notifications.
                _updateRtf = true;
                UpdateShortTitle(ShortTitleDataChange.All, false, true);
                OnReset();
                return changedPropertyDescriptors.Any();
            }

            // Each recorded descriptor is notified with a null old value, because previous values
            // were not kept while copying.
            foreach (ReferencePropertyDescriptor descriptor in changedPropertyDescriptors.ToArray())
                OnPropertyChanged(descriptor, null);

            return changedPropertyDescriptors.Any();
        }
        /// <summary>
        /// A null bitmap clears the cover. Any other bitmap is saved as a JPEG to a fresh temporary
        /// path, and that file becomes the new cover as a LinkedResource with AttachmentAction.Move
        /// and AttachmentNaming.Rename.
        /// </summary>
        public void SetCoverFromBitmap(Bitmap cover)
        {
            if (cover == null)
            {
                CoverPath = null;
                return;
            }
            var image = Path2.GetTempFileName("jpg", true);
            // The image is saved in JPEG format whatever format the bitmap was loaded from, so
            // that it matches the jpg extension of the temporary path.
            cover.Save(image, ImageFormat.Jpeg);
            CoverPath = new LinkedResource(image, AttachmentAction.Move, AttachmentNaming.Rename);
        }

        /// <summary>
        /// Passes the project to each related collection that has already been created; collections
        /// that are still null are skipped. The base implementation runs last. Periodical, series
        /// title and parent reference are single fields and are not visited here.
        /// </summary>
        internal override void SetProject(Project project)
        {
            if (_authors != null)
                _authors.SetProject(project);

            if (_categories != null)
                _categories.SetProject(project);

            if (_childReferences != null)
                _childReferences.SetProject(project);

            if (_collaborators != null)
                _collaborators.SetProject(project);

            if (_editors != null)
                _editors.SetProject(project);

            if (_groups != null)
                _groups.SetProject(project);

            if (_keywords != null)
                _keywords.SetProject(project);

            if (_locations != null)
                _locations.SetProject(project);

            if (_organizations != null)
                _organizations.SetProject(project);

            if (_othersInvolved != null)
                _othersInvolved.SetProject(project);

            if (_publishers != null)
                _publishers.SetProject(project);

            if (_quotations != null)
                _quotations.SetProject(project);

            if (_tasks != null)
                _tasks.SetProject(project);

            if (_translators != null)
                _translators.SetProject(project);

            base.SetProject(project);
        }
        /// <summary>
        /// Looks up the descriptor for propertyId and lets it write the value, so the conversion
        /// and validation are whatever that descriptor applies.
        /// </summary>
        public void SetValue(ReferencePropertyId propertyId, object value)
        {
            ReferencePropertyDescriptor.GetPropertyDescriptor(propertyId).SetValue(this, value);
        }
        public override string ToString()
        {
            return FullName;
        }
        /// <summary>
        /// HTML is composed fresh on every call with simple preview options and is never cached.
        /// RTF comes from _lastRtf, which is rebuilt only while _updateRtf is set. Any other format
        /// is plain text derived from that cached RTF.
        /// </summary>
        public string ToString(TextFormat textFormat)
        {
            if (textFormat == TextFormat.Html)
            {
                var options = Citations.PreviewCompositionOptions.CreateSimplePreviewOptions();
                options.TextFormat = textFormat;
                return CitationManager.ComposePreview(new[] { this }, options);
            }

            if (_updateRtf)
            {
                // The cached RTF uses CitationManager's default preview options, unlike the HTML
                // branch above.
                _lastRtf = CitationManager.ComposePreview(new[] { this });
                _updateRtf = false;
            }

            if (textFormat == TextFormat.Rtf)
                return _lastRtf;

            var result = RtfUtility.RtfToPlainText(_lastRtf);
            // Tabs become single spaces, so "A\tB" is returned as "A B". The IndexOf check skips
            // Replace when the text has no tab.
            if (result.IndexOf('\t') != -1)
                return result.Replace("\t", " ");

            return result;
        }
        /// <summary>
        /// Tells the persistence manager that DateForSorting changed, and also YearResolved for
        /// DesktopCloud projects. The same two fields are then marked on every child reference
        /// whose type is allowed under this reference's type.
        /// </summary>
        private void TrackDateForSortingAndYearResolvedAsDirty()
        {
            Project.PersistenceManager.TrackModified(this, nameof(DateForSorting));

            if (Project?.ProjectType == ProjectType.DesktopCloud)
            {
                Project.PersistenceManager.TrackModified(this, nameof(YearResolved));
            }

            // If this is a clippings collection, all clippings need to be updated
            if (ReferenceType.AllowedChildren.Any())
            {
                // The matching children are copied into a list before tracking, so the tracking
                // calls never run while ChildReferences is being enumerated.
                foreach (var allowedChild in ChildReferences.Where(a => ReferenceType.AllowedChildren.Contains(a.ReferenceType)).ToList())
                {
                    Project.PersistenceManager.TrackModified(allowedChild, nameof(DateForSorting));
                    if (Project?.ProjectType == ProjectType.DesktopCloud)
                    {
                        Project.PersistenceManager.TrackModified(allowedChild, nameof(YearResolved));
                    }
                }
            }
        }
        /// <summary>
        /// Throws ParentReferenceTypeMismatchException at the first child whose type is not allowed
        /// under newReferenceType. The message names the current and the new type by their
        /// localized child names. It returns normally when there are no children or when all
        /// children fit.
        /// </summary>
        private void TryChangeReferenceType(ReferenceType newReferenceType)
        {
            foreach (var item in ChildReferences)
            {
                if (newReferenceType.AllowedChildren.Contains(item.ReferenceType) == false)
                    throw new ParentReferenceTypeMismatchException(string.Format(Strings.ReferenceTypeHierarchyException, ReferenceType.NameLocalizedAsChild, newReferenceType.NameLocalizedAsChild));
            }
        }
        /// <summary>
        /// Applies each incoming property value. Id is ignored, and ShortTitleUpdateType is written
        /// through its descriptor and goes no further. Properties without a table column, as well
        /// as Periodical and SeriesTitle, are written through the descriptor. All others are
        /// written from the database value and then notified with their prior value. Once all
        /// values are applied, any rich-text part that received new data has its derived renderings
        /// cleared.
        /// </summary>
        internal void UpdateMultiUserChanges(IEnumerable<PropertyValuePair<Reference>> propertyValues)
        {
            foreach (var propertyValue in propertyValues)
            {
                var propertyDescriptor = (ReferencePropertyDescriptor)propertyValue.Property;
                switch (propertyDescriptor.PropertyId)
                {
                    case ReferencePropertyId.Id:
                        continue;

                    case ReferencePropertyId.CoverPath:
                        {
                            // The cover field is cleared and notified first. Because this case
                            // ends with break rather than continue, the incoming value then also
                            // goes through the generic handling below.
                            var oldValue = _coverPath;
                            _coverPath = null;
                            OnPropertyChanged(ReferencePropertyDescriptor.CoverPath, oldValue);
                            // The detached cover is the one that was replaced. The returned task
                            // is not awaited, so this method does not wait for the detach to
                            // finish.
                            oldValue?.DetachAsync();
                            break;
                        }
                    case ReferencePropertyId.ShortTitleUpdateType:
                        propertyDescriptor.SetValue(this, propertyValue.Value);
                        continue;
                }

                var tableFieldDescriptor = propertyDescriptor.CorrespondingTableFieldDescriptor;
                // Without a table column there is no database setter, so the value can only go
                // through the descriptor.
                var setValueOnly = tableFieldDescriptor == null;

                switch (propertyDescriptor.PropertyId)
                {
                    case ReferencePropertyId.Periodical:
                    case ReferencePropertyId.SeriesTitle:
                        setValueOnly = true;
                        break;
                }

                if (setValueOnly)
                {
                    // YearResolved and DateForSorting reach this branch without being written, and
                    // they are not notified either.
                    if (propertyDescriptor != ReferencePropertyDescriptor.YearResolved && propertyDescriptor != ReferencePropertyDescriptor.DateForSorting)
                        propertyDescriptor.SetValue(this, propertyValue.Value);

                    continue;
                }

                // Store the old value to pass it to the OnPropertyChanged call.
                var oldPropertyValue = GetValue(propertyDescriptor.PropertyId);

                // Set the column value in the presolve context... 
                tableFieldDescriptor.SetValueFromDb(this, propertyValue.Value);

                // Any column write marks the cached RTF preview as stale, so the next
                // ToString(TextFormat) call for RTF or plain text rebuilds it.
                _updateRtf = true;

                // ... and call OnPropertyChanged.
                OnPropertyChanged(propertyDescriptor, oldPropertyValue);
            }

            // Runs once after all values are applied, whichever abstract field arrived. Only the
            // rendering that matches TextSourceTextFormat is kept. For example, with an Html
            // source, TextRtf and TextText are cleared and TextHtml stays. AbstractRtf is then
            // notified with a null old value.
            if (propertyValues.Where(propertyValue => propertyValue.Property == ReferencePropertyDescriptor.Abstract ||
                propertyValue.Property == ReferencePropertyDescriptor.AbstractHtml ||
                propertyValue.Property == ReferencePropertyDescriptor.AbstractRtf ||
                propertyValue.Property == ReferencePropertyDescriptor.AbstractComplexity).Any())
            {
                // Remove text source when text or complexity was updated
                switch (_abstract.TextSourceTextFormat)
                {
                    case TextFormat.Text:
                        _abstract._valueData.TextHtml = null;
                        _abstract._valueData.TextRtf = null;
                        break;
                    case TextFormat.Html:
                        // Do not remove html -> it is needed as text source. Remove rtf and text instead.
                        _abstract._valueData.TextRtf = null;
                        _abstract._valueData.TextText = null;
                        break;
                    case TextFormat.Rtf:
                        // Do not remove Rtf -> it is needed as text source. Remove html and text instead.
                        _abstract._valueData.TextHtml = null;
                        _abstract._valueData.TextText = null;
                        break;
                }

                OnPropertyChanged(ReferencePropertyDescriptor.AbstractRtf, null);
            }

            // Same clearing rule for the evaluation: the source format's rendering stays, the
            // other two are nulled, and EvaluationRtf is notified.
            if (propertyValues.Where(propertyValue => propertyValue.Property == ReferencePropertyDescriptor.Evaluation ||
                propertyValue.Property == ReferencePropertyDescriptor.EvaluationHtml ||
                propertyValue.Property == ReferencePropertyDescriptor.EvaluationRtf ||
                propertyValue.Property == ReferencePropertyDescriptor.EvaluationComplexity).Any())
            {
                // Remove text source when text or complexity was updated
                switch (_evaluation.TextSourceTextFormat)
                {
                    case TextFormat.Text:
                        _evaluation._valueData.TextHtml = null;
                        _evaluation._valueData.TextRtf = null;
                        break;
                    case TextFormat.Html:
                        // Do not remove html -> it is needed as text source. Remove rtf and text instead.
                        _evaluation._valueData.TextRtf = null;
                        _evaluation._valueData.TextText = null;
                        break;
                    case TextFormat.Rtf:
                        // Do not remove Rtf -> it is needed as text source. Remove html and text instead.
                        _evaluation._valueData.TextHtml = null;
                        _evaluation._valueData.TextText = null;
                        break;
                }

                OnPropertyChanged(ReferencePropertyDescriptor.EvaluationRtf, null);
            }

            // Same clearing rule for the table of contents, which ends with a TableOfContentsRtf
            // notification.
            if (propertyValues.Where(propertyValue => propertyValue.Property == ReferencePropertyDescriptor.TableOfContents ||
                propertyValue.Property == ReferencePropertyDescriptor.TableOfContentsHtml ||
                propertyValue.Property == ReferencePropertyDescriptor.TableOfContentsRtf ||
                propertyValue.Property == ReferencePropertyDescriptor.TableOfContentsComplexity).Any())
            {
                // Remove text source when text or complexity was updated
                switch (_tableOfContents.TextSourceTextFormat)
                {
                    case TextFormat.Text:
                        _tableOfContents._valueData.TextHtml = null;
                        _tableOfContents._valueData.TextRtf = null;
                        break;
                    case TextFormat.Html:
                        // Do not remove html -> it is needed as text source. Remove rtf and text instead.
                        _tableOfContents._valueData.TextRtf = null;
                        _tableOfContents._valueData.TextText = null;
                        break;
                    case TextFormat.Rtf:
                        // Do not remove Rtf -> it is needed as text source. Remove html and text instead.
                        _tableOfContents._valueData.TextHtml = null;
                        _tableOfContents._valueData.TextText = null;
                        break;
                }

                OnPropertyChanged(ReferencePropertyDescriptor.TableOfContentsRtf, null);
            }
        }
        /// <summary>
        /// This method is called ONLY when a referene is moved to a different parent
        /// and no other multi-user communcation previously did not contain any information about the new parent reference (to prevent ID-lookups)
        /// </summary>
        /// <param name="newParentReference"></param>
        internal void UpdateMultiUserParentReference(Reference newParentReference)
        {
            // Store old parentReference to notify properly.
            var oldParentReference = _parentReference;
            // The new parent is assigned through the property, so the setter's own logic runs
            // before the cached child lists are dropped.
            ParentReference = newParentReference;

            //ensure references are lazy-loaded again and rebuilt
            if (oldParentReference != null && oldParentReference._childReferences != null)
            {
                // Events are released before the field is cleared, so the discarded collection no
                // longer holds its event subscriptions.
                oldParentReference._childReferences.ReleaseEvents();
                oldParentReference._childReferences = null;
            }
            if (newParentReference != null && newParentReference._childReferences != null)
            {
                newParentReference._childReferences.ReleaseEvents();
                newParentReference._childReferences = null;
            }
            // The notification comes after both parents have dropped their child lists, so
            // handlers that read ChildReferences get freshly built lists.
            OnPropertyChanged(ReferencePropertyDescriptor.ParentReference, oldParentReference);
        }
    }
}
