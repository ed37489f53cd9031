/*
 * Adapts one Reference for grid binding. Both SourceItem interface properties read the Reference
 * property, only the binding wrapper's setter replaces it, and ShortTitle returns the reference's
 * ToString text.
 */
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    internal class ReferenceGoToDisplayItem : IBindingCollectionWrapperItem<Reference>, IDisplayItem<Reference>
    {
        internal Reference Reference { get; set; }
        #region IBindingCollectionWrapperItem<Reference> Members

        Reference IBindingCollectionWrapperItem<Reference>.SourceItem
        {
            get { return Reference; }
            set { Reference = value; }
        }

        #endregion

        #region IDisplayItem<Reference> Members

        Reference IDisplayItem<Reference>.SourceItem
        {
            get { return this.Reference; }
        }

        #endregion

        public string ShortTitle { get { return this.Reference.ToString(); } }
    }
}
