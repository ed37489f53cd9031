/*
 * A table-layout panel for the references linked to a knowledge item. Setting CurrentKnowledgeItem
 * moves the CollectionChanged subscription from the old item's LinkedReferences to the new one's,
 * when that list implements INotifyCollectionChanged, and each change then calls
 * UpdateLinkedReferences.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.Shell
{
	public partial class LinkableReferenceList : UITableLayoutPanel
	{
		#region Variables

        public EventHandler ChartsChanged;

        private KnowledgeItem _CurrentKnowledgeItem;

		#endregion

		#region Constructors

		public LinkableReferenceList()
		{
			this.InitializeComponent();

			// Registers the panel with StaticReferenceIconProvider as an observer.
			StaticReferenceIconProvider.AddObserver(this);

			// The tooltip text comes from the key that CitaviLanguage declares.
			this.DefaultToolTip.SetToolTip(LinkableReferenceListLabel, LanguageUtility.GetLocalizedText(CitaviLanguage.ThisListContainsAllReferencesWhichAreLinked));

			// Label and flow panel start hidden.
			this.LinkableReferenceLabel.Visible = this.LinkableReferenceListFlowLayoutPanel.Visible = false;

		}

		#endregion

		#region Properties

		public KnowledgeItem CurrentKnowledgeItem
		{
			get => _CurrentKnowledgeItem;
			set
			{
				if (_CurrentKnowledgeItem  == value)
					return;

				// Detaching before the field changes stops the old list from calling this panel
				// and from keeping it referenced through the handler.
				if (_CurrentKnowledgeItem  != null && _CurrentKnowledgeItem.LinkedReferences is INotifyCollectionChanged oldLinkedReferences)
					oldLinkedReferences.CollectionChanged -= HandleLinkedReferencesChanged;


				_CurrentKnowledgeItem = value;


				// A null item, or a list without change notification, leaves the panel with no
				// subscription.
				if (_CurrentKnowledgeItem  != null && _CurrentKnowledgeItem.LinkedReferences is INotifyCollectionChanged newLinkedReferences)
					newLinkedReferences.CollectionChanged += HandleLinkedReferencesChanged;
			}
		}

		#endregion

		#region Methods

		#region Private

		private void HandleLinkedReferencesChanged(object sender, EventArgs e) => this.UpdateLinkedReferences();

		private void UpdateLinkedReferences()
		{
			if (_CurrentKnowledgeItem == null)
				return;
		}

		#endregion

		#endregion
	}
}
