using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Composition;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Copies references, locations and knowledge items to the clipboard as plain text, composed
	/// as the output to the clipboard composes them. An empty selection leaves the clipboard as
	/// it is.
	/// </summary>
	public static class EntityTextClipboardUtility
	{
		public static void CopyToClipboardAsText(this IList<Reference> references)
		{
			if (references.Any()) SetText(new BibliographyComposer(Program.Engine, references.ToList()) { IncludeHeader = false });
		}

		public static void CopyToClipboardAsText(this IList<Location> locations)
		{
			if (locations.Any()) SetText(new LocationCollectionComposer(Program.Engine, locations.ToList()));
		}

		public static void CopyToClipboardAsText(this IList<KnowledgeItem> knowledgeItems)
		{
			if (knowledgeItems.Any())
				SetText(new KnowledgeItemCollectionComposer(knowledgeItems.ToList())
				{
					KnowledgeItemComposition = Program.Settings.PublicationAssistant.KnowledgeItemComposition.Clone()
				});
		}

		static void SetText(CitaviEntityCollectionComposer composer) => Clipboard2.SetText(composer.Compose(TextFormat.Text));
	}
}
