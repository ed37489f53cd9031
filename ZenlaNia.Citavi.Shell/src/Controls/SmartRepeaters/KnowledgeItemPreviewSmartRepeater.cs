/*
 * Shows KnowledgeItem rows as KnowledgeItemPreviewSmartRepeaterRow instances. It rebuilds its
 * layout whenever its KnowledgeItemComposition is replaced or raises Changed. The property keeps
 * exactly one Changed subscription, on whichever composition is current.
 */
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	public class KnowledgeItemPreviewSmartRepeater : SmartRepeater<KnowledgeItem>
	{
		#region Variables

		KnowledgeItemComposition _knowledgeItemComposition;

		#endregion

		public KnowledgeItemPreviewSmartRepeater()
		{

		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
		}
		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public KnowledgeItemComposition KnowledgeItemComposition
		{
			get
			{
				// A composition is created on first read and subscribed at once, so the getter
				// never returns null and later changes to that composition still reset the layout.
				if (this._knowledgeItemComposition == null)
				{
					this._knowledgeItemComposition = new KnowledgeItemComposition();
					this.ObserveKnowledgeItemComposition(true);
				}
				return this._knowledgeItemComposition;
			}
			set
			{
				if (value == null) throw new ArgumentNullException("KnowledgeItemComposition");
				if (value == this._knowledgeItemComposition) return;

				// The old composition is unsubscribed before the swap; otherwise it would keep
				// resetting this repeater's layout after being replaced.
				if (this._knowledgeItemComposition != null) this.ObserveKnowledgeItemComposition(false);
				this._knowledgeItemComposition = value;
				this.ObserveKnowledgeItemComposition(true);

				this.ResetLayout();
			}
		}


		#endregion

		#region Methods

		internal override SmartRepeaterRow<KnowledgeItem> CreateRow()
		{
			return new KnowledgeItemPreviewSmartRepeaterRow(this);
		}
		
		private void ObserveKnowledgeItemComposition(bool start)
		{
			if (start) this._knowledgeItemComposition.Changed += knowledgeItemComposition_Changed;
			else this._knowledgeItemComposition.Changed -= knowledgeItemComposition_Changed;
		}

		#endregion

		#region Event Handlers

		private void knowledgeItemComposition_Changed(object sender, EventArgs e)
		{
			this.ResetLayout();
		}

		#endregion
	}
}
