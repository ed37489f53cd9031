/*
 * Ordering and display helpers for the publication assistant and the reference grid. Three
 * tree-node comparers put placeholder nodes ("no categories", "no keywords", "Thoughts") ahead of
 * everything else and then order the remaining nodes by category, knowledge item or text. A
 * bindable list wraps grid columns in display items that supply captions, and it raises
 * ListChanged for each change made through its typed methods. Search display items pair an entity
 * with a cached name and a computed icon. Two grid comparers order group-by rows by category and
 * cells by reference property, and an embeddable editor draws fixed-size, non-editable boolean
 * cells.
 */
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Orders category tree nodes in three bands: the two "no category" placeholder nodes first,
    /// then nodes tagged with a Category in category order, then any other node by its text. For
    /// example, a placeholder node against a Category node returns -1, and a Category node against
    /// a plain text node returns -1.
    /// </summary>
    internal class ArrangePublicationAssistantByCategoryComparer : IComparer
    {
        internal ArrangePublicationAssistantByCategoryComparer()
        {
        }

        public int Compare(object x, object y)
        {
            try
            {
                UltraTreeNode nodeX = (UltraTreeNode)x;
                UltraTreeNode nodeY = (UltraTreeNode)y;

                // Both placeholder keys count as one band, so two placeholders compare equal and
                // keep no defined order between themselves.
                if (nodeX.Key == "ReferencesWithNoCategories" || nodeX.Key == "KnowledgeItemsWithNoCategory")
                {
                    if (nodeY.Key == "ReferencesWithNoCategories" || nodeY.Key == "KnowledgeItemsWithNoCategory")
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else if (nodeY.Key == "ReferencesWithNoCategories" || nodeY.Key == "KnowledgeItemsWithNoCategory")
                {
                    return 1;
                }

                // Once neither node is a placeholder, Category-tagged nodes come before untagged
                // ones and are ordered by Category.CompareTo.
                if (nodeX.Tag is Category)
                {
                    if (nodeY.Tag is Category)
                    {
                        return ((Category)nodeX.Tag).CompareTo((Category)nodeY.Tag);
                    }
                    else
                    {
                        return -1;
                    }
                }
                else if (nodeY.Tag is Category)
                {
                    return 1;
                }
                else
                {
                    // Neither node carries a Category, so the visible text decides, using the
                    // current culture's string rules.
                    return StringComparer.CurrentCulture.Compare(nodeX.Text, nodeY.Text);
                }
            }
            catch (Exception exception)
            {
                // Any exception, such as an argument that is not an UltraTreeNode failing the
                // cast, is reported as handled, and control falls through to the final return, so
                // the pair is treated as equal.
                Telemetry.TrackException(exception, ExceptionFlow.Handled);
            }

            return 0;
        }
    }

    /// <summary>
    /// Orders keyword tree nodes so that the keywordless-reference and keywordless-knowledge-item
    /// placeholder nodes sort ahead of every keyword node, and orders the remaining nodes by text.
    /// </summary>
    internal class ArrangePublicationAssistantByKeywordComparer : IComparer
    {
        internal ArrangePublicationAssistantByKeywordComparer()
        {
        }

        public int Compare(object x, object y)
        {
            try
            {
                UltraTreeNode nodeX = (UltraTreeNode)x;
                UltraTreeNode nodeY = (UltraTreeNode)y;

                // Workaround for creating a separator between keywordless items and keyword items.
                if (nodeX.Key == "ReferencesWithNoKeywords")
                {
                    // The x-side checks run before any y-side check, so a placeholder in x returns
                    // -1 against any node that does not share its key.
                    if (nodeY.Key == "ReferencesWithNoKeywords")
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else if (nodeX.Key == "KnowledgeItemsWithNoKeywords")
                {
                    if (nodeY.Key == "KnowledgeItemsWithNoKeywords")
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else if (nodeY.Key == "ReferencesWithNoKeywords")
                {
                    // y is a placeholder and x is not, so x sorts after it.
                    return 1;
                }
                else if (nodeY.Key == "KnowledgeItemsWithNoKeywords")
                {
                    return 1;
                }
                else
                {
                    // Ordinary keyword nodes are ordered by display text using the current
                    // culture, for example "Apple" before "Banana".
                    return StringComparer.CurrentCulture.Compare(nodeX.Text, nodeY.Text);
                }
            }
            catch (Exception exception)
            {
                // Exceptions from a failed cast are reported as handled, and the method then
                // returns 0.
                Telemetry.TrackException(exception, ExceptionFlow.Handled);
            }

            return 0;
        }
    }

    /// <summary>
    /// Orders nodes that sit under a reference. The "Thoughts" node comes first, then knowledge
    /// items by their own ordering, and anything else falls back to text.
    /// </summary>
    internal class ArrangePublicationAssistantByReferenceComparer : IComparer
    {
        internal ArrangePublicationAssistantByReferenceComparer()
        {
        }

        public int Compare(object x, object y)
        {
            try
            {
                UltraTreeNode nodeX = (UltraTreeNode)x;
                UltraTreeNode nodeY = (UltraTreeNode)y;

                // The key is read through the KeyedSubObjectBase cast; a "Thoughts" node in x
                // returns -1 unless y is also "Thoughts".
                if (((KeyedSubObjectBase)nodeX).Key == "Thoughts")
                {
                    if (((KeyedSubObjectBase)nodeY).Key == "Thoughts")
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else if (((KeyedSubObjectBase)nodeY).Key == "Thoughts")
                {
                    return 1;
                }

                // The as casts yield null for tags that are not knowledge items, which sends mixed
                // or untagged pairs to the text comparison below.
                KnowledgeItem ki1 = nodeX.Tag as KnowledgeItem;
                KnowledgeItem ki2 = nodeY.Tag as KnowledgeItem;

                if (ki1 != null && ki2 != null)
                {
                    // Uses KnowledgeItem.CompareTo only when both tags are knowledge items.
                    return ki1.CompareTo(ki2);
                }

                // Culture-aware text order is the fallback when at least one tag is not a
                // knowledge item.
                return StringComparer.CurrentCulture.Compare(nodeX.Text, nodeY.Text);
            }
            catch (Exception exception)
            {
                // A failed cast is reported as handled, and the pair is then treated as equal.
                Telemetry.TrackException(exception, ExceptionFlow.Handled);
            }

            return 0;
        }
    }

    /// <summary>
    /// Orders tree nodes purely by their Category tags. Every node passed in must carry a Category
    /// in Tag; otherwise the cast throws. Unlike the other node comparers, it does not catch that
    /// exception.
    /// </summary>
    internal class CategoryNodeComparer : IComparer
    {
        internal CategoryNodeComparer()
        {
        }

        public int Compare(object x, object y)
        {
            UltraTreeNode nodeX = (UltraTreeNode)x;
            UltraTreeNode nodeY = (UltraTreeNode)y;

            return ((Category)nodeX.Tag).CompareTo((Category)nodeY.Tag);
        }
    }

    /// <summary>
    /// Bindable, outwardly read-only list of grid-column display items. Callers change it only
    /// through the typed column methods, and each change raises a ListChanged event with the
    /// affected index. The untyped IList and IBindingList mutators throw NotSupportedException, so
    /// a bound control cannot add, edit or remove rows itself.
    /// </summary>
    internal class ReferenceGridColumnDisplayCollection : IBindingList, IList
    {
        /// <summary>
        /// Backing store whose order is the order exposed to binding; every typed mutator edits it
        /// and then raises ListChanged.
        /// </summary>
        private List<ReferenceGridColumnDisplayItem> _innerList;

        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// Raises the event only when a handler is attached, so changes made with no subscribers
        /// are silent.
        /// </summary>
        private void OnListChanged(ListChangedEventArgsEx e)
        {
            if (ListChanged != null)
            {
                ListChanged(this, e);
            }
        }

        internal ReferenceGridColumnDisplayCollection()
        {
            _innerList = new List<ReferenceGridColumnDisplayItem>();
        }

        public int Count
        {
            get
            {
                return _innerList.Count;
            }
        }

        /// <summary>
        /// An index of -1 returns null instead of throwing, so this[IndexOf(column)] yields null
        /// for a column that is not in the list. Any other out-of-range index throws from the inner
        /// list.
        /// </summary>
        public ReferenceGridColumnDisplayItem this[int index]
        {
            get
            {
                if (index == -1)
                {
                    return null;
                }
                else
                {
                    return _innerList[index];
                }
            }
        }

        public ReferenceGridColumnDisplayItem this[Infragistics.Win.UltraWinGrid.UltraGridColumn column]
        {
            get
            {
                // Matches by column reference identity and returns null when no item wraps that
                // exact column object.
                return _innerList.Find(findColumnDisplayItem => findColumnDisplayItem.UltraGridColumn == column);
            }
        }

        public void Add(Infragistics.Win.UltraWinGrid.UltraGridColumn item)
        {
            // Appending goes through Insert at position Count, so it raises the same ItemAdded
            // notification as an insert.
            this.Insert(this.Count, item);
        }

        public void AddRange(IEnumerable<Infragistics.Win.UltraWinGrid.UltraGridColumn> items)
        {
            // Adds the columns in enumeration order after the current last item, with one event
            // per column.
            this.InsertInternal(this.Count, items);
        }

        public bool Contains(Infragistics.Win.UltraWinGrid.UltraGridColumn column)
        {
            // Matches by column Key rather than by reference, so a different column object with
            // the same key counts as contained even though IndexOf would return -1 for it.
            return _innerList.FindIndex(findItem => findItem.UltraGridColumn.Key == column.Key) != -1;
        }

        public int IndexOf(Infragistics.Win.UltraWinGrid.UltraGridColumn column)
        {
            return _innerList.FindIndex(findColumnDisplayItem => findColumnDisplayItem.UltraGridColumn == column);
        }

        public void Insert(int index, Infragistics.Win.UltraWinGrid.UltraGridColumn column)
        {
            // Each insert wraps the column in a new display item, so adding the same column twice
            // produces two separate items.
            _innerList.Insert(index, new ReferenceGridColumnDisplayItem(column));
            OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemAdded, index, -1));
        }

        private void InsertInternal(int index, IEnumerable<Infragistics.Win.UltraWinGrid.UltraGridColumn> items)
        {
            foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn item in items)
            {
                // The index moves forward after each insert to keep the added columns in their
                // given order. For example, with Count 3, adding two columns places them at 3 and
                // 4 and raises ItemAdded for 3 and then for 4.
                _innerList.Insert(index, new ReferenceGridColumnDisplayItem(item));
                OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemAdded, index, -1));
                index++;
            }
        }

        /// <summary>
        /// Moves a column's item to a new position and raises ItemMoved with the new and old
        /// indexes.
        /// </summary>
        public void Move(int newIndex, Infragistics.Win.UltraWinGrid.UltraGridColumn column)
        {
            int oldIndex = this.IndexOf(column);
            // IndexOf returns -1 for an unknown column, and the indexer then yields null instead
            // of throwing.
            var item = this[oldIndex];
            _innerList.Remove(item);
            // newIndex applies to the list after the item has been removed. For example, in [A, B,
            // C], Move(2, A) removes A to give [B, C] and then inserts it at 2, giving [B, C, A].
            _innerList.Insert(newIndex, item);
            OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemMoved, newIndex, oldIndex));
        }

        public void Remove(ReferenceGridColumnDisplayItem item)
        {
            // Looks up the position first so the notification can report where the item was. An
            // item that is not in the list raises no event.
            int index = _innerList.IndexOf(item);
            if (index != -1)
            {
                _innerList.Remove(item);
                // The notification is built from the removed item's former index and the item
                // itself.
                OnListChanged(new ListChangedEventArgsEx(index, item));
            }
        }

        public void Remove(Infragistics.Win.UltraWinGrid.UltraGridColumn column)
        {
            // Finds the item by column reference identity; a column that is not present leaves the
            // list unchanged and raises nothing.
            int findIndex = _innerList.FindIndex(find => find.UltraGridColumn == column);
            if (findIndex != -1)
            {
                var columnItem = _innerList[findIndex];
                _innerList.Remove(columnItem);
                OnListChanged(new ListChangedEventArgsEx(findIndex, columnItem));
            }
        }

        public void Sort()
        {
            // Sorts with the display items' IComparable implementation, so columns end up in
            // caption order. A single Reset event then tells bound controls to rebuild the whole
            // list.
            _innerList.Sort();
            OnListChanged(new ListChangedEventArgsEx(ListChangedType.Reset, -1, -1));
        }

        /// <summary>
        /// Reports an item change at the sender's current position; a sender that is not in the
        /// list produces index -1.
        /// </summary>
        private void Item_Changed(object sender, EventArgs e)
        {
            int index = this._innerList.IndexOf(sender as ReferenceGridColumnDisplayItem);
            this.OnListChanged(new ListChangedEventArgsEx(ListChangedType.ItemChanged, index, -1));
        }

        #region IBindingList (Member)

        /// <summary>
        /// New rows cannot be created through binding.
        /// </summary>
        object IBindingList.AddNew()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reports the list as non-editable to binding consumers.
        /// </summary>
        bool IBindingList.AllowEdit
        {
            get
            {
                return false;
            }
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        ListSortDirection IBindingList.SortDirection
        {
            get
            {
                return ListSortDirection.Ascending;
            }
        }

        bool IBindingList.IsSorted
        {
            get
            {
                return false;
            }
        }

        bool IBindingList.SupportsSorting
        {
            get
            {
                return false;
            }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Change notification is advertised, so bound controls listen to ListChanged instead of
        /// polling.
        /// </summary>
        bool IBindingList.SupportsChangeNotification
        {
            get
            {
                return true;
            }
        }

        bool IBindingList.SupportsSearching
        {
            get
            {
                return false;
            }
        }

        bool IBindingList.AllowNew
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Binding-level removal is refused; the typed Remove methods are the only way to take
        /// items out.
        /// </summary>
        bool IBindingList.AllowRemove
        {
            get
            {
                return false;
            }
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveSort()
        {
            throw new NotSupportedException();
        }

        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IList (Member)

        /// <summary>
        /// Reported as read-only to IList consumers, which matches the untyped mutators below that
        /// throw.
        /// </summary>
        bool IList.IsReadOnly
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reads go through the typed indexer, so -1 returns null here as well. Writes always
        /// throw.
        /// </summary>
        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Delegates to the inner list, so the value must be a display item; passing a grid column
        /// finds nothing.
        /// </summary>
        bool IList.Contains(object value)
        {
            return ((IList)_innerList).Contains(value);
        }

        void IList.Clear()
        {
            throw new NotSupportedException();
        }

        int IList.IndexOf(object value)
        {
            // Like Contains, this matches display items, not columns.
            return ((IList)_innerList).IndexOf(value);
        }

        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        bool IList.IsFixedSize
        {
            get
            {
                return ((IList)_innerList).IsFixedSize;
            }
        }

        #endregion

        #region ICollection (Member)

        bool ICollection.IsSynchronized
        {
            get
            {
                return ((ICollection)_innerList).IsSynchronized;
            }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)_innerList).CopyTo(array, index);
        }

        object ICollection.SyncRoot
        {
            get
            {
                return ((ICollection)_innerList).SyncRoot;
            }
        }

        #endregion

        #region IEnumerable (Member)

        /// <summary>
        /// Enumerates the display items in list order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// Display wrapper for one grid column. It supplies the caption shown to users and orders
    /// columns alphabetically by that caption.
    /// </summary>
    internal class ReferenceGridColumnDisplayItem : IComparable<ReferenceGridColumnDisplayItem>, IDisplayItem<Infragistics.Win.UltraWinGrid.UltraGridColumn>
    {
        private Infragistics.Win.UltraWinGrid.UltraGridColumn _column;

        internal ReferenceGridColumnDisplayItem(Infragistics.Win.UltraWinGrid.UltraGridColumn column)
        {
            _column = column;
        }

        internal Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn
        {
            get
            {
                return _column;
            }
        }

        public string Caption
        {
            get
            {
                // A few column keys map to resource captions; these appear to be columns whose
                // header does not carry a readable caption. Every other key uses the header
                // caption.
                switch (_column.Key)
                {
                    case "HasAttachment":
                        return Strings.HasAttachment_True;

                    case "HasLabel1":
                        return Entities.Reference_Label1;

                    case "HasLabel2":
                        return Entities.Reference_Label2;

                    case "Rating":
                        return Entities.Reference_Rating;

                    default:
                        return _column.Header.Caption;
                }
            }
        }

        /// <summary>
        /// A null other sorts before this item (the method returns 1); otherwise captions are
        /// compared with current-culture rules.
        /// </summary>
        int IComparable<ReferenceGridColumnDisplayItem>.CompareTo(ReferenceGridColumnDisplayItem other)
        {
            if (other == null)
            {
                return 1;
            }
            else
            {
                return StringComparer.CurrentCulture.Compare(Caption, other.Caption);
            }
        }

        /// <summary>
        /// Exposes the wrapped column as the source item for generic display-item consumers.
        /// </summary>
        Infragistics.Win.UltraWinGrid.UltraGridColumn IDisplayItem<Infragistics.Win.UltraWinGrid.UltraGridColumn>.SourceItem
        {
            get
            {
                return UltraGridColumn;
            }
        }
    }

    /// <summary>
    /// Wraps a search result entity for display. The name is captured once at construction, the
    /// icon is recomputed on every read, and Reference exposes the owning reference for the entity
    /// kinds that have one.
    /// </summary>
    internal class SearchDisplayItem : IDisplayItem<ICitaviEntity>
    {
        private ICitaviEntity _citaviEntity;
        private string _name;

        internal SearchDisplayItem(ICitaviEntity citaviEntity)
        {
            _citaviEntity = citaviEntity;
            // ToString runs once here, so later changes to the entity are not reflected in Name. A
            // null entity throws at this point.
            _name = _citaviEntity.ToString();
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public Image Icon
        {
            get
            {
                // Each read calls GetIcon again and produces a new scaled bitmap.
                return GetIcon(_citaviEntity);
            }
        }

        internal ICitaviEntity CitaviEntity
        {
            get
            {
                return _citaviEntity;
            }
        }

        /// <summary>
        /// Only locations, knowledge items and task items have an owning reference here; every
        /// other entity kind returns null. A task item can also return null when it has no
        /// reference.
        /// </summary>
        internal Reference Reference
        {
            get
            {
                if (_citaviEntity is Location)
                {
                    return ((Location)_citaviEntity).Reference;
                }
                else if (_citaviEntity is KnowledgeItem)
                {
                    return ((KnowledgeItem)_citaviEntity).Reference;
                }
                else if (_citaviEntity is TaskItem)
                {
                    return ((TaskItem)_citaviEntity).Reference;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Picks an icon by testing the entity's type in a fixed sequence, and the first match
        /// wins. Each image is scaled with Control2.ScaleBitmap, and an unrecognized type returns
        /// null.
        /// </summary>
        public static Image GetIcon(ICitaviEntity citaviEntity)
        {
            if (citaviEntity is Category)
            {
                return Control2.ScaleBitmap(Shell.Properties.Resources.Category);
            }
            else if (citaviEntity is EntityLink)
            {
                return Control2.ScaleBitmap(Shell.Properties.Resources.EntityLinkActive);
            }
            else if (citaviEntity is Group)
            {
                return Control2.ScaleBitmap(Shell.Properties.Resources.Group);
            }
            else if (citaviEntity is Keyword)
            {
                return Control2.ScaleBitmap(Shell.Properties.Resources.Keyword);
            }
            else if (citaviEntity is KnowledgeItem)
            {
                // Knowledge items and locations supply their own icons, so the image depends on
                // the instance rather than only on its type.
                return Control2.ScaleBitmap(((KnowledgeItem)citaviEntity).GetIcon());
            }
            else if (citaviEntity is Library)
            {
                return Control2.ScaleBitmap(Shell.Properties.Resources.Library);
            }
            else if (citaviEntity is Location)
            {
                return Control2.ScaleBitmap(((Location)citaviEntity).GetIcon());
            }
            else if (citaviEntity is Periodical)
            {
                return Control2.ScaleBitmap(Shell.Properties.Resources.Periodical);
            }
            else if (citaviEntity is Person)
            {
                Person person = citaviEntity as Person;
                // People whose sex is Unknown get a separate icon; all other values use the
                // general person icon.
                if (person != null && person.Sex == Sex.Unknown)
                {
                    return Control2.ScaleBitmap(Shell.Properties.Resources.PersonSexUnknown);
                }
                else
                {
                    return Control2.ScaleBitmap(Shell.Properties.Resources.Person);
                }
            }
            else if (citaviEntity is Publisher)
            {
                return Control2.ScaleBitmap(Shell.Properties.Resources.Publisher);
            }
            else if (citaviEntity is Reference)
            {
                return Control2.ScaleBitmap(Shell.Properties.Resources.References);
            }
            else if (citaviEntity is SeriesTitle)
            {
                return Control2.ScaleBitmap(Shell.Properties.Resources.SeriesTitle);
            }
            else if (citaviEntity is TaskItem)
            {
                TaskItem taskItem = (TaskItem)citaviEntity;
                // A task with no reference is shown as a project task; a task linked to a
                // reference gets the reference-task icon.
                if (taskItem.Reference == null)
                {
                    return Control2.ScaleBitmap(Shell.Properties.Resources.ProjectTask);
                }
                else
                {
                    return Control2.ScaleBitmap(Shell.Properties.Resources.ReferenceTask);
                }
            }
            else
            {
                return null;
            }
        }

        ICitaviEntity IDisplayItem<ICitaviEntity>.SourceItem
        {
            get
            {
                return this.CitaviEntity;
            }
        }
    }

    /// <summary>
    /// Builds one search display item for each entity, keeping the input order.
    /// </summary>
    internal class SearchDisplayCollection : List<SearchDisplayItem>
    {
        internal SearchDisplayCollection(List<ICitaviEntity> citaviEntities)
        {
            foreach (ICitaviEntity citaviEntity in citaviEntities)
            {
                Add(new SearchDisplayItem(citaviEntity));
            }
        }
    }

    /// <summary>
    /// Carries the knowledge items and placeholder strings used by the publication assistant's
    /// clipboard, holding the list and array references that were passed in.
    /// </summary>
    internal class PublicationAssistantClipboardBag
    {
        private IList<KnowledgeItem> _knowledgeItems = null;
        private string[] _placeholders = null;

        internal PublicationAssistantClipboardBag(IList<KnowledgeItem> knowledgeItems, string[] placeholders, bool includeCoreStatement)
        {
            _knowledgeItems = knowledgeItems;
            _placeholders = placeholders;
        }

        public IList<KnowledgeItem> KnowledgeItems
        {
            get
            {
                return _knowledgeItems;
            }
        }

        public string[] Placeholders
        {
            get
            {
                return _placeholders;
            }
        }
    }

    /// <summary>
    /// Orders grid group-by rows by the project's category order. Non-group-by arguments sort
    /// first, then rows with null values, then rows whose value text is empty or does not name a
    /// category. Rows that name a category sort last, ordered by Category.CompareTo.
    /// </summary>
    internal class CategoryGroupByRowComparer : IComparer
    {
        private Project _project;

        public CategoryGroupByRowComparer(Project project)
        {
            _project = project;
        }

        int IComparer.Compare(object x, object y)
        {
            Infragistics.Win.UltraWinGrid.UltraGridGroupByRow groupByRowX = x as Infragistics.Win.UltraWinGrid.UltraGridGroupByRow;
            Infragistics.Win.UltraWinGrid.UltraGridGroupByRow groupByRowY = y as Infragistics.Win.UltraWinGrid.UltraGridGroupByRow;

            // The as casts make any non-group-by object null, and these nulls are ordered ahead of
            // real rows instead of throwing.
            if (groupByRowX == null)
            {
                if (groupByRowY == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (groupByRowY == null)
            {
                return 1;
            }

            // The group value is the text shown for the group, which is resolved to a category by
            // name below.
            var valueX = groupByRowX.Value;
            var valueY = groupByRowY.Value;

            if (valueX == null)
            {
                if (valueY == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (valueY == null)
            {
                return 1;
            }

            // Looks up the category by the value's text. An empty text skips the lookup, and a
            // name that is not found also gives null. For example, a value naming no category
            // against one naming an existing category returns -1.
            var categoryX = string.IsNullOrEmpty(valueX.ToString()) ? null : _project.AllCategories.FindName(valueX.ToString());
            var categoryY = string.IsNullOrEmpty(valueY.ToString()) ? null : _project.AllCategories.FindName(valueY.ToString());

            if (categoryX == null)
            {
                if (categoryY == null) return 0; else return -1;
            }
            else if (categoryY == null) return 1;
            else return categoryX.CompareTo(categoryY);
        }
    }

    /// <summary>
    /// Compares two grid cells in the same reference column. A few column keys use value or string
    /// comparisons, and the remaining keys use the reference property descriptor that matches the
    /// column key.
    /// </summary>
    public class UltraGridCellReferencePropertyComparer : IComparer
    {
        /// <summary>
        /// Shared call-number comparer that is configured once and used for both call-number
        /// columns.
        /// </summary>
        static NumberStringComparer _callNumberComparer = new NumberStringComparer() { CompareMode = NumberStringCompareMode.NumberStringLength, UseAbsoluteNumbersOnly = true };
        private static UltraGridCellReferencePropertyComparer _default;
        private UltraGridCellReferencePropertyComparer()
        {

        }

        /// <summary>
        /// Created on first access and reused by every later caller.
        /// </summary>
        public static UltraGridCellReferencePropertyComparer Default
        {
            get
            {
                if (_default == null) _default = new UltraGridCellReferencePropertyComparer();
                return _default;
            }
        }

        public int Compare(object x, object y)
        {
            Infragistics.Win.UltraWinGrid.UltraGridCell cellX = x as Infragistics.Win.UltraWinGrid.UltraGridCell;
            Infragistics.Win.UltraWinGrid.UltraGridCell cellY = y as Infragistics.Win.UltraWinGrid.UltraGridCell;

            // Null or non-cell arguments sort first, and two of them compare equal.
            if (cellX == null)
            {
                if (cellY == null) return 0;
                else return -1;
            }
            else if (cellY == null) return 1;
            else
            {
                // Resolves each row to its underlying Reference. Rows without one sort first.
                Reference itemX = cellX.Row.GetSourceItem<Reference, IDisplayItem<Reference>>();
                Reference itemY = cellY.Row.GetSourceItem<Reference, IDisplayItem<Reference>>();

                if (itemX == null)
                {
                    if (itemY == null) return 0;
                    else return -1;
                }
                else if (itemY == null) return 1;
                else
                {
                    // The column key comes from cellX alone, so both cells are assumed to be in
                    // the same column.
                    string property = cellX.Column.Key;
                    switch (property)
                    {
                        case "HasAttachment":
                            // Compares the attachment flags directly, which puts false (no
                            // attachment) before true.
                            return ((bool)cellX.Value).CompareTo((bool)cellY.Value);

                        case "Cover":
                            // The Cover column is compared through the CoverPath property
                            // descriptor instead of its own key.
                            property = "CoverPath";
                            break;

                        case "SourceEntityLinks":
                        case "ISSN":
                        case "Eissn":
                        case "Library":
                        case "LocationsElectronic":
                        case "LocationsInLibrary":
                        case "LocationsInPrivateCollection":
                        case "LocationsInPrivateCollectionAddress":
                        case "TargetEntityLinks":
                            // These columns are compared by the cell values' string forms using
                            // string.CompareTo. The cell values must be non-null for ToString to
                            // succeed.
                            return cellX.Value.ToString().CompareTo(cellY.Value.ToString());

                        case "LocationsInLibraryCallNumber":
                        case "LocationsInPrivateCollectionCallNumber":
                            // Call-number columns are compared with the call-number comparer
                            // configured above.
                            return _callNumberComparer.Compare(cellX.Value.ToString(), cellY.Value.ToString());
                    }

                    // Any key not handled above must have a matching reference property
                    // descriptor, which performs the comparison on the two references.
                    var descriptor = Metadata.ReferencePropertyDescriptor.GetPropertyDescriptor(property);
                    return descriptor.Compare(itemX, itemY, true);
                }
            }
        }

    }

    /// <summary>
    /// Grid editor for Label2 boolean cells that only draws and never edits. It cannot take focus,
    /// always reports false as its value, ignores assigned values, and asks for a fixed, DPI-scaled
    /// size.
    /// </summary>
    internal class Label2EmbeddableEditor : Infragistics.Win.EmbeddableEditorBase
    {
        /// <summary>
        /// Requests 20 by 20 pixels scaled for the current display, and GetSize returns this
        /// regardless of content.
        /// </summary>
        private static readonly Size IDEAL_SIZE = new Size(Control2.ScaleX(20), Control2.ScaleY(20));

        public Label2EmbeddableEditor() : base() { }

        public Label2EmbeddableEditor(Infragistics.Win.EmbeddableEditorOwnerBase defaultOwner)
            : base(defaultOwner) { }

        /// <summary>
        /// Together with Focused, Focus and IsInputKey, this keeps the cell from ever entering
        /// keyboard or focus-based editing.
        /// </summary>
        public override bool CanFocus => false;

        public override bool Focused => false;

        public override bool Focus() => false;

        /// <summary>
        /// Both editing and rendering are limited to bool columns.
        /// </summary>
        public override bool CanEditType(Type type) => type == typeof(bool);

        public override bool CanRenderType(Type type) => type == typeof(bool);

        public override Infragistics.Win.EmbeddableUIElementBase GetEmbeddableElement(Infragistics.Win.UIElement parentElement, Infragistics.Win.EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, Infragistics.Win.EmbeddableUIElementBase previousElement)
        {
            Label2UIElement possiblePreviousElement = null;
            // The previous element is reused only when its exact runtime type is Label2UIElement;
            // a derived type does not qualify.
            if (previousElement is not null && previousElement.GetType() == typeof(Label2UIElement))
                possiblePreviousElement = previousElement as Label2UIElement;

            //If the old element has already been created, but is currently in edit-mode,
            //return it's reference.  This will keep scrolling smooth while the element is moved around,
            //but unavailable
            if (previousElement is not null && this.ElementBeingEdited == previousElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }

            //If the parent element and the old element (if there is one) are the same,
            //we can reuse the same instance, because we know that we don't have to reconnect
            //up with any parent elements (since we didn't change).  In this case, we re-initialize
            //the element and return, thus saving memory and creation effort
            if (possiblePreviousElement is not null && possiblePreviousElement.Parent == parentElement && previousElement is Label2UIElement)
            {
                previousElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return previousElement;
            }

            //If we've made it this far, none of our pre-existing instances work so we just
            //create a new object reference and send it back
            return new Label2UIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
        }

        /// <summary>
        /// Tells the grid which element type GetEmbeddableElement produces.
        /// </summary>
        public override Type GetEmbeddableElementType() => typeof(Label2UIElement);

        protected override Size GetSize(ref Infragistics.Win.EmbeddableEditorBase.EditorSizeInfo sizeInfo) => Label2EmbeddableEditor.IDEAL_SIZE;

        /// <summary>
        /// A clone is bound to the given owner and copies this editor's settings through
        /// InitializeFrom.
        /// </summary>
        public override Infragistics.Win.EmbeddableEditorBase Clone(Infragistics.Win.EmbeddableEditorOwnerBase defaultOwner)
        {
            Label2EmbeddableEditor label2EmbeddableEditor = new(defaultOwner);
            label2EmbeddableEditor.InitializeFrom(this);
            return label2EmbeddableEditor;
        }

        public override string CurrentEditText => string.Empty;

        /// <summary>
        /// The getter always returns false and the setter discards its input, so the editor never
        /// holds a value of its own.
        /// </summary>
        public override object Value
        {
            get => false;
            set { }
        }

        public override bool IsValid => true;

        public override bool IsInputKey(System.Windows.Forms.Keys keyData) => false;
    }
}
