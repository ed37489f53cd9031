/*
 * Holds the main window's layout: its size and state, panel widths, splitter distances, active
 * tabs and workspace. It reads that layout from XML and writes it back out. SaveXml writes one
 * element, named by the caller and carrying a key attribute, with one child element per property.
 * LoadXml assigns each property from the child element of the same name. An element whose name
 * matches no case sets nothing, and a property whose element is absent keeps its current value,
 * which on a new instance is its type default. Both methods must use identical element names and
 * formats, so any rename must be made in both.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class MainFormLayout
	{
		#region Constructors

		public MainFormLayout()
		{
		}

		#endregion

		#region Properties

		public int CenterPanelWidth { get; set; }

		public int ContentSplitContainerSplitterDistance { get; set; }

		public int ContextSplitContainerSplitterDistance { get; set; }

		public int EntityLinksTextLinksSplitContainerSplitterDistance { get; set; }

		public int ExplorerBarWidth { get; set; }

		public int KeywordsCategoriesSplitContainerSplitterDistance { get; set; }

		public KnowledgeOrganizerFilterTab KnowledgeOrganizerActiveFilterTab { get; set; }

		public ReferenceEditorFilterTab ReferenceEditorActiveFilterTab { get; set; }

		public bool ReferenceEditorFilterTabsVisible { get; set; }

		public MainFormReferencesTabPage ReferenceEditorTabPage { get; set; }

		public RightPaneTab RightPaneTab { get; set; }

		public Size Size { get; set; }

		public int TableOfContentsEvaluationSplitContainerSplitterDistance { get; set; }

		public int TasksAndLocationsSplitContainerSplitterDistance { get; set; }
		public FormWindowState WindowState { get; set; }

		public MainFormWorkspace Workspace { get; set; }
		#endregion

		#region Methods

		/// <summary>
		/// Dispatch is by element name, so the order of the children does not matter and a repeated
		/// element overwrites the earlier value.
		/// </summary>
		internal void LoadXml(XmlReader r, Version version)
		{
			while (r.ReadToElement())
			{
				switch (r.Name)
				{
					case "CenterPanelWidth":
						CenterPanelWidth = r.ReadElementContentAsInt();
						break;
					case "ContentSplitContainerSplitterDistance":
						ContentSplitContainerSplitterDistance = r.ReadElementContentAsInt();
						break;
					case "ContextSplitContainerSplitterDistance":
						ContextSplitContainerSplitterDistance = r.ReadElementContentAsInt();
						break;
					case "EntityLinksTextLinksSplitContainerSplitterDistance":
						EntityLinksTextLinksSplitContainerSplitterDistance = r.ReadElementContentAsInt();
						break;
					case "ExplorerBarWidth":
						ExplorerBarWidth = r.ReadElementContentAsInt();
						break;
					case "KeywordsCategoriesSplitContainerSplitterDistance":
						KeywordsCategoriesSplitContainerSplitterDistance = r.ReadElementContentAsInt();
						break;
					case "KnowledgeOrganizerActiveFilterTab":
						// ReadEnum is paired with the enum's ToString in SaveXml, so stored values
						// are enum member names.
						KnowledgeOrganizerActiveFilterTab = r.ReadEnum<KnowledgeOrganizerFilterTab>();
						break;
					case "ReferenceEditorActiveFilterTab":
						ReferenceEditorActiveFilterTab = r.ReadEnum<ReferenceEditorFilterTab>();
						break;
					case "ReferenceEditorFilterTabsVisible":
						// The XML boolean reader accepts only lowercase "true" and "false" or "1"
						// and "0". SaveXml therefore lowercases bool.ToString, turning "True" into
						// "true".
						ReferenceEditorFilterTabsVisible = r.ReadElementContentAsBoolean();
						break;
					case "ReferenceEditorTabPage":
						ReferenceEditorTabPage = r.ReadEnum<MainFormReferencesTabPage>();
						break;
					case "RightPaneTab":
						RightPaneTab = r.ReadEnum<RightPaneTab>();
						break;
					case "Size":
						// Size is stored as "width;height". For example, "1024;768" becomes
						// Size(1024, 768). Fewer than two parts throw IndexOutOfRangeException,
						// and a part that is not a number throws FormatException.
						var sizes = r.ReadElementContentAsString().Split(';');
						Size = new Size(int.Parse(sizes[0]), int.Parse(sizes[1]));
						break;
					case "TableOfContentsEvaluationSplitContainerSplitterDistance":
						TableOfContentsEvaluationSplitContainerSplitterDistance = r.ReadElementContentAsInt();
						break;
					case "TasksAndLocationsSplitContainerSplitterDistance":
						TasksAndLocationsSplitContainerSplitterDistance = r.ReadElementContentAsInt();
						break;
					case "WindowState":
						WindowState = r.ReadEnum<FormWindowState>();
						break;
					case "Workspace":
						Workspace = r.ReadEnum<MainFormWorkspace>();
						break;
				}
			}
		}

		/// <summary>
		/// Writes one element named localName with a "key" attribute, and inside it one child per
		/// property in a fixed order; the caller chooses localName and key.
		/// </summary>
		internal void SaveXml(XmlWriterSafe w, string localName, string key)
		{
			w.WriteStartElement(localName);
			w.WriteAttributeString("key", key);
			w.WriteElementString("CenterPanelWidth", CenterPanelWidth.ToString());
			w.WriteElementString("ContentSplitContainerSplitterDistance", ContentSplitContainerSplitterDistance.ToString());
			w.WriteElementString("ContextSplitContainerSplitterDistance", ContextSplitContainerSplitterDistance.ToString());
			w.WriteElementString("EntityLinksTextLinksSplitContainerSplitterDistance", EntityLinksTextLinksSplitContainerSplitterDistance.ToString());
			w.WriteElementString("ExplorerBarWidth", ExplorerBarWidth.ToString());
			w.WriteElementString("KeywordsCategoriesSplitContainerSplitterDistance", KeywordsCategoriesSplitContainerSplitterDistance.ToString());
			w.WriteElementString("KnowledgeOrganizerActiveFilterTab", KnowledgeOrganizerActiveFilterTab.ToString());
			w.WriteElementString("ReferenceEditorActiveFilterTab", ReferenceEditorActiveFilterTab.ToString());
			// This is lowercased so that LoadXml's ReadElementContentAsBoolean can parse it;
			// "True" would be rejected.
			w.WriteElementString("ReferenceEditorFilterTabsVisible", ReferenceEditorFilterTabsVisible.ToString().ToLowerInvariant());
			w.WriteElementString("ReferenceEditorTabPage", ReferenceEditorTabPage.ToString());
			w.WriteElementString("RightPaneTab", RightPaneTab.ToString());
			// This writes the same "width;height" form that LoadXml splits on ';'.
			w.WriteElementString("Size", Size.Width + ";" + Size.Height);
			w.WriteElementString("TableOfContentsEvaluationSplitContainerSplitterDistance", TableOfContentsEvaluationSplitContainerSplitterDistance.ToString());
			w.WriteElementString("TasksAndLocationsSplitContainerSplitterDistance", TasksAndLocationsSplitContainerSplitterDistance.ToString());
			w.WriteElementString("WindowState", WindowState.ToString());
			w.WriteElementString("Workspace", Workspace.ToString());
			w.WriteEndElement();
		}

		#endregion
	}
}
