/*
 * Wraps one knowledge item as a grid row, exposing its text, an icon and whether a PDF knowledge
 * item link starts from it. The wrapper assigns the item through the binding interface's
 * SourceItem setter, and the display interface reads it back.
 */
using System.Drawing;
using System.Linq;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell
{
	class KnowledgeOrganizerDisplayItem : IBindingCollectionWrapperItem<KnowledgeItem>, IDisplayItem<KnowledgeItem>
  {
    public KnowledgeOrganizerDisplayItem()
    {
    }

    #region Properties

    public string CoreStatement
		{
			get { return this.KnowledgeItem.ToString(); }
    }

    public bool HasPdfKnowledgeItemLink
		{
			// Scans every entity link of the project on each read. True only when the item has a
			// reference and some link with this item as source has the indication
			// PdfKnowledgeItem.
			get { return this.KnowledgeItem.Reference != null && this.KnowledgeItem.Project.EntityLinks.Where(item => item.Source == this.KnowledgeItem && item.Indication.Equals("PdfKnowledgeItem")).Any();}
    }

    public bool HasOpenInWindowIcon { get; set; }

    public Bitmap Icon
    {
      // Subheadings get no icon.
      get { return this.KnowledgeItem.KnowledgeItemType == KnowledgeItemType.Subheading ? null : this.KnowledgeItem.GetIcon().ScaleBitmap(); }
    }

		/// <summary>
		/// Null until the SourceItem setter runs. Reading the properties above before then throws.
		/// </summary>
		internal KnowledgeItem KnowledgeItem { get; private set; }

    #endregion

    #region Interface Implementations

    KnowledgeItem IBindingCollectionWrapperItem<KnowledgeItem>.SourceItem
    {
      get { return KnowledgeItem; }
      set { KnowledgeItem = value; }
    }

    KnowledgeItem IDisplayItem<KnowledgeItem>.SourceItem
    {
      get { return KnowledgeItem; }
    }

    #endregion
  }
}
