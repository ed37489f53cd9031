/*
 * Shows the citation style elements of one type that are stored on the server in a checkbox tree,
 * and turns the ones the user checks into element objects in Selected. LoadAsync fetches the
 * summary list under a progress dialog, builds the language filter and then calls UpdateTree,
 * which rebuilds the tree from Elements, LngFilter and Existing. Changing the language rebuilds
 * the tree, and selecting a node shows its description. The Add button runs AcceptAsync, which
 * downloads each checked element's XML and builds the matching class. Type decides the layout, the
 * texts, the node style and which class is built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public partial class BackOfficeCitationStyleElementsDialog : FormBase
	{
		/*--------------------------------------------------------------------------------------*/

		#region Constructors

		public BackOfficeCitationStyleElementsDialog(CitationStyle        citationStyle,
													 IEnumerable<IUpdatableCitationStyleElement> existing,
													 CitationStyleElementType type) : this(existing, type)
			=> this.CitationStyle = citationStyle;

        /// <summary>
        /// Chains through the CitationStyle constructor with ruleSet.CitationStyle, so both
        /// properties end up set; RuleSet is only needed when AcceptAsync builds a
        /// CustomMacroCitationComparer.
        /// </summary>
        public BackOfficeCitationStyleElementsDialog(RuleSet ruleSet,
													 IEnumerable<IUpdatableCitationStyleElement> existing,
													 CitationStyleElementType type) : this(ruleSet.CitationStyle, existing, type)
            => this.RuleSet = ruleSet;

		/// <summary>
		/// Null entries are dropped and the sequence is copied into a list, so the repeated Any
		/// lookups in UpdateTree neither hit null nor enumerate the caller's sequence again;
		/// existing itself must not be null.
		/// </summary>
		public BackOfficeCitationStyleElementsDialog(IEnumerable<IUpdatableCitationStyleElement> existing, CitationStyleElementType type)
		{
			this.Existing = existing.Where(i => i is not null).ToList();
			this.Type     = type;

			this.InitializeComponent();

            // Macro comparers get the tri-state checkbox style; UpdateTree also leaves their
            // existing nodes enabled, so the user can change them.
            if (this.Type == CitationStyleElementType.CustomMacroCitationComparer)
            {
                this.elementsTree.Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBoxTriStateWhenExpanded;
            }
		}

		#endregion

		/*--------------------------------------------------------------------------------------*/

		#region Members

		readonly ServiceManager _serviceManager = new (ControllerType.CitationStyleElement);

		#endregion

		/*--------------------------------------------------------------------------------------*/

		#region Properties

		CitationStyle     CitationStyle   { get; set; }
		List<CitationStyleElementInfo> Elements { get; set; }
		IEnumerable<IUpdatableCitationStyleElement> Existing { get; set; }
		string        LngFilter       { get; set; }
		ServiceManager ServiceManager { get; } = new(ControllerType.CitationStyleElement);
		/// <summary>
		/// Design time gives English; otherwise German only when the engine's UI culture has the
		/// two-letter code "de" (case-insensitive), e.g. de-AT gives de and fr-FR gives en; without
		/// an engine the result is English.
		/// </summary>
		CultureInfo    UICulture      { get { return ZenlaNia.Environment.DesignTime ? CultureInfo.GetCultureInfo("en") : Program.Engine is not null ? Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName.Equals("de", StringComparison.OrdinalIgnoreCase) ? CultureInfo.GetCultureInfo("de") : CultureInfo.GetCultureInfo("en") : CultureInfo.GetCultureInfo("en"); } }
		/// <summary>
		/// Filled by AcceptAsync; the caller reads it after the dialog returns OK.
		/// </summary>
		public List<IUpdatableCitationStyleElement> Selected { get; } = new();
        CitationStyleElementType     Type { get; set; }
        RuleSet                     RuleSet { get; set; }

		#endregion

		/*--------------------------------------------------------------------------------------*/

		#region Methods

		protected override void OnLoad(EventArgs e)
		{
            // Only grouping sets offer a language choice. For other types the tree and description
            // panel move up to the language panel's top and grow by its height, e.g. the tree goes
            // from (23,100) to (20,55) and from 298 to 328 pixels tall.
            if (this.Type != CitationStyleElementType.BibliographyGroupingSet)
            {
                line1Label.Hide();
                line2Label.Hide();
                languagePanel.Hide();
                elementsTree.Location = new System.Drawing.Point(languagePanel.Location.X, languagePanel.Location.Y);
                elementsTree.Height += languagePanel.Height;
                descriptionPanel.Height = elementsTree.Height;
                descriptionPanel.Location = new System.Drawing.Point(descriptionPanel.Location.X, languagePanel.Location.Y);
            }

			base.OnLoad(e);
		}

		async Task AcceptAsync()
		{
            // Disabled nodes are existing elements, so they are skipped. Macro comparer nodes stay
            // enabled, so a checked existing comparer is downloaded again. Tag holds the summary
            // info set in UpdateTree.
            var selectedElements = this.elementsTree.Nodes.All.Cast<UltraTreeNode>().Where(i => i.Enabled && i.CheckedState == CheckState.Checked)
                                            .Select(i => i.Tag as CitationStyleElementInfo);

			foreach (var selected in selectedElements)
			{
				// The summary entry supplies the id, version and name; the detailed response
				// fetched by id supplies the download link.
				var response = await ServiceManager.GetByIdAsync<CitationStyleElementInfo>(selected.Id, CancellationToken.None);

				// The download is read as UTF-8 and parsed as XML. The using blocks close the
				// stream and client once the element is built, so each constructor must read the
				// XML within its call.
				using (var client = new HttpClient())
				using (var reader = new StreamReader(await client.GetStreamAsync(response.DownloadLink), Encoding.UTF8))
                using (var xmlReader = XmlReader.Create(reader))
				{
					IUpdatableCitationStyleElement element = null;

					// The integer version from the server becomes a Version. ComponentPart also
					// gets the style's saved schema version; BibliographyGroupingSet needs no
					// style.
					switch (this.Type)
					{
                        case CitationStyleElementType.ComponentPart:
							element = new ComponentPart(this.CitationStyle, 
                                                        xmlReader, 
                                                        new(selected.Id), 
                                                        VersionConverter.ConvertIntegerToVersion(selected.Version),
                                                        this.CitationStyle.SavedSchemaVersion);
							break;
                        case CitationStyleElementType.CustomMacroCitationComparer:
							element = new CustomMacroCitationComparer(this.RuleSet,
                                                                      xmlReader,
																	  new(selected.Id),
																	  VersionConverter.ConvertIntegerToVersion(selected.Version));
							break;
                        case CitationStyleElementType.CustomTemplateCondition:
                            element = new CustomTemplateCondition(this.CitationStyle,
                                                                  xmlReader,
                                                                  new(selected.Id),
                                                                  VersionConverter.ConvertIntegerToVersion(selected.Version));
							break;
                        case CitationStyleElementType.BibliographyGroupingSet:
                            element = new BibliographyGroupingSet(xmlReader,
                                                                  new(selected.Id),
                                                                  VersionConverter.ConvertIntegerToVersion(selected.Version));
                            break;
					}

					// The display name is taken from the server list entry after construction.
					element.Name = selected.Name;
					this.Selected.Add(element);
				}
			}
		}

		protected override bool IsLoadedAsynchronously => true;

		/// <summary>
		/// Exceptions are sent to telemetry and not rethrown. Opacity is set in finally, so it runs
		/// whether or not loading succeeded.
		/// </summary>
		protected override async Task LoadAsync()
		{
            try
            {
				// Alle Elemente vom Server herunterladen;
				await GenericProgressDialog.RunTask(this, GetCitationStyleElements);

				// Sortiere alle Elemente bevor die Kultur extrahiert wird.
				Elements.Sort((a, b) => b.Name.CompareTo(a.Name));

				// Alle Kulturen der Elemente sammeln
				var availableCultures = new List<CitaviCultureInfo>();
				foreach (var element in Elements)
				{
					// Languages are compared with two-letter codes, and each code is added once:
					// languages "de", "en", "de" give two cultures. Elements without a language
					// add none.
					if (!string.IsNullOrEmpty(element.Language) && !availableCultures.Any(ci => ci.Culture.TwoLetterISOLanguageName == element.Language))
                    {
                        availableCultures.Add(new() { Culture = new(element.Language) });
                    }
                }

                // When no element has a language, the list stays empty, LngFilter stays null and
                // UpdateTree shows every element.
                if (availableCultures.Any())
                {
                    // The sort uses CitaviCultureInfo's own ordering. The "all languages" entry
                    // has no Culture and goes in at index 0 only after sorting, so it stays first.
                    availableCultures.Sort();
                    availableCultures.Insert(0, new() { DisplayName = Strings.AllLanguages });

                    languageTextEditor.ListItems = availableCultures;
                    languageTextEditor.SelectedIndex = 0;
                }

				// Erzeuge den Tree anhand der aktuellen Sprache und den Summaries.
                this.UpdateTree();

                // Reached only after the tree is built; an earlier exception skips the base load.
                await base.LoadAsync();
            }

            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }

            finally
            {
                Opacity = 100;
            }
        }

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
            // The tree's colors are changed through UltraTreeUtility before the base class handles
            // the rest of the form.
            UltraTreeUtility.ChangeColorScheme(elementsTree, colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		public override void Localize()
		{
            // Grouping sets use ControlTexts in the application's current language. Other types
            // use UICulture (de or en) and StyleEditor resources, and macro comparers also relabel
            // the Add button. Any type not listed throws.
            if (this.Type == CitationStyleElementType.BibliographyGroupingSet)
            {
                LocalizationSupport.LocalizeControls(this, addButton, closeButton);
                titleLabel.Text        = ControlTexts.BackOfficeCitationStyleElementsDialog_Title_BibliographyGroupingSet;
                languageLabel.Text     = ControlTexts.BackOfficeCitationStyleElementsDialog_languageLabel;
            }

            else
            {
                var uiCulture = this.UICulture;
                LocalizationSupport.LocalizeControls(this, uiCulture, addButton, closeButton);

                switch (this.Type)
                {
                    case CitationStyleElementType.ComponentPart:
                        titleLabel.Text = ZenlaNia.Resources.StyleEditor.BackOfficeCitationStyleElementsDialog_Title_ComponentPart;
                        break;
                    case CitationStyleElementType.CustomMacroCitationComparer:
                        titleLabel.Text = ZenlaNia.Resources.StyleEditor.BackOfficeCitationStyleElementsDialog_Title_CustomMacroCitationComparer;
                        addButton.Text = ZenlaNia.Resources.StyleEditor.BackOfficeCitationStyleElementsDialog_applyButton;
                        break;
                    case CitationStyleElementType.CustomTemplateCondition:
                        titleLabel.Text = ZenlaNia.Resources.StyleEditor.BackOfficeCitationStyleElementsDialog_Title_CustomTemplateCondition;
                        break;
                    default: throw new NotImplementedException();
                }

                languageLabel.Text = ControlTexts.BackOfficeCitationStyleElementsDialog_languageLabel;
            }

			LocalizeFormText();
		}

		public override void LocalizeFormText()
		{
			// Each handled type maps to its own caption; any other enum value throws
			// NotImplementedException.
			switch (this.Type)
			{
				case CitationStyleElementType.ComponentPart:
					this.Text = ZenlaNia.Resources.StyleEditor.BackOfficeCitationStyleElementsDialog_FormText_ComponentPart;
					break;
				case CitationStyleElementType.CustomMacroCitationComparer:
					this.Text = ZenlaNia.Resources.StyleEditor.BackOfficeCitationStyleElementsDialog_FormText_CustomMacroCitationComparer;
					break;
				case CitationStyleElementType.CustomTemplateCondition:
					this.Text = ZenlaNia.Resources.StyleEditor.BackOfficeCitationStyleElementsDialog_FormText_CustomTemplateCondition;
					break;
                case CitationStyleElementType.BibliographyGroupingSet:
                    this.Text = FormTexts.BackOfficeCitationStyleElementsDialog_BibliographyGroupingSet;
                    break;
				default:
					throw new NotImplementedException();
			}
		}

		async Task GetCitationStyleElements()
		{
            // The query carries the enum's integer value, e.g. a value of 2 gives "&type=2". A
            // null result becomes an empty list, so the Sort and loops in LoadAsync and UpdateTree
            // still run.
            Elements = await this.ServiceManager.GetAsync<List<CitationStyleElementInfo>>("GetAll", CancellationToken.None, $"&type={(int)Type}", false);
			if (Elements is null)
				Elements = new();
		}

		protected override void UpdateGui()
		{
            // Uses the same predicate as AcceptAsync, so Add stays disabled whenever there would
            // be nothing to download.
            addButton.Enabled = this.elementsTree.Nodes.All.Cast<UltraTreeNode>().Any(i => i.Enabled && i.CheckedState == CheckState.Checked);
			base.UpdateGui();
		}

		void UpdateTree()
		{
			// The tree is rebuilt from scratch, so checks the user set are lost when the language
			// filter changes.
			elementsTree.Nodes.Clear();
			foreach (var element in Elements)
			{
				// A null or empty filter ("all languages") shows everything; with a filter set,
				// elements without a language are hidden.
				if (!string.IsNullOrEmpty(LngFilter))
					if (element.Language != LngFilter)
						continue;

				// Tag keeps the summary info for AcceptAsync and elementsTree_AfterSelect.
				var node = elementsTree.Nodes.Add(element.Id, element.Name);
				node.Tag = element;

                // Existing elements are matched by Id: they are checked and selected, and disabled
                // for every type except macro comparers.
                if (this.Existing.Any(e => e.Id == element.Id))
                {
                    node.CheckedState = CheckState.Checked;
                    if (Type != CitationStyleElementType.CustomMacroCitationComparer)
                    {
                        node.Enabled = false;
                    }
                    node.Selected = true;
                }
			}

            // When nothing was preselected, the tree collapses and the first node becomes active.
            if (this.elementsTree.SelectedNodes.Count == 0 && this.elementsTree.Nodes.Count > 0)
            {
                this.elementsTree.PerformAction(Infragistics.Win.UltraWinTree.UltraTreeAction.CollapseAll, false, false);
                this.elementsTree.ActiveNode = this.elementsTree.Nodes[0];
                this.elementsTree.PerformAction(Infragistics.Win.UltraWinTree.UltraTreeAction.FirstNode, false, false);
            }
		}

		#endregion

		/*--------------------------------------------------------------------------------------*/

		#region Events

		async void addButton_Click(object sender, EventArgs e)
		{
			try
			{
                // DialogResult is set to OK afterwards whether or not AcceptAsync threw, so the
                // caller receives whatever Selected holds.
                await GenericProgressDialog.RunTask(this, AcceptAsync);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}

			this.DialogResult = DialogResult.OK;
		}

		void languageTextEditor_TextChanged(object sender, EventArgs e)
		{
			// The "all languages" entry has a null Culture and gives an empty filter; other
			// entries give their two-letter code, e.g. a de-DE entry gives "de".
			var cultureInfo = this.languageTextEditor.SelectedItem as CitaviCultureInfo;

			LngFilter = cultureInfo.Culture is null ? string.Empty : cultureInfo.Culture.TwoLetterISOLanguageName;
			UpdateTree();
		}

		void elementsTree_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
			// The tree allows single selection, so the first new selection is the only one; an
			// empty selection leaves the description unchanged.
			if (e.NewSelections.Count == 0)
				return;

			var selected = e.NewSelections[0].Tag as CitationStyleElementInfo;
			descriptionLinkLabel.Value = selected.Description;
		}

		#endregion
	}
}
