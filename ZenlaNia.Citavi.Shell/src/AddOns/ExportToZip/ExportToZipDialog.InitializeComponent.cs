/*
 * Builds the export wizard's nine tab pages, navigation buttons, help box and a grid bound to a
 * reference collection.
 */
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using System.ComponentModel;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	public partial class ExportToZipDialog : ProjectShellForm
	{
		#region Initialization

		/// <summary>
		/// Layout and init stay suspended until every control is configured, then resume together
		/// at the end.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Freitextfeld 1");
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Freitextfeld 2");
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Freitextfeld 3");
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Freitextfeld 4");
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Freitextfeld 5");
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Freitextfeld 6");
			System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Freitextfeld 7");
			System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Freitextfeld 8");
			System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Freitextfeld 9");
			System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Freitextfelder", new System.Windows.Forms.TreeNode[9] { treeNode1, treeNode2, treeNode3, treeNode4, treeNode5, treeNode6, treeNode7, treeNode8, treeNode9 });
			Infragistics.Win.UltraWinGrid.UltraGridBand referenceTableDisplayItem = new Infragistics.Win.UltraWinGrid.UltraGridBand("ReferenceTableDisplayItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn @abstract = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Abstract");
			Infragistics.Win.UltraWinGrid.UltraGridColumn accessDateReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AccessDate");
			Infragistics.Win.UltraWinGrid.UltraGridColumn sourceEntityLinks = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SourceEntityLinks");
			Infragistics.Win.UltraWinGrid.UltraGridColumn additions = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Additions");
			Infragistics.Win.UltraWinGrid.UltraGridColumn affiliation = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Affiliation");
			Infragistics.Win.UltraWinGrid.UltraGridColumn arxivId = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ArxivId");
			Infragistics.Win.UltraWinGrid.UltraGridColumn authors = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Authors");
			Infragistics.Win.UltraWinGrid.UltraGridColumn authorsOrOrEditorsOrOrganizationsReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AuthorsOrEditorsOrOrganizations");
			Infragistics.Win.UltraWinGrid.UltraGridColumn bibTeXKey = new Infragistics.Win.UltraWinGrid.UltraGridColumn("BibTeXKey");
			Infragistics.Win.UltraWinGrid.UltraGridColumn categoriesReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Categories");
			Infragistics.Win.UltraWinGrid.UltraGridColumn citationKey = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CitationKey");
			Infragistics.Win.UltraWinGrid.UltraGridColumn collaborators = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Collaborators");
			Infragistics.Win.UltraWinGrid.UltraGridColumn cover = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Cover");
			Infragistics.Win.UltraWinGrid.UltraGridColumn createdByReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CreatedBy");
			Infragistics.Win.UltraWinGrid.UltraGridColumn createdOnReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CreatedOn");
			Infragistics.Win.UltraWinGrid.UltraGridColumn customField1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField1");
			Infragistics.Win.UltraWinGrid.UltraGridColumn customField2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField2");
			Infragistics.Win.UltraWinGrid.UltraGridColumn customField3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField3");
			Infragistics.Win.UltraWinGrid.UltraGridColumn customField4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField4");
			Infragistics.Win.UltraWinGrid.UltraGridColumn customField5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField5");
			Infragistics.Win.UltraWinGrid.UltraGridColumn customField6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField6");
			Infragistics.Win.UltraWinGrid.UltraGridColumn customField7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField7");
			Infragistics.Win.UltraWinGrid.UltraGridColumn customField8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField8");
			Infragistics.Win.UltraWinGrid.UltraGridColumn customField9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CustomField9");
			Infragistics.Win.UltraWinGrid.UltraGridColumn date = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Date");
			Infragistics.Win.UltraWinGrid.UltraGridColumn date2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Date2");
			Infragistics.Win.UltraWinGrid.UltraGridColumn doi = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Doi");
			Infragistics.Win.UltraWinGrid.UltraGridColumn edition = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Edition");
			Infragistics.Win.UltraWinGrid.UltraGridColumn editionNumberResolved = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EditionNumberResolved");
			Infragistics.Win.UltraWinGrid.UltraGridColumn editors = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Editors");
			Infragistics.Win.UltraWinGrid.UltraGridColumn eissn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Eissn");
			Infragistics.Win.UltraWinGrid.UltraGridColumn evaluation = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Evaluation");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByAccessDateReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByAccessDate");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByAuthors = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByAuthors");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByAuthorsOrEditorsOrOrganizationsReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByAuthorsOrEditorsOrOrganizations");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByCategoriesReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByCategories");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByCollaborators = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByCollaborators");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByCover = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByCover");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByDate = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByDate");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByDate2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByDate2");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByEditors = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByEditors");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupsReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByGroups");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByKeywords = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByKeywords");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByLocations = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByLocations");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByLocationsElectronic = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByLocationsElectronic");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByLocationsInLibrary = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByLocationsInLibrary");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByLocationsInPrivateCollection = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByLocationsInPrivateCollection");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByOnlineAddress = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByOnlineAddress");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByOrganizations = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByOrganizations");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByOriginalCheckedBy = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByOriginalCheckedBy");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByOriginalPublication = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByOriginalPublication");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByOthersInvolved = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByOthersInvolved");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByPublishers = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByPublishers");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByTasksReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByTasks");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByTranslators = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByTranslators");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByYear = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByYear");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groupByYearResolved = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GroupByYearResolved");
			Infragistics.Win.UltraWinGrid.UltraGridColumn groups = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Groups");
			Infragistics.Win.UltraWinGrid.UltraGridColumn hasAttachment = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HasAttachment");
			Infragistics.Win.UltraWinGrid.UltraGridColumn hasLabel1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HasLabel1");
			Infragistics.Win.UltraWinGrid.UltraGridColumn hasLabel2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HasLabel2");
			Infragistics.Win.UltraWinGrid.UltraGridColumn iD = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn isbn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Isbn");
			Infragistics.Win.UltraWinGrid.UltraGridColumn issn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ISSN");
			Infragistics.Win.UltraWinGrid.UltraGridColumn keywordsReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Keywords");
			Infragistics.Win.UltraWinGrid.UltraGridColumn language = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Language");
			Infragistics.Win.UltraWinGrid.UltraGridColumn library = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Library");
			Infragistics.Win.UltraWinGrid.UltraGridColumn locations = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Locations");
			Infragistics.Win.UltraWinGrid.UltraGridColumn locationsElectronic = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsElectronic");
			Infragistics.Win.UltraWinGrid.UltraGridColumn locationsInLibrary = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsInLibrary");
			Infragistics.Win.UltraWinGrid.UltraGridColumn locationsInPrivateCollection = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsInPrivateCollection");
			Infragistics.Win.UltraWinGrid.UltraGridColumn locationsInLibraryCallNumberReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsInLibraryCallNumber");
			Infragistics.Win.UltraWinGrid.UltraGridColumn locationsInPrivateCollectionAddressReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsInPrivateCollectionAddress");
			Infragistics.Win.UltraWinGrid.UltraGridColumn locationsInPrivateCollectionCallNumberReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LocationsInPrivateCollectionCallNumber");
			Infragistics.Win.UltraWinGrid.UltraGridColumn modifiedByUserNameReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModifiedBy");
			Infragistics.Win.UltraWinGrid.UltraGridColumn modifiedOnReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModifiedOn");
			Infragistics.Win.UltraWinGrid.UltraGridColumn notes = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Notes");
			Infragistics.Win.UltraWinGrid.UltraGridColumn number = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Number");
			Infragistics.Win.UltraWinGrid.UltraGridColumn numberOfVolumes = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfVolumes");
			Infragistics.Win.UltraWinGrid.UltraGridColumn onlineAddress = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OnlineAddress");
			Infragistics.Win.UltraWinGrid.UltraGridColumn organizations = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Organizations");
			Infragistics.Win.UltraWinGrid.UltraGridColumn originalCheckedBy = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OriginalCheckedBy");
			Infragistics.Win.UltraWinGrid.UltraGridColumn originalPublication = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OriginalPublication");
			Infragistics.Win.UltraWinGrid.UltraGridColumn othersInvolved = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OthersInvolved");
			Infragistics.Win.UltraWinGrid.UltraGridColumn pageCount = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PageCount");
			Infragistics.Win.UltraWinGrid.UltraGridColumn pageRange = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PageRange");
			Infragistics.Win.UltraWinGrid.UltraGridColumn parallelTitle = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ParallelTitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn parentReference = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ParentReference");
			Infragistics.Win.UltraWinGrid.UltraGridColumn targetEntityLinks = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TargetEntityLinks");
			Infragistics.Win.UltraWinGrid.UltraGridColumn periodical = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Periodical");
			Infragistics.Win.UltraWinGrid.UltraGridColumn placeOfPublication = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PlaceOfPublication");
			Infragistics.Win.UltraWinGrid.UltraGridColumn pmcId = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PmcId");
			Infragistics.Win.UltraWinGrid.UltraGridColumn price = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Price");
			Infragistics.Win.UltraWinGrid.UltraGridColumn publishers = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Publishers");
			Infragistics.Win.UltraWinGrid.UltraGridColumn pubMedId = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PubMedId");
			Infragistics.Win.UltraWinGrid.UltraGridColumn rating = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Rating");
			Infragistics.Win.UltraWinGrid.UltraGridColumn referenceType = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ReferenceType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn seriesTitle = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SeriesTitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn editorsSeriesTItle = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SeriesTitleEditors");
			Infragistics.Win.UltraWinGrid.UltraGridColumn shortTitle = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ShortTitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn sourceOfBibliographicInformation = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SourceOfBibliographicInformation");
			Infragistics.Win.UltraWinGrid.UltraGridColumn specificField1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField1");
			Infragistics.Win.UltraWinGrid.UltraGridColumn specificField2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField2");
			Infragistics.Win.UltraWinGrid.UltraGridColumn specificField3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField3");
			Infragistics.Win.UltraWinGrid.UltraGridColumn specificField4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField4");
			Infragistics.Win.UltraWinGrid.UltraGridColumn specificField5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField5");
			Infragistics.Win.UltraWinGrid.UltraGridColumn specificField6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField6");
			Infragistics.Win.UltraWinGrid.UltraGridColumn specificField7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SpecificField7");
			Infragistics.Win.UltraWinGrid.UltraGridColumn storageMedium = new Infragistics.Win.UltraWinGrid.UltraGridColumn("StorageMedium");
			Infragistics.Win.UltraWinGrid.UltraGridColumn subtitle = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Subtitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn tableOfContents = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TableOfContents");
			Infragistics.Win.UltraWinGrid.UltraGridColumn tasksReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tasks");
			Infragistics.Win.UltraWinGrid.UltraGridColumn textLinksReadOnly = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TextLinks");
			Infragistics.Win.UltraWinGrid.UltraGridColumn title = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Title");
			Infragistics.Win.UltraWinGrid.UltraGridColumn titleInOtherLanguages = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TitleInOtherLanguages");
			Infragistics.Win.UltraWinGrid.UltraGridColumn titleSupplement = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TitleSupplement");
			Infragistics.Win.UltraWinGrid.UltraGridColumn translatedTitle = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TranslatedTitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn translators = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Translators");
			Infragistics.Win.UltraWinGrid.UltraGridColumn uniformTitle = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UniformTitle");
			Infragistics.Win.UltraWinGrid.UltraGridColumn volume = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.UltraWinGrid.UltraGridColumn year = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Year");
			Infragistics.Win.UltraWinGrid.UltraGridColumn yearResolved = new Infragistics.Win.UltraWinGrid.UltraGridColumn("YearResolved");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportToZipDialog));
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			UltraTab ImportSourceTab = new UltraTab();
			UltraTab TagDefinitionFileSelectionTab = new UltraTab();
			UltraTab TagDefinitionPersonNameParseSettingsTab = new UltraTab();
			UltraTab ApplicationDefinitionFileSelection = new UltraTab();
			UltraTab ApplicationDefinitionEndNoteFieldMappingTab = new UltraTab();
			UltraTab ApplicationDefinitionLiteRatShortTitleTab = new UltraTab();
			UltraTab ErrorMessageTab = new UltraTab();
			UltraTab TextTransformerTagLayoutTab = new UltraTab();
			UltraTab tab1 = new UltraTab();
			this.welcomePage = new UltraTabPageControl();
			this.welcomePage_lbl_Steps = new System.Windows.Forms.Label();
			this.welcomePage_lbl_Information = new System.Windows.Forms.Label();
			this.selectExportSourcePage = new UltraTabPageControl();
			this.selectExportSourcePage_rb_useCurrentReferenceSelection = new RadioButton();
			this.selectExportSourcePage_rb_useBibliography = new RadioButton();
			this.selectDataFormatPage = new UltraTabPageControl();
			this.selectDataFormatPage_chb_risFile_excludeParentReferences = new System.Windows.Forms.CheckBox();
			this.selectDataFormatPage_pnl_fileNames = new System.Windows.Forms.Panel();
			this.selectDataFormatPage_lbl_previewFileName = new System.Windows.Forms.Label();
			this.selectDataFormatPage_lbl_previewFileNameCaption = new System.Windows.Forms.Label();
			this.selectDataFormatPage_pnl_addDateTime = new System.Windows.Forms.Panel();
			this.selectDataFormatPage_rdb_addDateTime = new System.Windows.Forms.RadioButton();
			this.selectDataFormatPage_rdb_addDate = new System.Windows.Forms.RadioButton();
			this.selectDataFormatPage_chb_addDateTime = new System.Windows.Forms.CheckBox();
			this.selectDataFormatPage_txb_freeName = new System.Windows.Forms.TextBox();
			this.selectDataFormatPage_rdb_freeName = new System.Windows.Forms.RadioButton();
			this.selectDataFormatPage_rdb_projectName = new System.Windows.Forms.RadioButton();
			this.selectDataFormatPage_lbl_fileNames = new System.Windows.Forms.Label();
			this.selectDataFormatPage_panel_dataFormat = new System.Windows.Forms.Panel();
			this.selectDataFormatPage_lb_DataFormat = new System.Windows.Forms.Label();
			this.selectDataFormatPage_chb_pdfFile = new CheckBox();
			this.selectDataFormatPage_chb_wordFile = new CheckBox();
			this.selectDataFormatPage_chb_bibliography = new CheckBox();
			this.selectDataFormatPage_chb_excelFile = new CheckBox();
			this.selectDataFormatPage_chb_risFile = new CheckBox();
			this.selectDataFormatPage_chb_citaviFile = new CheckBox();
			this.selectAttachmentSchemaPage = new UltraTabPageControl();
			this.selectAttachmentSchemaPage_panel_exportAttachments = new System.Windows.Forms.Panel();
			this.selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments = new System.Windows.Forms.Label();
			this.pdfRenameOptions_panel = new System.Windows.Forms.Panel();
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate = new RadioButton();
			this.selectAttachmentSchemaPage_rdb_DontRename = new RadioButton();
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle = new RadioButton();
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear = new RadioButton();
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle = new RadioButton();
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle = new RadioButton();
			this.selectAttachmentSchemaPage_txt_CustomTemplateName = new TextEditor();
			this.selectAttachmentSchemaPage_txt_CurrentTemplateName = new TextEditor();
			this.selectAttachmentSchemaPage_btn_CustomizeCitationKeys = new Button();
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate = new RadioButton();
			this.selectAttachmentSchemaPage_btn_importSchemaTemplate = new Button();
			this.selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems = new RadioButton();
			this.selectAttachmentSchemaPage_Separator = new System.Windows.Forms.Label();
			this.selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument = new RadioButton();
			this.selectAttachmentSchemaPage_rdb_allAttachments = new RadioButton();
			this.selectAttachmentSchemaPage_panel_bibliography = new System.Windows.Forms.Panel();
			this.selectAttachmentSchemaPage_txt_Seperator = new TextEditor2();
			this.selectAttachmentSchemaPage_lb_Seperator = new System.Windows.Forms.Label();
			this.selectAttachmentSchemaPage_chb_addTocEntryNumber = new CheckBox();
			this.selectAttachmentSchemaPage_chb_updateMetaDataInPDF = new CheckBox();
			this.selectAttachmentSchemaPage_lb_Preview = new System.Windows.Forms.Label();
			this.selectAttachmentSchemaPage_chb_saveAnnotationsInPDF = new CheckBox();
			this.selectAttachmentSchemaPage_lbl_previewNamingSchema = new System.Windows.Forms.Label();
			this.selectAttachmentSchemaPage_chb_exportAttachments = new CheckBox();
            this.selectMoreDataPage = new UltraTabPageControl();
            this.selectMoreDataSeparator = new System.Windows.Forms.Label();
			this.selectMoreDataPage_panel_showIfOnlyRis = new System.Windows.Forms.Panel();
			this.selectMoreDataPage_lbl_Header1 = new System.Windows.Forms.Label();
			this.selectMoreDataPage_chb_locationsInWeb = new CheckBox();
			this.selectMoreDataPage_chb_notices = new CheckBox();
			this.selectMoreDataPage_chb_abstract = new CheckBox();
			this.selectMoreDataPage_chb_keywords = new CheckBox();
			this.selectMoreDataPage_panel_showIfNotOnlyRis = new System.Windows.Forms.Panel();
			this.selectMoreDataPage_lbl_Header2 = new System.Windows.Forms.Label();
			this.selectMoreDataPage_chb_cover = new CheckBox();
			this.selectMoreDataPage_chb_tasks = new CheckBox();
			this.selectMoreDataPage_chb_toc = new CheckBox();
			this.selectMoreDataPage_groups = new CheckBox();
			this.selectMoreDataPage_chb_categories = new CheckBox();
			this.selectMoreDataPage_chb_rating = new CheckBox();
			this.selectMoreDataPage_chb_citations = new CheckBox();
			this.selectMoreDataPage_trv_freeTextfields = new System.Windows.Forms.TreeView();
			this.selectMoreDataPage_lbl_userTocInformation = new System.Windows.Forms.Label();
			this.selectExportTargetPage = new UltraTabPageControl();
			this.selectExportTargetPage_lbl_directoryTarget = new System.Windows.Forms.Label();
			this.selectExportTargetPage_lbl_zipTargetDirectory = new System.Windows.Forms.Label();
			this.selectExportTargetPage_btn_chooseDirectoryTarget = new Button();
			this.selectExportTargetPage_txt_directoryTarget = new TextEditor();
			this.selectExportTargetPage_btn_chooseZipTarget = new Button();
			this.selectExportTargetPage_txt_zipTarget = new TextEditor();
			this.selectExportTargetPage_rdb_directoryTarget = new RadioButton();
			this.selectExportTargetPage_rdb_zipTarget = new RadioButton();
			this.statusPage = new UltraTabPageControl();
			this.statusPage_pb_sub_progress = new System.Windows.Forms.ProgressBar();
			this.statusPage_txt_status = new System.Windows.Forms.TextBox();
			this.statusPage_pb_progress = new System.Windows.Forms.ProgressBar();
			this.resultPage = new UltraTabPageControl();
			this.resultPage_ll_showLog = new System.Windows.Forms.LinkLabel();
			this.resultPage_lbl_Statistics = new System.Windows.Forms.Label();
			this.resultPage_lbl_OpenPath = new System.Windows.Forms.LinkLabel();
			this.resultPage_lbl_message = new System.Windows.Forms.Label();
			this.excelPage = new UltraTabPageControl();
			this.mainGrid = new UltraGrid();
			this.gridBindingSource = new System.Windows.Forms.BindingSource(components);
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.welcomePage_chb_ShowNotAgain = new CheckBox();
			this.nextButton = new ImageButton2();
			this.backButton = new ImageButton2();
			this.tab_lbl_title = new Label();
			this.mainTabControl = new UltraTabControl();
			this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
			this.cancelledButton = new Button();
			this.helpBox = new CitaviHelpBox();
			this.gridExcelExporter = new UltraGridExcelExporter(components);
			this.welcomePage.SuspendLayout();
			this.selectExportSourcePage.SuspendLayout();
			this.selectDataFormatPage.SuspendLayout();
			this.selectDataFormatPage_pnl_fileNames.SuspendLayout();
			this.selectDataFormatPage_pnl_addDateTime.SuspendLayout();
			this.selectDataFormatPage_panel_dataFormat.SuspendLayout();
			this.selectAttachmentSchemaPage.SuspendLayout();
			this.selectAttachmentSchemaPage_panel_exportAttachments.SuspendLayout();
			this.pdfRenameOptions_panel.SuspendLayout();
			this.selectAttachmentSchemaPage_panel_bibliography.SuspendLayout();
			this.selectMoreDataPage.SuspendLayout();
			this.selectMoreDataPage_panel_showIfOnlyRis.SuspendLayout();
			this.selectMoreDataPage_panel_showIfNotOnlyRis.SuspendLayout();
			this.selectExportTargetPage.SuspendLayout();
			this.statusPage.SuspendLayout();
			this.resultPage.SuspendLayout();
			this.excelPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridBindingSource)).BeginInit();
			this.redrawPanel.SuspendLayout();
			this.paddingPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
			this.mainTabControl.SuspendLayout();
			this.SuspendLayout();
			//
			// welcomePage
			//
			this.welcomePage.Controls.Add(this.welcomePage_lbl_Steps);
			this.welcomePage.Controls.Add(this.welcomePage_lbl_Information);
			this.welcomePage.Location = new System.Drawing.Point(-10000, -10000);
			this.welcomePage.Margin = new System.Windows.Forms.Padding(0);
			this.welcomePage.Name = "welcomePage";
			this.welcomePage.Size = new System.Drawing.Size(600, 425);
			//
			// welcomePage_lbl_Steps
			//
			this.welcomePage_lbl_Steps.AutoSize = true;
			this.welcomePage_lbl_Steps.Location = new System.Drawing.Point(17, 18);
			this.welcomePage_lbl_Steps.Name = "welcomePage_lbl_Steps";
			this.welcomePage_lbl_Steps.Size = new System.Drawing.Size(0, 15);
			this.welcomePage_lbl_Steps.TabIndex = 1;
			//
			// welcomePage_lbl_Information
			//
			this.welcomePage_lbl_Information.AutoSize = true;
			this.welcomePage_lbl_Information.Location = new System.Drawing.Point(17, 92);
			this.welcomePage_lbl_Information.Name = "welcomePage_lbl_Information";
			this.welcomePage_lbl_Information.Size = new System.Drawing.Size(0, 15);
			this.welcomePage_lbl_Information.TabIndex = 0;
			//
			// selectExportSourcePage
			//
			this.selectExportSourcePage.Controls.Add(this.selectExportSourcePage_rb_useCurrentReferenceSelection);
			this.selectExportSourcePage.Controls.Add(this.selectExportSourcePage_rb_useBibliography);
			this.selectExportSourcePage.Location = new System.Drawing.Point(-10000, -10000);
			this.selectExportSourcePage.Margin = new System.Windows.Forms.Padding(0);
			this.selectExportSourcePage.Name = "selectExportSourcePage";
			this.selectExportSourcePage.Size = new System.Drawing.Size(600, 425);
			this.selectExportSourcePage.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectExportSourcePage_rb_useCurrentReferenceSelection
			//
			this.selectExportSourcePage_rb_useCurrentReferenceSelection.AutoSize = true;
			this.selectExportSourcePage_rb_useCurrentReferenceSelection.Location = new System.Drawing.Point(26, 46);
			this.selectExportSourcePage_rb_useCurrentReferenceSelection.Name = "selectExportSourcePage_rb_useCurrentReferenceSelection";
			this.selectExportSourcePage_rb_useCurrentReferenceSelection.Size = new System.Drawing.Size(183, 19);
			this.selectExportSourcePage_rb_useCurrentReferenceSelection.TabIndex = 3;
			this.selectExportSourcePage_rb_useCurrentReferenceSelection.Text = "Aktuelle Titelauswahl in Citavi";
			this.selectExportSourcePage_rb_useCurrentReferenceSelection.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectExportSourcePage_rb_useBibliography
			//
			this.selectExportSourcePage_rb_useBibliography.AutoSize = true;
			this.selectExportSourcePage_rb_useBibliography.Checked = true;
			this.selectExportSourcePage_rb_useBibliography.Location = new System.Drawing.Point(26, 17);
			this.selectExportSourcePage_rb_useBibliography.Name = "selectExportSourcePage_rb_useBibliography";
			this.selectExportSourcePage_rb_useBibliography.Size = new System.Drawing.Size(287, 19);
			this.selectExportSourcePage_rb_useBibliography.TabIndex = 2;
			this.selectExportSourcePage_rb_useBibliography.TabStop = true;
			this.selectExportSourcePage_rb_useBibliography.Text = "Literaturverzeichnis des aktiven Word-Dokuments";
			this.selectExportSourcePage_rb_useBibliography.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectDataFormatPage
			//
			this.selectDataFormatPage.Controls.Add(this.selectDataFormatPage_chb_risFile_excludeParentReferences);
			this.selectDataFormatPage.Controls.Add(this.selectDataFormatPage_pnl_fileNames);
			this.selectDataFormatPage.Controls.Add(this.selectDataFormatPage_panel_dataFormat);
			this.selectDataFormatPage.Controls.Add(this.selectDataFormatPage_chb_bibliography);
			this.selectDataFormatPage.Controls.Add(this.selectDataFormatPage_chb_excelFile);
			this.selectDataFormatPage.Controls.Add(this.selectDataFormatPage_chb_risFile);
			this.selectDataFormatPage.Controls.Add(this.selectDataFormatPage_chb_citaviFile);
			this.selectDataFormatPage.Location = new System.Drawing.Point(-10000, -10000);
			this.selectDataFormatPage.Name = "selectDataFormatPage";
			this.selectDataFormatPage.Size = new System.Drawing.Size(600, 425);
			this.selectDataFormatPage.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectDataFormatPage_chb_risFile_excludeParentReferences
			//
			this.selectDataFormatPage_chb_risFile_excludeParentReferences.AutoSize = true;
			this.selectDataFormatPage_chb_risFile_excludeParentReferences.Location = new System.Drawing.Point(52, 70);
			this.selectDataFormatPage_chb_risFile_excludeParentReferences.Name = "selectDataFormatPage_chb_risFile_excludeParentReferences";
			this.selectDataFormatPage_chb_risFile_excludeParentReferences.Size = new System.Drawing.Size(387, 19);
			this.selectDataFormatPage_chb_risFile_excludeParentReferences.TabIndex = 15;
			this.selectDataFormatPage_chb_risFile_excludeParentReferences.Text = "Übergeordnete Titel, die nicht in der Auswahl sind, nicht exportieren.";
			this.selectDataFormatPage_chb_risFile_excludeParentReferences.UseVisualStyleBackColor = true;
			this.selectDataFormatPage_chb_risFile_excludeParentReferences.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectDataFormatPage_pnl_fileNames
			//
			this.selectDataFormatPage_pnl_fileNames.Controls.Add(this.selectDataFormatPage_lbl_previewFileName);
			this.selectDataFormatPage_pnl_fileNames.Controls.Add(this.selectDataFormatPage_lbl_previewFileNameCaption);
			this.selectDataFormatPage_pnl_fileNames.Controls.Add(this.selectDataFormatPage_pnl_addDateTime);
			this.selectDataFormatPage_pnl_fileNames.Controls.Add(this.selectDataFormatPage_chb_addDateTime);
			this.selectDataFormatPage_pnl_fileNames.Controls.Add(this.selectDataFormatPage_txb_freeName);
			this.selectDataFormatPage_pnl_fileNames.Controls.Add(this.selectDataFormatPage_rdb_freeName);
			this.selectDataFormatPage_pnl_fileNames.Controls.Add(this.selectDataFormatPage_rdb_projectName);
			this.selectDataFormatPage_pnl_fileNames.Controls.Add(this.selectDataFormatPage_lbl_fileNames);
			this.selectDataFormatPage_pnl_fileNames.Location = new System.Drawing.Point(4, 231);
			this.selectDataFormatPage_pnl_fileNames.Name = "selectDataFormatPage_pnl_fileNames";
			this.selectDataFormatPage_pnl_fileNames.Size = new System.Drawing.Size(596, 191);
			this.selectDataFormatPage_pnl_fileNames.TabIndex = 14;
			//
			// selectDataFormatPage_lbl_previewFileName
			//
			this.selectDataFormatPage_lbl_previewFileName.AutoSize = true;
			this.selectDataFormatPage_lbl_previewFileName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.selectDataFormatPage_lbl_previewFileName.Location = new System.Drawing.Point(242, 163);
			this.selectDataFormatPage_lbl_previewFileName.Name = "selectDataFormatPage_lbl_previewFileName";
			this.selectDataFormatPage_lbl_previewFileName.Size = new System.Drawing.Size(0, 15);
			this.selectDataFormatPage_lbl_previewFileName.TabIndex = 7;
			//
			// selectDataFormatPage_lbl_previewFileNameCaption
			//
			this.selectDataFormatPage_lbl_previewFileNameCaption.AutoSize = true;
			this.selectDataFormatPage_lbl_previewFileNameCaption.Location = new System.Drawing.Point(19, 163);
			this.selectDataFormatPage_lbl_previewFileNameCaption.Name = "selectDataFormatPage_lbl_previewFileNameCaption";
			this.selectDataFormatPage_lbl_previewFileNameCaption.Size = new System.Drawing.Size(208, 15);
			this.selectDataFormatPage_lbl_previewFileNameCaption.TabIndex = 6;
			this.selectDataFormatPage_lbl_previewFileNameCaption.Text = "Vorschau (Beispiel Citavi Projektdatei):";
			//
			// selectDataFormatPage_pnl_addDateTime
			//
			this.selectDataFormatPage_pnl_addDateTime.Controls.Add(this.selectDataFormatPage_rdb_addDateTime);
			this.selectDataFormatPage_pnl_addDateTime.Controls.Add(this.selectDataFormatPage_rdb_addDate);
			this.selectDataFormatPage_pnl_addDateTime.Location = new System.Drawing.Point(22, 106);
			this.selectDataFormatPage_pnl_addDateTime.Name = "selectDataFormatPage_pnl_addDateTime";
			this.selectDataFormatPage_pnl_addDateTime.Size = new System.Drawing.Size(571, 52);
			this.selectDataFormatPage_pnl_addDateTime.TabIndex = 5;
			//
			// selectDataFormatPage_rdb_addDateTime
			//
			this.selectDataFormatPage_rdb_addDateTime.AutoSize = true;
			this.selectDataFormatPage_rdb_addDateTime.Location = new System.Drawing.Point(20, 28);
			this.selectDataFormatPage_rdb_addDateTime.Name = "selectDataFormatPage_rdb_addDateTime";
			this.selectDataFormatPage_rdb_addDateTime.Size = new System.Drawing.Size(125, 19);
			this.selectDataFormatPage_rdb_addDateTime.TabIndex = 1;
			this.selectDataFormatPage_rdb_addDateTime.Text = "Datum und Uhrzeit";
			this.selectDataFormatPage_rdb_addDateTime.UseVisualStyleBackColor = true;
			//
			// selectDataFormatPage_rdb_addDate
			//
			this.selectDataFormatPage_rdb_addDate.AutoSize = true;
			this.selectDataFormatPage_rdb_addDate.Checked = true;
			this.selectDataFormatPage_rdb_addDate.Location = new System.Drawing.Point(20, 3);
			this.selectDataFormatPage_rdb_addDate.Name = "selectDataFormatPage_rdb_addDate";
			this.selectDataFormatPage_rdb_addDate.Size = new System.Drawing.Size(61, 19);
			this.selectDataFormatPage_rdb_addDate.TabIndex = 0;
			this.selectDataFormatPage_rdb_addDate.TabStop = true;
			this.selectDataFormatPage_rdb_addDate.Text = "Datum";
			this.selectDataFormatPage_rdb_addDate.UseVisualStyleBackColor = true;
			//
			// selectDataFormatPage_chb_addDateTime
			//
			this.selectDataFormatPage_chb_addDateTime.AutoSize = true;
			this.selectDataFormatPage_chb_addDateTime.Checked = true;
			this.selectDataFormatPage_chb_addDateTime.CheckState = System.Windows.Forms.CheckState.Checked;
			this.selectDataFormatPage_chb_addDateTime.Location = new System.Drawing.Point(22, 80);
			this.selectDataFormatPage_chb_addDateTime.Name = "selectDataFormatPage_chb_addDateTime";
			this.selectDataFormatPage_chb_addDateTime.Size = new System.Drawing.Size(113, 19);
			this.selectDataFormatPage_chb_addDateTime.TabIndex = 4;
			this.selectDataFormatPage_chb_addDateTime.Text = "Datum ergänzen";
			this.selectDataFormatPage_chb_addDateTime.UseVisualStyleBackColor = true;
			//
			// selectDataFormatPage_txb_freeName
			//
			this.selectDataFormatPage_txb_freeName.Location = new System.Drawing.Point(149, 51);
			this.selectDataFormatPage_txb_freeName.Name = "selectDataFormatPage_txb_freeName";
			this.selectDataFormatPage_txb_freeName.Size = new System.Drawing.Size(444, 23);
			this.selectDataFormatPage_txb_freeName.TabIndex = 3;
			//
			// selectDataFormatPage_rdb_freeName
			//
			this.selectDataFormatPage_rdb_freeName.AutoSize = true;
			this.selectDataFormatPage_rdb_freeName.Location = new System.Drawing.Point(22, 55);
			this.selectDataFormatPage_rdb_freeName.Name = "selectDataFormatPage_rdb_freeName";
			this.selectDataFormatPage_rdb_freeName.Size = new System.Drawing.Size(121, 19);
			this.selectDataFormatPage_rdb_freeName.TabIndex = 2;
			this.selectDataFormatPage_rdb_freeName.Text = "Freie Bezeichnung";
			this.selectDataFormatPage_rdb_freeName.UseVisualStyleBackColor = true;
			this.selectDataFormatPage_rdb_freeName.CheckedChanged += new System.EventHandler(this.selectDataFormatPage_rdb_freeName_CheckedChanged);
			//
			// selectDataFormatPage_rdb_projectName
			//
			this.selectDataFormatPage_rdb_projectName.AutoSize = true;
			this.selectDataFormatPage_rdb_projectName.Checked = true;
			this.selectDataFormatPage_rdb_projectName.Location = new System.Drawing.Point(22, 30);
			this.selectDataFormatPage_rdb_projectName.Name = "selectDataFormatPage_rdb_projectName";
			this.selectDataFormatPage_rdb_projectName.Size = new System.Drawing.Size(92, 19);
			this.selectDataFormatPage_rdb_projectName.TabIndex = 1;
			this.selectDataFormatPage_rdb_projectName.TabStop = true;
			this.selectDataFormatPage_rdb_projectName.Text = "Projektname";
			this.selectDataFormatPage_rdb_projectName.UseVisualStyleBackColor = true;
			//
			// selectDataFormatPage_lbl_fileNames
			//
			this.selectDataFormatPage_lbl_fileNames.AutoSize = true;
			this.selectDataFormatPage_lbl_fileNames.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.selectDataFormatPage_lbl_fileNames.Location = new System.Drawing.Point(19, 11);
			this.selectDataFormatPage_lbl_fileNames.Name = "selectDataFormatPage_lbl_fileNames";
			this.selectDataFormatPage_lbl_fileNames.Size = new System.Drawing.Size(140, 15);
			this.selectDataFormatPage_lbl_fileNames.TabIndex = 0;
			this.selectDataFormatPage_lbl_fileNames.Text = "Benennung der Dateien";
			//
			// selectDataFormatPage_panel_dataFormat
			//
			this.selectDataFormatPage_panel_dataFormat.Controls.Add(this.selectDataFormatPage_lb_DataFormat);
			this.selectDataFormatPage_panel_dataFormat.Controls.Add(this.selectDataFormatPage_chb_pdfFile);
			this.selectDataFormatPage_panel_dataFormat.Controls.Add(this.selectDataFormatPage_chb_wordFile);
			this.selectDataFormatPage_panel_dataFormat.Location = new System.Drawing.Point(46, 153);
			this.selectDataFormatPage_panel_dataFormat.Name = "selectDataFormatPage_panel_dataFormat";
			this.selectDataFormatPage_panel_dataFormat.Size = new System.Drawing.Size(200, 72);
			this.selectDataFormatPage_panel_dataFormat.TabIndex = 13;
			this.selectDataFormatPage_panel_dataFormat.Visible = false;
			//
			// selectDataFormatPage_lb_DataFormat
			//
			this.selectDataFormatPage_lb_DataFormat.AutoSize = true;
			this.selectDataFormatPage_lb_DataFormat.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Underline);
			this.selectDataFormatPage_lb_DataFormat.Location = new System.Drawing.Point(3, 0);
			this.selectDataFormatPage_lb_DataFormat.Name = "selectDataFormatPage_lb_DataFormat";
			this.selectDataFormatPage_lb_DataFormat.Size = new System.Drawing.Size(70, 15);
			this.selectDataFormatPage_lb_DataFormat.TabIndex = 11;
			this.selectDataFormatPage_lb_DataFormat.Text = "Dateiformat";
			//
			// selectDataFormatPage_chb_pdfFile
			//
			this.selectDataFormatPage_chb_pdfFile.AutoSize = true;
			this.selectDataFormatPage_chb_pdfFile.Location = new System.Drawing.Point(6, 45);
			this.selectDataFormatPage_chb_pdfFile.Name = "selectDataFormatPage_chb_pdfFile";
			this.selectDataFormatPage_chb_pdfFile.Size = new System.Drawing.Size(79, 19);
			this.selectDataFormatPage_chb_pdfFile.TabIndex = 12;
			this.selectDataFormatPage_chb_pdfFile.Text = "PDF-Datei";
			this.selectDataFormatPage_chb_pdfFile.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectDataFormatPage_chb_wordFile
			//
			this.selectDataFormatPage_chb_wordFile.AutoSize = true;
			this.selectDataFormatPage_chb_wordFile.Location = new System.Drawing.Point(6, 25);
			this.selectDataFormatPage_chb_wordFile.Name = "selectDataFormatPage_chb_wordFile";
			this.selectDataFormatPage_chb_wordFile.Size = new System.Drawing.Size(126, 19);
			this.selectDataFormatPage_chb_wordFile.TabIndex = 10;
			this.selectDataFormatPage_chb_wordFile.Text = "Word-Datei (.docx)";
			this.selectDataFormatPage_chb_wordFile.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectDataFormatPage_chb_bibliography
			//
			this.selectDataFormatPage_chb_bibliography.AutoSize = true;
			this.selectDataFormatPage_chb_bibliography.Location = new System.Drawing.Point(26, 130);
			this.selectDataFormatPage_chb_bibliography.Name = "selectDataFormatPage_chb_bibliography";
			this.selectDataFormatPage_chb_bibliography.Size = new System.Drawing.Size(344, 19);
			this.selectDataFormatPage_chb_bibliography.TabIndex = 9;
			this.selectDataFormatPage_chb_bibliography.Text = "Formatierte Bibliographie | Formartiertes Literaturverzeichnis";
			this.selectDataFormatPage_chb_bibliography.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectDataFormatPage_chb_excelFile
			//
			this.selectDataFormatPage_chb_excelFile.AutoSize = true;
			this.selectDataFormatPage_chb_excelFile.Location = new System.Drawing.Point(26, 100);
			this.selectDataFormatPage_chb_excelFile.Name = "selectDataFormatPage_chb_excelFile";
			this.selectDataFormatPage_chb_excelFile.Size = new System.Drawing.Size(127, 19);
			this.selectDataFormatPage_chb_excelFile.TabIndex = 8;
			this.selectDataFormatPage_chb_excelFile.Text = "Tabelle (.xlsx-Datei)";
			this.selectDataFormatPage_chb_excelFile.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectDataFormatPage_chb_risFile
			//
			this.selectDataFormatPage_chb_risFile.AutoSize = true;
			this.selectDataFormatPage_chb_risFile.Location = new System.Drawing.Point(26, 47);
			this.selectDataFormatPage_chb_risFile.Name = "selectDataFormatPage_chb_risFile";
			this.selectDataFormatPage_chb_risFile.Size = new System.Drawing.Size(74, 19);
			this.selectDataFormatPage_chb_risFile.TabIndex = 7;
			this.selectDataFormatPage_chb_risFile.Text = "RIS-Datei";
			this.selectDataFormatPage_chb_risFile.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectDataFormatPage_chb_citaviFile
			//
			this.selectDataFormatPage_chb_citaviFile.AutoSize = true;
			this.selectDataFormatPage_chb_citaviFile.Location = new System.Drawing.Point(26, 17);
			this.selectDataFormatPage_chb_citaviFile.Name = "selectDataFormatPage_chb_citaviFile";
			this.selectDataFormatPage_chb_citaviFile.Size = new System.Drawing.Size(122, 19);
			this.selectDataFormatPage_chb_citaviFile.TabIndex = 6;
			this.selectDataFormatPage_chb_citaviFile.Text = "Citavi Projektdatei";
			this.selectDataFormatPage_chb_citaviFile.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage
			//
			this.selectAttachmentSchemaPage.Controls.Add(this.selectAttachmentSchemaPage_panel_exportAttachments);
			this.selectAttachmentSchemaPage.Controls.Add(this.selectAttachmentSchemaPage_chb_exportAttachments);
			this.selectAttachmentSchemaPage.Location = new System.Drawing.Point(0, 0);
			this.selectAttachmentSchemaPage.Name = "selectAttachmentSchemaPage";
			this.selectAttachmentSchemaPage.Size = new System.Drawing.Size(600, 425);
			//
			// selectAttachmentSchemaPage_panel_exportAttachments
			//
			this.selectAttachmentSchemaPage_panel_exportAttachments.Controls.Add(this.selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Controls.Add(this.pdfRenameOptions_panel);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Controls.Add(this.selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Controls.Add(this.selectAttachmentSchemaPage_Separator);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Controls.Add(this.selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Controls.Add(this.selectAttachmentSchemaPage_rdb_allAttachments);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Controls.Add(this.selectAttachmentSchemaPage_panel_bibliography);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Controls.Add(this.selectAttachmentSchemaPage_chb_updateMetaDataInPDF);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Controls.Add(this.selectAttachmentSchemaPage_lb_Preview);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Controls.Add(this.selectAttachmentSchemaPage_chb_saveAnnotationsInPDF);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Controls.Add(this.selectAttachmentSchemaPage_lbl_previewNamingSchema);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Location = new System.Drawing.Point(4, 37);
			this.selectAttachmentSchemaPage_panel_exportAttachments.Name = "selectAttachmentSchemaPage_panel_exportAttachments";
			this.selectAttachmentSchemaPage_panel_exportAttachments.Size = new System.Drawing.Size(577, 385);
			this.selectAttachmentSchemaPage_panel_exportAttachments.TabIndex = 14;
			this.selectAttachmentSchemaPage_panel_exportAttachments.Visible = false;

			//
			// selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments
			//
			this.selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments.AutoSize = true;
			this.selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments.Location = new System.Drawing.Point(37, 142);
			this.selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments.Name = "selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments";
			this.selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments.Size = new System.Drawing.Size(194, 15);
			this.selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments.TabIndex = 23;
			this.selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments.Text = "Preferences to rename attachments";
			//
			// pdfRenameOptions_panel
			//
			this.pdfRenameOptions_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pdfRenameOptions_panel.Controls.Add(this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate);
			this.pdfRenameOptions_panel.Controls.Add(this.selectAttachmentSchemaPage_rdb_DontRename);
			this.pdfRenameOptions_panel.Controls.Add(this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle);
			this.pdfRenameOptions_panel.Controls.Add(this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear);
			this.pdfRenameOptions_panel.Controls.Add(this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle);
			this.pdfRenameOptions_panel.Controls.Add(this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle);
			this.pdfRenameOptions_panel.Controls.Add(this.selectAttachmentSchemaPage_txt_CustomTemplateName);
			this.pdfRenameOptions_panel.Controls.Add(this.selectAttachmentSchemaPage_txt_CurrentTemplateName);
			this.pdfRenameOptions_panel.Controls.Add(this.selectAttachmentSchemaPage_btn_CustomizeCitationKeys);
			this.pdfRenameOptions_panel.Controls.Add(this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate);
			this.pdfRenameOptions_panel.Controls.Add(this.selectAttachmentSchemaPage_btn_importSchemaTemplate);
			this.pdfRenameOptions_panel.Location = new System.Drawing.Point(3, 150);
			this.pdfRenameOptions_panel.Name = "pdfRenameOptions_panel";
			this.pdfRenameOptions_panel.Size = new System.Drawing.Size(571, 114);
			this.pdfRenameOptions_panel.TabIndex = 21;
			//
			// selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate
			//
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.AutoSize = true;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Location = new System.Drawing.Point(254, 60);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Name = "selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Size = new System.Drawing.Size(67, 19);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.TabIndex = 25;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.Text = "Custom";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_rdb_DontRename
			//
			this.selectAttachmentSchemaPage_rdb_DontRename.AutoSize = true;
			this.selectAttachmentSchemaPage_rdb_DontRename.Checked = true;
			this.selectAttachmentSchemaPage_rdb_DontRename.Location = new System.Drawing.Point(37, 11);
			this.selectAttachmentSchemaPage_rdb_DontRename.Name = "selectAttachmentSchemaPage_rdb_DontRename";
			this.selectAttachmentSchemaPage_rdb_DontRename.Size = new System.Drawing.Size(97, 19);
			this.selectAttachmentSchemaPage_rdb_DontRename.TabIndex = 23;
			this.selectAttachmentSchemaPage_rdb_DontRename.TabStop = true;
			this.selectAttachmentSchemaPage_rdb_DontRename.Text = "Don't rename";
			this.selectAttachmentSchemaPage_rdb_DontRename.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle
			//
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.AutoSize = true;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.Location = new System.Drawing.Point(37, 88);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.Name = "selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.Size = new System.Drawing.Size(48, 19);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.TabIndex = 18;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.Text = "Title";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear
			//
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.AutoSize = true;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.Location = new System.Drawing.Point(37, 69);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.Name = "selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.Size = new System.Drawing.Size(98, 19);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.TabIndex = 17;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.Text = "Author + Year";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle
			//
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.AutoSize = true;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.Location = new System.Drawing.Point(37, 50);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.Name = "selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.Size = new System.Drawing.Size(99, 19);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.TabIndex = 16;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.Text = "Author + Title";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle
			//
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.AutoSize = true;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.Location = new System.Drawing.Point(37, 30);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.Name = "selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.Size = new System.Drawing.Size(135, 19);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.TabIndex = 15;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.Text = "Author + Year + Title";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_txt_CustomTemplateName
			//
			this.selectAttachmentSchemaPage_txt_CustomTemplateName.AllowCut = false;
			this.selectAttachmentSchemaPage_txt_CustomTemplateName.AllowPaste = false;
			this.selectAttachmentSchemaPage_txt_CustomTemplateName.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.selectAttachmentSchemaPage_txt_CustomTemplateName.Location = new System.Drawing.Point(254, 79);
			this.selectAttachmentSchemaPage_txt_CustomTemplateName.Name = "selectAttachmentSchemaPage_txt_CustomTemplateName";
			this.selectAttachmentSchemaPage_txt_CustomTemplateName.ReadOnly = true;
			this.selectAttachmentSchemaPage_txt_CustomTemplateName.Size = new System.Drawing.Size(195, 21);
			this.selectAttachmentSchemaPage_txt_CustomTemplateName.TabIndex = 29;
			//
			// selectAttachmentSchemaPage_txt_CurrentTemplateName
			//
			this.selectAttachmentSchemaPage_txt_CurrentTemplateName.AllowCut = false;
			this.selectAttachmentSchemaPage_txt_CurrentTemplateName.AllowPaste = false;
			this.selectAttachmentSchemaPage_txt_CurrentTemplateName.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.selectAttachmentSchemaPage_txt_CurrentTemplateName.Location = new System.Drawing.Point(254, 30);
			this.selectAttachmentSchemaPage_txt_CurrentTemplateName.Name = "selectAttachmentSchemaPage_txt_CurrentTemplateName";
			this.selectAttachmentSchemaPage_txt_CurrentTemplateName.ReadOnly = true;
			this.selectAttachmentSchemaPage_txt_CurrentTemplateName.Size = new System.Drawing.Size(195, 21);
			this.selectAttachmentSchemaPage_txt_CurrentTemplateName.TabIndex = 5;
			//
			// selectAttachmentSchemaPage_btn_CustomizeCitationKeys
			//
			this.selectAttachmentSchemaPage_btn_CustomizeCitationKeys.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.selectAttachmentSchemaPage_btn_CustomizeCitationKeys.Enabled = false;
			this.selectAttachmentSchemaPage_btn_CustomizeCitationKeys.Location = new System.Drawing.Point(455, 78);
			this.selectAttachmentSchemaPage_btn_CustomizeCitationKeys.Name = "selectAttachmentSchemaPage_btn_CustomizeCitationKeys";
			this.selectAttachmentSchemaPage_btn_CustomizeCitationKeys.Size = new System.Drawing.Size(95, 23);
			this.selectAttachmentSchemaPage_btn_CustomizeCitationKeys.TabIndex = 24;
			this.selectAttachmentSchemaPage_btn_CustomizeCitationKeys.Text = "Customize";
			this.selectAttachmentSchemaPage_btn_CustomizeCitationKeys.Click += new System.EventHandler(this.CustomizeCitationKeys_Click);
			//
			// selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate
			//
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.AutoSize = true;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Location = new System.Drawing.Point(254, 11);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Name = "selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Size = new System.Drawing.Size(43, 19);
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.TabIndex = 13;
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.Text = "File";
			this.selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_btn_importSchemaTemplate
			//
			this.selectAttachmentSchemaPage_btn_importSchemaTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.selectAttachmentSchemaPage_btn_importSchemaTemplate.Enabled = false;
			this.selectAttachmentSchemaPage_btn_importSchemaTemplate.Location = new System.Drawing.Point(455, 29);
			this.selectAttachmentSchemaPage_btn_importSchemaTemplate.Name = "selectAttachmentSchemaPage_btn_importSchemaTemplate";
			this.selectAttachmentSchemaPage_btn_importSchemaTemplate.Size = new System.Drawing.Size(95, 23);
			this.selectAttachmentSchemaPage_btn_importSchemaTemplate.TabIndex = 1;
			this.selectAttachmentSchemaPage_btn_importSchemaTemplate.Text = "Browse";
			this.selectAttachmentSchemaPage_btn_importSchemaTemplate.Click += new System.EventHandler(this.SelectNamingSchemaTemplate_Click);
			//
			// selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems
			//
			this.selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems.AutoSize = true;
			this.selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems.Location = new System.Drawing.Point(41, 40);
			this.selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems.Name = "selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems";
			this.selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems.Size = new System.Drawing.Size(362, 19);
			this.selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems.TabIndex = 16;
			this.selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems.Text = "Nur Attachments, aus denen ein Wissenselement genutzt wurde";
			this.selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_Separator
			//
			this.selectAttachmentSchemaPage_Separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.selectAttachmentSchemaPage_Separator.Location = new System.Drawing.Point(4, 329);
			this.selectAttachmentSchemaPage_Separator.Name = "selectAttachmentSchemaPage_Separator";
			this.selectAttachmentSchemaPage_Separator.Size = new System.Drawing.Size(570, 2);
			this.selectAttachmentSchemaPage_Separator.TabIndex = 23;
			//
			// selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument
			//
			this.selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument.AutoSize = true;
			this.selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument.Location = new System.Drawing.Point(41, 21);
			this.selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument.Name = "selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument";
			this.selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument.Size = new System.Drawing.Size(344, 19);
			this.selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument.TabIndex = 15;
			this.selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument.Text = "Nur Attachments, die als Hauptdokument festgelegt wurden";
			this.selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_rdb_allAttachments
			//
			this.selectAttachmentSchemaPage_rdb_allAttachments.AutoSize = true;
			this.selectAttachmentSchemaPage_rdb_allAttachments.Checked = true;
			this.selectAttachmentSchemaPage_rdb_allAttachments.Location = new System.Drawing.Point(41, 2);
			this.selectAttachmentSchemaPage_rdb_allAttachments.Name = "selectAttachmentSchemaPage_rdb_allAttachments";
			this.selectAttachmentSchemaPage_rdb_allAttachments.Size = new System.Drawing.Size(116, 19);
			this.selectAttachmentSchemaPage_rdb_allAttachments.TabIndex = 14;
			this.selectAttachmentSchemaPage_rdb_allAttachments.TabStop = true;
			this.selectAttachmentSchemaPage_rdb_allAttachments.Text = "Alle Attachments";
			this.selectAttachmentSchemaPage_rdb_allAttachments.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_panel_bibliography
			//
			this.selectAttachmentSchemaPage_panel_bibliography.Controls.Add(this.selectAttachmentSchemaPage_txt_Seperator);
			this.selectAttachmentSchemaPage_panel_bibliography.Controls.Add(this.selectAttachmentSchemaPage_lb_Seperator);
			this.selectAttachmentSchemaPage_panel_bibliography.Controls.Add(this.selectAttachmentSchemaPage_chb_addTocEntryNumber);
			this.selectAttachmentSchemaPage_panel_bibliography.Location = new System.Drawing.Point(3, 268);
			this.selectAttachmentSchemaPage_panel_bibliography.Name = "selectAttachmentSchemaPage_panel_bibliography";
			this.selectAttachmentSchemaPage_panel_bibliography.Size = new System.Drawing.Size(571, 56);
			this.selectAttachmentSchemaPage_panel_bibliography.TabIndex = 20;
			this.selectAttachmentSchemaPage_panel_bibliography.Visible = false;
			this.selectAttachmentSchemaPage_panel_bibliography.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_txt_Seperator
			//
			this.selectAttachmentSchemaPage_txt_Seperator.AllowCut = false;
			this.selectAttachmentSchemaPage_txt_Seperator.AllowPaste = false;
			this.selectAttachmentSchemaPage_txt_Seperator.BorderColor = System.Drawing.Color.DarkGray;
			this.selectAttachmentSchemaPage_txt_Seperator.Location = new System.Drawing.Point(264, 30);
			this.selectAttachmentSchemaPage_txt_Seperator.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.selectAttachmentSchemaPage_txt_Seperator.Name = "selectAttachmentSchemaPage_txt_Seperator";
			this.selectAttachmentSchemaPage_txt_Seperator.Size = new System.Drawing.Size(72, 21);
			this.selectAttachmentSchemaPage_txt_Seperator.TabIndex = 20;
			//
			// selectAttachmentSchemaPage_lb_Seperator
			//
			this.selectAttachmentSchemaPage_lb_Seperator.AutoSize = true;
			this.selectAttachmentSchemaPage_lb_Seperator.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.selectAttachmentSchemaPage_lb_Seperator.Location = new System.Drawing.Point(35, 32);
			this.selectAttachmentSchemaPage_lb_Seperator.Name = "selectAttachmentSchemaPage_lb_Seperator";
			this.selectAttachmentSchemaPage_lb_Seperator.Size = new System.Drawing.Size(221, 15);
			this.selectAttachmentSchemaPage_lb_Seperator.TabIndex = 19;
			this.selectAttachmentSchemaPage_lb_Seperator.Text = "Trennzeichen zum Rest des Dateinamens";
			//
			// selectAttachmentSchemaPage_chb_addTocEntryNumber
			//
			this.selectAttachmentSchemaPage_chb_addTocEntryNumber.AutoSize = true;
			this.selectAttachmentSchemaPage_chb_addTocEntryNumber.Location = new System.Drawing.Point(19, 12);
			this.selectAttachmentSchemaPage_chb_addTocEntryNumber.Name = "selectAttachmentSchemaPage_chb_addTocEntryNumber";
			this.selectAttachmentSchemaPage_chb_addTocEntryNumber.Size = new System.Drawing.Size(418, 19);
			this.selectAttachmentSchemaPage_chb_addTocEntryNumber.TabIndex = 18;
			this.selectAttachmentSchemaPage_chb_addTocEntryNumber.Text = "Literaturverzeichnis-Nummer des aktuellen Word-Dokuments voranstellen";
			this.selectAttachmentSchemaPage_chb_addTocEntryNumber.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_chb_updateMetaDataInPDF
			//
			this.selectAttachmentSchemaPage_chb_updateMetaDataInPDF.AutoSize = true;
			this.selectAttachmentSchemaPage_chb_updateMetaDataInPDF.Location = new System.Drawing.Point(22, 110);
			this.selectAttachmentSchemaPage_chb_updateMetaDataInPDF.Name = "selectAttachmentSchemaPage_chb_updateMetaDataInPDF";
			this.selectAttachmentSchemaPage_chb_updateMetaDataInPDF.Size = new System.Drawing.Size(257, 19);
			this.selectAttachmentSchemaPage_chb_updateMetaDataInPDF.TabIndex = 11;
			this.selectAttachmentSchemaPage_chb_updateMetaDataInPDF.Text = "Metadaten in den PDF-Dateien aktualisieren";
			this.selectAttachmentSchemaPage_chb_updateMetaDataInPDF.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_lb_Preview
			//
			this.selectAttachmentSchemaPage_lb_Preview.AutoSize = true;
			this.selectAttachmentSchemaPage_lb_Preview.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.selectAttachmentSchemaPage_lb_Preview.Location = new System.Drawing.Point(99, 345);
			this.selectAttachmentSchemaPage_lb_Preview.Name = "selectAttachmentSchemaPage_lb_Preview";
			this.selectAttachmentSchemaPage_lb_Preview.Size = new System.Drawing.Size(0, 15);
			this.selectAttachmentSchemaPage_lb_Preview.TabIndex = 20;
			//
			// selectAttachmentSchemaPage_chb_saveAnnotationsInPDF
			//
			this.selectAttachmentSchemaPage_chb_saveAnnotationsInPDF.AutoSize = true;
			this.selectAttachmentSchemaPage_chb_saveAnnotationsInPDF.Location = new System.Drawing.Point(22, 78);
			this.selectAttachmentSchemaPage_chb_saveAnnotationsInPDF.Name = "selectAttachmentSchemaPage_chb_saveAnnotationsInPDF";
			this.selectAttachmentSchemaPage_chb_saveAnnotationsInPDF.Size = new System.Drawing.Size(265, 19);
			this.selectAttachmentSchemaPage_chb_saveAnnotationsInPDF.TabIndex = 12;
			this.selectAttachmentSchemaPage_chb_saveAnnotationsInPDF.Text = "Annotationnen in den PDF-Dateien speichern";
			this.selectAttachmentSchemaPage_chb_saveAnnotationsInPDF.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectAttachmentSchemaPage_lbl_previewNamingSchema
			//
			this.selectAttachmentSchemaPage_lbl_previewNamingSchema.AutoSize = true;
			this.selectAttachmentSchemaPage_lbl_previewNamingSchema.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.selectAttachmentSchemaPage_lbl_previewNamingSchema.Location = new System.Drawing.Point(36, 345);
			this.selectAttachmentSchemaPage_lbl_previewNamingSchema.Name = "selectAttachmentSchemaPage_lbl_previewNamingSchema";
			this.selectAttachmentSchemaPage_lbl_previewNamingSchema.Size = new System.Drawing.Size(58, 15);
			this.selectAttachmentSchemaPage_lbl_previewNamingSchema.TabIndex = 19;
			this.selectAttachmentSchemaPage_lbl_previewNamingSchema.Text = "Vorschau:";
			//
			// selectAttachmentSchemaPage_chb_exportAttachments
			//
			this.selectAttachmentSchemaPage_chb_exportAttachments.AutoSize = true;
			this.selectAttachmentSchemaPage_chb_exportAttachments.Location = new System.Drawing.Point(26, 17);
			this.selectAttachmentSchemaPage_chb_exportAttachments.Name = "selectAttachmentSchemaPage_chb_exportAttachments";
			this.selectAttachmentSchemaPage_chb_exportAttachments.Size = new System.Drawing.Size(156, 19);
			this.selectAttachmentSchemaPage_chb_exportAttachments.TabIndex = 10;
			this.selectAttachmentSchemaPage_chb_exportAttachments.Text = "Attachments exportieren";
			this.selectAttachmentSchemaPage_chb_exportAttachments.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage
			//
			this.selectMoreDataPage.AutoScroll = true;
            this.selectMoreDataPage.Controls.Add(this.selectMoreDataSeparator);
			this.selectMoreDataPage.Controls.Add(this.selectMoreDataPage_panel_showIfOnlyRis);
			this.selectMoreDataPage.Controls.Add(this.selectMoreDataPage_panel_showIfNotOnlyRis);
			this.selectMoreDataPage.Controls.Add(this.selectMoreDataPage_lbl_userTocInformation);
			this.selectMoreDataPage.Location = new System.Drawing.Point(-10000, -10000);
			this.selectMoreDataPage.Name = "selectMoreDataPage";
			this.selectMoreDataPage.Size = new System.Drawing.Size(600, 425);
			this.selectMoreDataPage.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataSeparator
			//
			this.selectMoreDataSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.selectMoreDataSeparator.Location = new System.Drawing.Point(3, 170);
			this.selectMoreDataSeparator.Name = "selectMoreDataSeparator";
			this.selectMoreDataSeparator.Size = new System.Drawing.Size(575, 2);
			this.selectMoreDataSeparator.TabIndex = 25;
			//
			// selectMoreDataPage_panel_showIfOnlyRis
			//
			this.selectMoreDataPage_panel_showIfOnlyRis.Controls.Add(this.selectMoreDataPage_lbl_Header1);
			this.selectMoreDataPage_panel_showIfOnlyRis.Controls.Add(this.selectMoreDataPage_chb_locationsInWeb);
			this.selectMoreDataPage_panel_showIfOnlyRis.Controls.Add(this.selectMoreDataPage_chb_notices);
			this.selectMoreDataPage_panel_showIfOnlyRis.Controls.Add(this.selectMoreDataPage_chb_abstract);
			this.selectMoreDataPage_panel_showIfOnlyRis.Controls.Add(this.selectMoreDataPage_chb_keywords);
			this.selectMoreDataPage_panel_showIfOnlyRis.Location = new System.Drawing.Point(0, 50);
			this.selectMoreDataPage_panel_showIfOnlyRis.Name = "selectMoreDataPage_panel_showIfOnlyRis";
			this.selectMoreDataPage_panel_showIfOnlyRis.Size = new System.Drawing.Size(547, 115);
			this.selectMoreDataPage_panel_showIfOnlyRis.TabIndex = 24;
			//
			// selectMoreDataPage_lbl_Header1
			//
			this.selectMoreDataPage_lbl_Header1.AutoSize = true;
			this.selectMoreDataPage_lbl_Header1.Location = new System.Drawing.Point(26, 7);
			this.selectMoreDataPage_lbl_Header1.Name = "selectMoreDataPage_lbl_Header1";
			this.selectMoreDataPage_lbl_Header1.Size = new System.Drawing.Size(308, 15);
			this.selectMoreDataPage_lbl_Header1.TabIndex = 19;
			this.selectMoreDataPage_lbl_Header1.Text = "Weitere Daten in der RIS-Datei und/oder im CItavi Projekt";
			//
			// selectMoreDataPage_chb_locationsInWeb
			//
			this.selectMoreDataPage_chb_locationsInWeb.AutoSize = true;
			this.selectMoreDataPage_chb_locationsInWeb.Location = new System.Drawing.Point(29, 34);
			this.selectMoreDataPage_chb_locationsInWeb.Name = "selectMoreDataPage_chb_locationsInWeb";
			this.selectMoreDataPage_chb_locationsInWeb.Size = new System.Drawing.Size(138, 19);
			this.selectMoreDataPage_chb_locationsInWeb.TabIndex = 18;
			this.selectMoreDataPage_chb_locationsInWeb.Text = "Standorte im Internet";
			this.selectMoreDataPage_chb_locationsInWeb.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_chb_notices
			//
			this.selectMoreDataPage_chb_notices.AutoSize = true;
			this.selectMoreDataPage_chb_notices.Location = new System.Drawing.Point(29, 54);
			this.selectMoreDataPage_chb_notices.Name = "selectMoreDataPage_chb_notices";
			this.selectMoreDataPage_chb_notices.Size = new System.Drawing.Size(54, 19);
			this.selectMoreDataPage_chb_notices.TabIndex = 15;
			this.selectMoreDataPage_chb_notices.Text = "Notiz";
			this.selectMoreDataPage_chb_notices.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_chb_abstract
			//
			this.selectMoreDataPage_chb_abstract.AutoSize = true;
			this.selectMoreDataPage_chb_abstract.Location = new System.Drawing.Point(29, 74);
			this.selectMoreDataPage_chb_abstract.Name = "selectMoreDataPage_chb_abstract";
			this.selectMoreDataPage_chb_abstract.Size = new System.Drawing.Size(70, 19);
			this.selectMoreDataPage_chb_abstract.TabIndex = 17;
			this.selectMoreDataPage_chb_abstract.Text = "Abstract";
			this.selectMoreDataPage_chb_abstract.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_chb_keywords
			//
			this.selectMoreDataPage_chb_keywords.AutoSize = true;
			this.selectMoreDataPage_chb_keywords.Location = new System.Drawing.Point(29, 94);
			this.selectMoreDataPage_chb_keywords.Name = "selectMoreDataPage_chb_keywords";
			this.selectMoreDataPage_chb_keywords.Size = new System.Drawing.Size(95, 19);
			this.selectMoreDataPage_chb_keywords.TabIndex = 14;
			this.selectMoreDataPage_chb_keywords.Text = "Schlagwörter";
			this.selectMoreDataPage_chb_keywords.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_panel_showIfNotOnlyRis
			//
			this.selectMoreDataPage_panel_showIfNotOnlyRis.AutoSize = true;
			this.selectMoreDataPage_panel_showIfNotOnlyRis.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.selectMoreDataPage_panel_showIfNotOnlyRis.BackColor = System.Drawing.Color.Transparent;
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Controls.Add(this.selectMoreDataPage_lbl_Header2);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Controls.Add(this.selectMoreDataPage_chb_cover);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Controls.Add(this.selectMoreDataPage_chb_tasks);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Controls.Add(this.selectMoreDataPage_chb_toc);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Controls.Add(this.selectMoreDataPage_groups);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Controls.Add(this.selectMoreDataPage_chb_categories);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Controls.Add(this.selectMoreDataPage_chb_rating);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Controls.Add(this.selectMoreDataPage_chb_citations);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Controls.Add(this.selectMoreDataPage_trv_freeTextfields);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Location = new System.Drawing.Point(0, 175);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Name = "selectMoreDataPage_panel_showIfNotOnlyRis";
			this.selectMoreDataPage_panel_showIfNotOnlyRis.Size = new System.Drawing.Size(508, 199);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.TabIndex = 23;
			//
			// selectMoreDataPage_lbl_Header2
			//
			this.selectMoreDataPage_lbl_Header2.AutoSize = true;
			this.selectMoreDataPage_lbl_Header2.Location = new System.Drawing.Point(23, 7);
			this.selectMoreDataPage_lbl_Header2.Name = "selectMoreDataPage_lbl_Header2";
			this.selectMoreDataPage_lbl_Header2.Size = new System.Drawing.Size(171, 15);
			this.selectMoreDataPage_lbl_Header2.TabIndex = 26;
			this.selectMoreDataPage_lbl_Header2.Text = "Weitere Daten im Citavi Projekt";
			//
			// selectMoreDataPage_chb_cover
			//
			this.selectMoreDataPage_chb_cover.AutoSize = true;
			this.selectMoreDataPage_chb_cover.Location = new System.Drawing.Point(28, 154);
			this.selectMoreDataPage_chb_cover.Name = "selectMoreDataPage_chb_cover";
			this.selectMoreDataPage_chb_cover.Size = new System.Drawing.Size(57, 19);
			this.selectMoreDataPage_chb_cover.TabIndex = 25;
			this.selectMoreDataPage_chb_cover.Text = "Cover";
			this.selectMoreDataPage_chb_cover.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_chb_tasks
			//
			this.selectMoreDataPage_chb_tasks.AutoSize = true;
			this.selectMoreDataPage_chb_tasks.Location = new System.Drawing.Point(28, 134);
			this.selectMoreDataPage_chb_tasks.Name = "selectMoreDataPage_chb_tasks";
			this.selectMoreDataPage_chb_tasks.Size = new System.Drawing.Size(78, 19);
			this.selectMoreDataPage_chb_tasks.TabIndex = 24;
			this.selectMoreDataPage_chb_tasks.Text = "Aufgaben";
			this.selectMoreDataPage_chb_tasks.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_chb_toc
			//
			this.selectMoreDataPage_chb_toc.AutoSize = true;
			this.selectMoreDataPage_chb_toc.Location = new System.Drawing.Point(28, 34);
			this.selectMoreDataPage_chb_toc.Name = "selectMoreDataPage_chb_toc";
			this.selectMoreDataPage_chb_toc.Size = new System.Drawing.Size(119, 19);
			this.selectMoreDataPage_chb_toc.TabIndex = 21;
			this.selectMoreDataPage_chb_toc.Text = "Inhaltsverzeichnis";
			this.selectMoreDataPage_chb_toc.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_groups
			//
			this.selectMoreDataPage_groups.AutoSize = true;
			this.selectMoreDataPage_groups.Location = new System.Drawing.Point(28, 94);
			this.selectMoreDataPage_groups.Name = "selectMoreDataPage_groups";
			this.selectMoreDataPage_groups.Size = new System.Drawing.Size(72, 19);
			this.selectMoreDataPage_groups.TabIndex = 22;
			this.selectMoreDataPage_groups.Text = "Gruppen";
			this.selectMoreDataPage_groups.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_chb_categories
			//
			this.selectMoreDataPage_chb_categories.AutoSize = true;
			this.selectMoreDataPage_chb_categories.Location = new System.Drawing.Point(28, 74);
			this.selectMoreDataPage_chb_categories.Name = "selectMoreDataPage_chb_categories";
			this.selectMoreDataPage_chb_categories.Size = new System.Drawing.Size(83, 19);
			this.selectMoreDataPage_chb_categories.TabIndex = 20;
			this.selectMoreDataPage_chb_categories.Text = "Kategorien";
			this.selectMoreDataPage_chb_categories.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_chb_rating
			//
			this.selectMoreDataPage_chb_rating.AutoSize = true;
			this.selectMoreDataPage_chb_rating.Location = new System.Drawing.Point(28, 54);
			this.selectMoreDataPage_chb_rating.Name = "selectMoreDataPage_chb_rating";
			this.selectMoreDataPage_chb_rating.Size = new System.Drawing.Size(83, 19);
			this.selectMoreDataPage_chb_rating.TabIndex = 19;
			this.selectMoreDataPage_chb_rating.Text = "Bewertung";
			this.selectMoreDataPage_chb_rating.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_chb_citations
			//
			this.selectMoreDataPage_chb_citations.AutoSize = true;
			this.selectMoreDataPage_chb_citations.Location = new System.Drawing.Point(28, 114);
			this.selectMoreDataPage_chb_citations.Name = "selectMoreDataPage_chb_citations";
			this.selectMoreDataPage_chb_citations.Size = new System.Drawing.Size(56, 19);
			this.selectMoreDataPage_chb_citations.TabIndex = 16;
			this.selectMoreDataPage_chb_citations.Text = "Zitate";
			this.selectMoreDataPage_chb_citations.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_trv_freeTextfields
			//
			this.selectMoreDataPage_trv_freeTextfields.BackColor = System.Drawing.SystemColors.Window;
			this.selectMoreDataPage_trv_freeTextfields.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.selectMoreDataPage_trv_freeTextfields.CheckBoxes = true;
			this.selectMoreDataPage_trv_freeTextfields.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.selectMoreDataPage_trv_freeTextfields.LineColor = System.Drawing.Color.White;
			this.selectMoreDataPage_trv_freeTextfields.Location = new System.Drawing.Point(13, 173);
			this.selectMoreDataPage_trv_freeTextfields.Name = "selectMoreDataPage_trv_freeTextfields";
			treeNode1.Name = "selectMoreDataPage_chb_freeTextfield1";
			treeNode1.Text = "Freitextfeld 1";
			treeNode2.Name = "selectMoreDataPage_chb_freeTextfield2";
			treeNode2.Text = "Freitextfeld 2";
			treeNode3.Name = "selectMoreDataPage_chb_freeTextfield3";
			treeNode3.Text = "Freitextfeld 3";
			treeNode4.Name = "selectMoreDataPage_chb_freeTextfield4";
			treeNode4.Text = "Freitextfeld 4";
			treeNode5.Name = "selectMoreDataPage_chb_freeTextfield5";
			treeNode5.Text = "Freitextfeld 5";
			treeNode6.Name = "selectMoreDataPage_chb_freeTextfield6";
			treeNode6.Text = "Freitextfeld 6";
			treeNode7.Name = "selectMoreDataPage_chb_freeTextfield7";
			treeNode7.Text = "Freitextfeld 7";
			treeNode8.Name = "selectMoreDataPage_chb_freeTextfield8";
			treeNode8.Text = "Freitextfeld 8";
			treeNode9.Name = "selectMoreDataPage_chb_freeTextfield9";
			treeNode9.Text = "Freitextfeld 9";
			treeNode10.Name = "selectMoreDataPage_chb_freeTextfields";
			treeNode10.Text = "Freitextfelder";
			this.selectMoreDataPage_trv_freeTextfields.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode10});
			this.selectMoreDataPage_trv_freeTextfields.Scrollable = false;
			this.selectMoreDataPage_trv_freeTextfields.ShowLines = false;
			this.selectMoreDataPage_trv_freeTextfields.Size = new System.Drawing.Size(492, 23);
			this.selectMoreDataPage_trv_freeTextfields.TabIndex = 27;
			this.selectMoreDataPage_trv_freeTextfields.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.SelectMoreDataPage_trv_freeTextfields_AfterCheck);
			this.selectMoreDataPage_trv_freeTextfields.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.SelectMoreDataPage_trv_freeTextfields_AfterCollapse);
			this.selectMoreDataPage_trv_freeTextfields.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.SelectMoreDataPage_trv_freeTextfields_AfterExpand);
			this.selectMoreDataPage_trv_freeTextfields.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.SelectMoreDataPage_trv_freeTextfields_AfterSelect);
			this.selectMoreDataPage_trv_freeTextfields.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectMoreDataPage_lbl_userTocInformation
			//
			this.selectMoreDataPage_lbl_userTocInformation.AutoSize = true;
			this.selectMoreDataPage_lbl_userTocInformation.Location = new System.Drawing.Point(26, 17);
			this.selectMoreDataPage_lbl_userTocInformation.Name = "selectMoreDataPage_lbl_userTocInformation";
			this.selectMoreDataPage_lbl_userTocInformation.Size = new System.Drawing.Size(479, 30);
			this.selectMoreDataPage_lbl_userTocInformation.TabIndex = 1;
			this.selectMoreDataPage_lbl_userTocInformation.Text = "Diese Optionen werden nicht auf das formartierte Literaturverzeichnis angewendet." + " Dieses\r\nwird genau so exportiert, wie es im aktiven Word-Dokument dargestellt ist.";
			//
			// selectExportTargetPage
			//
			this.selectExportTargetPage.Controls.Add(this.selectExportTargetPage_lbl_directoryTarget);
			this.selectExportTargetPage.Controls.Add(this.selectExportTargetPage_lbl_zipTargetDirectory);
			this.selectExportTargetPage.Controls.Add(this.selectExportTargetPage_btn_chooseDirectoryTarget);
			this.selectExportTargetPage.Controls.Add(this.selectExportTargetPage_txt_directoryTarget);
			this.selectExportTargetPage.Controls.Add(this.selectExportTargetPage_btn_chooseZipTarget);
			this.selectExportTargetPage.Controls.Add(this.selectExportTargetPage_txt_zipTarget);
			this.selectExportTargetPage.Controls.Add(this.selectExportTargetPage_rdb_directoryTarget);
			this.selectExportTargetPage.Controls.Add(this.selectExportTargetPage_rdb_zipTarget);
			this.selectExportTargetPage.Location = new System.Drawing.Point(-10000, -10000);
			this.selectExportTargetPage.Name = "selectExportTargetPage";
			this.selectExportTargetPage.Size = new System.Drawing.Size(600, 425);
			this.selectExportTargetPage.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectExportTargetPage_lbl_directoryTarget
			//
			this.selectExportTargetPage_lbl_directoryTarget.AutoSize = true;
			this.selectExportTargetPage_lbl_directoryTarget.Location = new System.Drawing.Point(43, 129);
			this.selectExportTargetPage_lbl_directoryTarget.Name = "selectExportTargetPage_lbl_directoryTarget";
			this.selectExportTargetPage_lbl_directoryTarget.Size = new System.Drawing.Size(195, 15);
			this.selectExportTargetPage_lbl_directoryTarget.TabIndex = 10;
			this.selectExportTargetPage_lbl_directoryTarget.Text = "Übergeordneten Ordner auswählen:";
			//
			// selectExportTargetPage_lbl_zipTargetDirectory
			//
			this.selectExportTargetPage_lbl_zipTargetDirectory.AutoSize = true;
			this.selectExportTargetPage_lbl_zipTargetDirectory.Location = new System.Drawing.Point(43, 41);
			this.selectExportTargetPage_lbl_zipTargetDirectory.Name = "selectExportTargetPage_lbl_zipTargetDirectory";
			this.selectExportTargetPage_lbl_zipTargetDirectory.Size = new System.Drawing.Size(123, 15);
			this.selectExportTargetPage_lbl_zipTargetDirectory.TabIndex = 9;
			this.selectExportTargetPage_lbl_zipTargetDirectory.Text = "Zielordner auswählen:";
			//
			// selectExportTargetPage_btn_chooseDirectoryTarget
			//
			this.selectExportTargetPage_btn_chooseDirectoryTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.selectExportTargetPage_btn_chooseDirectoryTarget.Enabled = false;
			this.selectExportTargetPage_btn_chooseDirectoryTarget.Location = new System.Drawing.Point(463, 149);
			this.selectExportTargetPage_btn_chooseDirectoryTarget.Name = "selectExportTargetPage_btn_chooseDirectoryTarget";
			this.selectExportTargetPage_btn_chooseDirectoryTarget.Size = new System.Drawing.Size(137, 23);
			this.selectExportTargetPage_btn_chooseDirectoryTarget.TabIndex = 8;
			this.selectExportTargetPage_btn_chooseDirectoryTarget.Text = "Durchsuchen...";
			this.selectExportTargetPage_btn_chooseDirectoryTarget.Click += new System.EventHandler(this.Select_DirectoryTarget_Click);
			//
			// selectExportTargetPage_txt_directoryTarget
			//
			this.selectExportTargetPage_txt_directoryTarget.AllowCut = false;
			this.selectExportTargetPage_txt_directoryTarget.AllowPaste = false;
			this.selectExportTargetPage_txt_directoryTarget.Location = new System.Drawing.Point(46, 150);
			this.selectExportTargetPage_txt_directoryTarget.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.selectExportTargetPage_txt_directoryTarget.Name = "selectExportTargetPage_txt_directoryTarget";
			this.selectExportTargetPage_txt_directoryTarget.ReadOnly = true;
			this.selectExportTargetPage_txt_directoryTarget.Size = new System.Drawing.Size(389, 21);
			this.selectExportTargetPage_txt_directoryTarget.TabIndex = 7;
			//
			// selectExportTargetPage_btn_chooseZipTarget
			//
			this.selectExportTargetPage_btn_chooseZipTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.selectExportTargetPage_btn_chooseZipTarget.Location = new System.Drawing.Point(463, 61);
			this.selectExportTargetPage_btn_chooseZipTarget.Name = "selectExportTargetPage_btn_chooseZipTarget";
			this.selectExportTargetPage_btn_chooseZipTarget.Size = new System.Drawing.Size(137, 23);
			this.selectExportTargetPage_btn_chooseZipTarget.TabIndex = 6;
			this.selectExportTargetPage_btn_chooseZipTarget.Text = "Durchsuchen...";
			this.selectExportTargetPage_btn_chooseZipTarget.Click += new System.EventHandler(this.SelectZIPTarget_Click);
			//
			// selectExportTargetPage_txt_zipTarget
			//
			this.selectExportTargetPage_txt_zipTarget.AllowCut = false;
			this.selectExportTargetPage_txt_zipTarget.AllowPaste = false;
			this.selectExportTargetPage_txt_zipTarget.Location = new System.Drawing.Point(46, 62);
			this.selectExportTargetPage_txt_zipTarget.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
			this.selectExportTargetPage_txt_zipTarget.Name = "selectExportTargetPage_txt_zipTarget";
			this.selectExportTargetPage_txt_zipTarget.ReadOnly = true;
			this.selectExportTargetPage_txt_zipTarget.Size = new System.Drawing.Size(389, 21);
			this.selectExportTargetPage_txt_zipTarget.TabIndex = 5;
			//
			// selectExportTargetPage_rdb_directoryTarget
			//
			this.selectExportTargetPage_rdb_directoryTarget.AutoSize = true;
			this.selectExportTargetPage_rdb_directoryTarget.Location = new System.Drawing.Point(26, 104);
			this.selectExportTargetPage_rdb_directoryTarget.Name = "selectExportTargetPage_rdb_directoryTarget";
			this.selectExportTargetPage_rdb_directoryTarget.Size = new System.Drawing.Size(267, 19);
			this.selectExportTargetPage_rdb_directoryTarget.TabIndex = 1;
			this.selectExportTargetPage_rdb_directoryTarget.Text = "Alle Dateien in einem neuen Ordner speichern";
			this.selectExportTargetPage_rdb_directoryTarget.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// selectExportTargetPage_rdb_zipTarget
			//
			this.selectExportTargetPage_rdb_zipTarget.AutoSize = true;
			this.selectExportTargetPage_rdb_zipTarget.Checked = true;
			this.selectExportTargetPage_rdb_zipTarget.Location = new System.Drawing.Point(26, 17);
			this.selectExportTargetPage_rdb_zipTarget.Name = "selectExportTargetPage_rdb_zipTarget";
			this.selectExportTargetPage_rdb_zipTarget.Size = new System.Drawing.Size(290, 19);
			this.selectExportTargetPage_rdb_zipTarget.TabIndex = 0;
			this.selectExportTargetPage_rdb_zipTarget.TabStop = true;
			this.selectExportTargetPage_rdb_zipTarget.Text = "Alle Dateien in einem ZIP-Archiv zusammenfassen";
			this.selectExportTargetPage_rdb_zipTarget.MouseEnter += new System.EventHandler(this.Control_MouseEnter);
			//
			// statusPage
			//
			this.statusPage.Controls.Add(this.statusPage_pb_sub_progress);
			this.statusPage.Controls.Add(this.statusPage_txt_status);
			this.statusPage.Controls.Add(this.statusPage_pb_progress);
			this.statusPage.Location = new System.Drawing.Point(-10000, -10000);
			this.statusPage.Name = "statusPage";
			this.statusPage.Size = new System.Drawing.Size(600, 425);
			//
			// statusPage_pb_sub_progress
			//
			this.statusPage_pb_sub_progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.statusPage_pb_sub_progress.Location = new System.Drawing.Point(0, 46);
			this.statusPage_pb_sub_progress.Name = "statusPage_pb_sub_progress";
			this.statusPage_pb_sub_progress.Size = new System.Drawing.Size(596, 23);
			this.statusPage_pb_sub_progress.TabIndex = 2;
			//
			// statusPage_txt_status
			//
			this.statusPage_txt_status.AcceptsReturn = true;
			this.statusPage_txt_status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.statusPage_txt_status.Location = new System.Drawing.Point(0, 75);
			this.statusPage_txt_status.Multiline = true;
			this.statusPage_txt_status.Name = "statusPage_txt_status";
			this.statusPage_txt_status.ReadOnly = true;
			this.statusPage_txt_status.Size = new System.Drawing.Size(596, 279);
			this.statusPage_txt_status.TabIndex = 1;
			//
			// statusPage_pb_progress
			//
			this.statusPage_pb_progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.statusPage_pb_progress.Location = new System.Drawing.Point(0, 17);
			this.statusPage_pb_progress.Name = "statusPage_pb_progress";
			this.statusPage_pb_progress.Size = new System.Drawing.Size(596, 23);
			this.statusPage_pb_progress.TabIndex = 0;
			//
			// resultPage
			//
			this.resultPage.Controls.Add(this.resultPage_ll_showLog);
			this.resultPage.Controls.Add(this.resultPage_lbl_Statistics);
			this.resultPage.Controls.Add(this.resultPage_lbl_OpenPath);
			this.resultPage.Controls.Add(this.resultPage_lbl_message);
			this.resultPage.Location = new System.Drawing.Point(-10000, -10000);
			this.resultPage.Name = "resultPage";
			this.resultPage.Size = new System.Drawing.Size(600, 425);
			//
			// resultPage_ll_showLog
			//
			this.resultPage_ll_showLog.AutoSize = true;
			this.resultPage_ll_showLog.Location = new System.Drawing.Point(26, 278);
			this.resultPage_ll_showLog.Name = "resultPage_ll_showLog";
			this.resultPage_ll_showLog.Size = new System.Drawing.Size(77, 15);
			this.resultPage_ll_showLog.TabIndex = 7;
			this.resultPage_ll_showLog.TabStop = true;
			this.resultPage_ll_showLog.Text = "Log anzeigen";
			this.resultPage_ll_showLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ResultPage_ll_showLog_Click);
			//
			// resultPage_lbl_Statistics
			//
			this.resultPage_lbl_Statistics.AutoSize = true;
			this.resultPage_lbl_Statistics.Location = new System.Drawing.Point(26, 118);
			this.resultPage_lbl_Statistics.Name = "resultPage_lbl_Statistics";
			this.resultPage_lbl_Statistics.Size = new System.Drawing.Size(48, 15);
			this.resultPage_lbl_Statistics.TabIndex = 6;
			this.resultPage_lbl_Statistics.Text = "Statistik";
			//
			// resultPage_lbl_OpenPath
			//
			this.resultPage_lbl_OpenPath.AutoSize = true;
			this.resultPage_lbl_OpenPath.Location = new System.Drawing.Point(26, 72);
			this.resultPage_lbl_OpenPath.Name = "resultPage_lbl_OpenPath";
			this.resultPage_lbl_OpenPath.Size = new System.Drawing.Size(219, 15);
			this.resultPage_lbl_OpenPath.TabIndex = 5;
			this.resultPage_lbl_OpenPath.TabStop = true;
			this.resultPage_lbl_OpenPath.Text = "Speicherort im Windows Explorer öffnen";
			this.resultPage_lbl_OpenPath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ResultPage_lbl_OpenPath_LinkClicked);
			//
			// resultPage_lbl_message
			//
			this.resultPage_lbl_message.AutoSize = true;
			this.resultPage_lbl_message.Location = new System.Drawing.Point(26, 17);
			this.resultPage_lbl_message.Name = "resultPage_lbl_message";
			this.resultPage_lbl_message.Size = new System.Drawing.Size(131, 15);
			this.resultPage_lbl_message.TabIndex = 0;
			this.resultPage_lbl_message.Text = "Vorgang abgeschlossen";
			//
			// excelPage
			//
			this.excelPage.Controls.Add(this.mainGrid);
			this.excelPage.Location = new System.Drawing.Point(-10000, -10000);
			this.excelPage.Name = "excelPage";
			this.excelPage.Size = new System.Drawing.Size(600, 425);
			//
			// mainGrid.DataSource
			//
			this.mainGrid.DataSource = this.gridBindingSource;
			//
			// Band 0 Column - Abstract
			//
			@abstract.Header.VisiblePosition = 0;
			//
			// Band 0 Column - AccessDate
			//
			accessDateReadOnly.Header.VisiblePosition = 1;
			//
			// Band 0 Column - SourceEntityLinks
			//
			sourceEntityLinks.Header.VisiblePosition = 2;
			//
			// Band 0 Column - Additions
			//
			additions.Header.VisiblePosition = 3;
			//
			// Band 0 Column - Affiliation
			//
			affiliation.Header.VisiblePosition = 4;
			//
			// Band 0 Column - ArxivId
			//
			arxivId.Header.VisiblePosition = 5;
			//
			// Band 0 Column - Authors
			//
			authors.Header.VisiblePosition = 6;
			//
			// Band 0 Column - AuthorsOrEditorsOrOrganizations
			//
			authorsOrOrEditorsOrOrganizationsReadOnly.Header.VisiblePosition = 7;
			//
			// Band 0 Column - BibTeXKey
			//
			bibTeXKey.Header.VisiblePosition = 8;
			//
			// Band 0 Column - Categories
			//
			categoriesReadOnly.Header.VisiblePosition = 9;
			//
			// Band 0 Column - CitationKey
			//
			citationKey.Header.VisiblePosition = 10;
			//
			// Band 0 Column - Collaborators
			//
			collaborators.Header.VisiblePosition = 11;
			//
			// Band 0 Column - Cover
			//
			cover.Header.VisiblePosition = 12;
			//
			// Band 0 Column - CreatedBy
			//
			createdByReadOnly.Header.VisiblePosition = 13;
			//
			// Band 0 Column - CreatedOn
			//
			createdOnReadOnly.Header.VisiblePosition = 14;
			//
			// Band 0 Column - CustomField1
			//
			customField1.Header.VisiblePosition = 15;
			//
			// Band 0 Column - CustomField2
			//
			customField2.Header.VisiblePosition = 16;
			//
			// Band 0 Column - CustomField3
			//
			customField3.Header.VisiblePosition = 17;
			//
			// Band 0 Column - CustomField4
			//
			customField4.Header.VisiblePosition = 18;
			//
			// Band 0 Column - CustomField5
			//
			customField5.Header.VisiblePosition = 19;
			//
			// Band 0 Column - CustomField6
			//
			customField6.Header.VisiblePosition = 20;
			//
			// Band 0 Column - CustomField7
			//
			customField7.Header.VisiblePosition = 21;
			//
			// Band 0 Column - CustomField8
			//
			customField8.Header.VisiblePosition = 22;
			//
			// Band 0 Column - CustomField9
			//
			customField9.Header.VisiblePosition = 23;
			//
			// Band 0 Column - Date
			//
			date.Header.VisiblePosition = 24;
			//
			// Band 0 Column - Date2
			//
			date2.Header.VisiblePosition = 25;
			//
			// Band 0 Column - Doi
			//
			doi.Header.VisiblePosition = 26;
			//
			// Band 0 Column - Edition
			//
			edition.Header.VisiblePosition = 27;
			//
			// Band 0 Column - EditionNumberResolved
			//
			editionNumberResolved.Header.VisiblePosition = 28;
			//
			// Band 0 Column - Editors
			//
			editors.Header.VisiblePosition = 29;
			//
			// Band 0 Column - Eissn
			//
			eissn.Header.VisiblePosition = 30;
			//
			// Band 0 Column - Evaluation
			//
			evaluation.Header.VisiblePosition = 31;
			//
			// Band 0 Column - GroupByAccessDate
			//
			groupByAccessDateReadOnly.Header.VisiblePosition = 32;
			//
			// Band 0 Column - GroupByAuthors
			//
			groupByAuthors.Header.VisiblePosition = 33;
			//
			// Band 0 Column - GroupByAuthorsOrEditorsOrOrganizations
			//
			groupByAuthorsOrEditorsOrOrganizationsReadOnly.Header.VisiblePosition = 34;
			//
			// Band 0 Column - GroupByCategories
			//
			groupByCategoriesReadOnly.Header.VisiblePosition = 35;
			//
			// Band 0 Column - GroupByCollaborators
			//
			groupByCollaborators.Header.VisiblePosition = 36;
			//
			// Band 0 Column - GroupByCover
			//
			groupByCover.Header.VisiblePosition = 37;
			//
			// Band 0 Column - GroupByDate
			//
			groupByDate.Header.VisiblePosition = 38;
			//
			// Band 0 Column - GroupByDate2
			//
			groupByDate2.Header.VisiblePosition = 39;
			//
			// Band 0 Column - GroupByEditors
			//
			groupByEditors.Header.VisiblePosition = 40;
			//
			// Band 0 Column - GroupByGroups
			//
			groupsReadOnly.Header.VisiblePosition = 41;
			//
			// Band 0 Column - GroupByKeywords
			//
			groupByKeywords.Header.VisiblePosition = 42;
			//
			// Band 0 Column - GroupByLocations
			//
			groupByLocations.Header.VisiblePosition = 43;
			//
			// Band 0 Column - GroupByLocationsElectronic
			//
			groupByLocationsElectronic.Header.VisiblePosition = 44;
			//
			// Band 0 Column - GroupByLocationsInLibrary
			//
			groupByLocationsInLibrary.Header.VisiblePosition = 45;
			//
			// Band 0 Column - GroupByLocationsInPrivateCollection
			//
			groupByLocationsInPrivateCollection.Header.VisiblePosition = 46;
			//
			// Band 0 Column - GroupByOnlineAddress
			//
			groupByOnlineAddress.Header.VisiblePosition = 47;
			//
			// Band 0 Column - GroupByOrganizations
			//
			groupByOrganizations.Header.VisiblePosition = 48;
			//
			// Band 0 Column - GroupByOriginalCheckedBy
			//
			groupByOriginalCheckedBy.Header.VisiblePosition = 49;
			//
			// Band 0 Column - GroupByOriginalPublication
			//
			groupByOriginalPublication.Header.VisiblePosition = 50;
			//
			// Band 0 Column - GroupByOthersInvolved
			//
			groupByOthersInvolved.Header.VisiblePosition = 51;
			//
			// Band 0 Column - GroupByPublishers
			//
			groupByPublishers.Header.VisiblePosition = 52;
			//
			// Band 0 Column - GroupByTasks
			//
			groupByTasksReadOnly.Header.VisiblePosition = 53;
			//
			// Band 0 Column - GroupByTranslators
			//
			groupByTranslators.Header.VisiblePosition = 54;
			//
			// Band 0 Column - GroupByYear
			//
			groupByYear.Header.VisiblePosition = 55;
			//
			// Band 0 Column - GroupByYearResolved
			//
			groupByYearResolved.Header.VisiblePosition = 56;
			//
			// Band 0 Column - Groups
			//
			groups.Header.VisiblePosition = 57;
			//
			// Band 0 Column - HasAttachment
			//
			hasAttachment.Header.VisiblePosition = 58;
			//
			// Band 0 Column - HasLabel1
			//
			hasLabel1.Header.VisiblePosition = 59;
			//
			// Band 0 Column - HasLabel2
			//
			hasLabel2.Header.VisiblePosition = 60;
			//
			// Band 0 Column - ID
			//
			iD.Header.VisiblePosition = 61;
			//
			// Band 0 Column - Isbn
			//
			isbn.Header.VisiblePosition = 62;
			//
			// Band 0 Column - ISSN
			//
			issn.Header.VisiblePosition = 63;
			//
			// Band 0 Column - Keywords
			//
			keywordsReadOnly.Header.VisiblePosition = 64;
			//
			// Band 0 Column - Language
			//
			language.Header.VisiblePosition = 65;
			//
			// Band 0 Column - Library
			//
			library.Header.VisiblePosition = 66;
			//
			// Band 0 Column - Locations
			//
			locations.Header.VisiblePosition = 67;
			//
			// Band 0 Column - LocationsElectronic
			//
			locationsElectronic.Header.VisiblePosition = 68;
			//
			// Band 0 Column - LocationsInLibrary
			//
			locationsInLibrary.Header.VisiblePosition = 69;
			//
			// Band 0 Column - LocationsInPrivateCollection
			//
			locationsInPrivateCollection.Header.VisiblePosition = 70;
			//
			// Band 0 Column - LocationsInLibraryCallNumber
			//
			locationsInLibraryCallNumberReadOnly.Header.VisiblePosition = 71;
			//
			// Band 0 Column - LocationsInPrivateCollectionAddress
			//
			locationsInPrivateCollectionAddressReadOnly.Header.VisiblePosition = 72;
			//
			// Band 0 Column - LocationsInPrivateCollectionCallNumber
			//
			locationsInPrivateCollectionCallNumberReadOnly.Header.VisiblePosition = 73;
			//
			// Band 0 Column - ModifiedBy
			//
			modifiedByUserNameReadOnly.Header.VisiblePosition = 74;
			//
			// Band 0 Column - ModifiedOn
			//
			modifiedOnReadOnly.Header.VisiblePosition = 75;
			//
			// Band 0 Column - Notes
			//
			notes.Header.VisiblePosition = 76;
			//
			// Band 0 Column - Number
			//
			number.Header.VisiblePosition = 77;
			//
			// Band 0 Column - NumberOfVolumes
			//
			numberOfVolumes.Header.VisiblePosition = 78;
			//
			// Band 0 Column - OnlineAddress
			//
			onlineAddress.Header.VisiblePosition = 79;
			//
			// Band 0 Column - Organizations
			//
			organizations.Header.VisiblePosition = 80;
			//
			// Band 0 Column - OriginalCheckedBy
			//
			originalCheckedBy.Header.VisiblePosition = 81;
			//
			// Band 0 Column - OriginalPublication
			//
			originalPublication.Header.VisiblePosition = 82;
			//
			// Band 0 Column - OthersInvolved
			//
			othersInvolved.Header.VisiblePosition = 83;
			//
			// Band 0 Column - PageCount
			//
			pageCount.Header.VisiblePosition = 84;
			//
			// Band 0 Column - PageRange
			//
			pageRange.Header.VisiblePosition = 85;
			//
			// Band 0 Column - ParallelTitle
			//
			parallelTitle.Header.VisiblePosition = 86;
			//
			// Band 0 Column - ParentReference
			//
			parentReference.Header.VisiblePosition = 87;
			//
			// Band 0 Column - TargetEntityLinks
			//
			targetEntityLinks.Header.VisiblePosition = 88;
			//
			// Band 0 Column - Periodical
			//
			periodical.Header.VisiblePosition = 89;
			//
			// Band 0 Column - PlaceOfPublication
			//
			placeOfPublication.Header.VisiblePosition = 90;
			//
			// Band 0 Column - PmcId
			//
			pmcId.Header.VisiblePosition = 91;
			//
			// Band 0 Column - Price
			//
			price.Header.VisiblePosition = 92;
			//
			// Band 0 Column - Publishers
			//
			publishers.Header.VisiblePosition = 93;
			//
			// Band 0 Column - PubMedId
			//
			pubMedId.Header.VisiblePosition = 94;
			//
			// Band 0 Column - Rating
			//
			rating.Header.VisiblePosition = 95;
			//
			// Band 0 Column - ReferenceType
			//
			referenceType.Header.VisiblePosition = 96;
			//
			// Band 0 Column - SeriesTitle
			//
			seriesTitle.Header.VisiblePosition = 97;
			//
			// Band 0 Column - SeriesTitleEditors
			//
			editorsSeriesTItle.Header.VisiblePosition = 98;
			//
			// Band 0 Column - ShortTitle
			//
			shortTitle.Header.VisiblePosition = 99;
			//
			// Band 0 Column - SourceOfBibliographicInformation
			//
			sourceOfBibliographicInformation.Header.VisiblePosition = 100;
			//
			// Band 0 Column - SpecificField1
			//
			specificField1.Header.VisiblePosition = 101;
			//
			// Band 0 Column - SpecificField2
			//
			specificField2.Header.VisiblePosition = 102;
			//
			// Band 0 Column - SpecificField3
			//
			specificField3.Header.VisiblePosition = 103;
			//
			// Band 0 Column - SpecificField4
			//
			specificField4.Header.VisiblePosition = 104;
			//
			// Band 0 Column - SpecificField5
			//
			specificField5.Header.VisiblePosition = 105;
			//
			// Band 0 Column - SpecificField6
			//
			specificField6.Header.VisiblePosition = 106;
			//
			// Band 0 Column - SpecificField7
			//
			specificField7.Header.VisiblePosition = 107;
			//
			// Band 0 Column - StorageMedium
			//
			storageMedium.Header.VisiblePosition = 108;
			//
			// Band 0 Column - Subtitle
			//
			subtitle.Header.VisiblePosition = 109;
			//
			// Band 0 Column - TableOfContents
			//
			tableOfContents.Header.VisiblePosition = 110;
			//
			// Band 0 Column - Tasks
			//
			tasksReadOnly.Header.VisiblePosition = 111;
			//
			// Band 0 Column - TextLinks
			//
			textLinksReadOnly.Header.VisiblePosition = 112;
			//
			// Band 0 Column - Title
			//
			title.Header.VisiblePosition = 113;
			//
			// Band 0 Column - TitleInOtherLanguages
			//
			titleInOtherLanguages.Header.VisiblePosition = 114;
			//
			// Band 0 Column - TitleSupplement
			//
			titleSupplement.Header.VisiblePosition = 115;
			//
			// Band 0 Column - TranslatedTitle
			//
			translatedTitle.Header.VisiblePosition = 116;
			//
			// Band 0 Column - Translators
			//
			translators.Header.VisiblePosition = 117;
			//
			// Band 0 Column - UniformTitle
			//
			uniformTitle.Header.VisiblePosition = 118;
			//
			// Band 0 Column - Volume
			//
			volume.Header.VisiblePosition = 119;
			//
			// Band 0 Column - Year
			//
			year.Header.VisiblePosition = 120;
			//
			// Band 0 Column - YearResolved
			//
			yearResolved.Header.VisiblePosition = 121;
			referenceTableDisplayItem.Columns.AddRange(new object[] {
            @abstract,
            accessDateReadOnly,
            sourceEntityLinks,
            additions,
            affiliation,
            arxivId,
            authors,
            authorsOrOrEditorsOrOrganizationsReadOnly,
            bibTeXKey,
            categoriesReadOnly,
            citationKey,
            collaborators,
            cover,
            createdByReadOnly,
            createdOnReadOnly,
            customField1,
            customField2,
            customField3,
            customField4,
            customField5,
            customField6,
            customField7,
            customField8,
            customField9,
            date,
            date2,
            doi,
            edition,
            editionNumberResolved,
            editors,
            eissn,
            evaluation,
            groupByAccessDateReadOnly,
            groupByAuthors,
            groupByAuthorsOrEditorsOrOrganizationsReadOnly,
            groupByCategoriesReadOnly,
            groupByCollaborators,
            groupByCover,
            groupByDate,
            groupByDate2,
            groupByEditors,
            groupsReadOnly,
            groupByKeywords,
            groupByLocations,
            groupByLocationsElectronic,
            groupByLocationsInLibrary,
            groupByLocationsInPrivateCollection,
            groupByOnlineAddress,
            groupByOrganizations,
            groupByOriginalCheckedBy,
            groupByOriginalPublication,
            groupByOthersInvolved,
            groupByPublishers,
            groupByTasksReadOnly,
            groupByTranslators,
            groupByYear,
            groupByYearResolved,
            groups,
            hasAttachment,
            hasLabel1,
            hasLabel2,
            iD,
            isbn,
            issn,
            keywordsReadOnly,
            language,
            library,
            locations,
            locationsElectronic,
            locationsInLibrary,
            locationsInPrivateCollection,
            locationsInLibraryCallNumberReadOnly,
            locationsInPrivateCollectionAddressReadOnly,
            locationsInPrivateCollectionCallNumberReadOnly,
            modifiedByUserNameReadOnly,
            modifiedOnReadOnly,
            notes,
            number,
            numberOfVolumes,
            onlineAddress,
            organizations,
            originalCheckedBy,
            originalPublication,
            othersInvolved,
            pageCount,
            pageRange,
            parallelTitle,
            parentReference,
            targetEntityLinks,
            periodical,
            placeOfPublication,
            pmcId,
            price,
            publishers,
            pubMedId,
            rating,
            referenceType,
            seriesTitle,
            editorsSeriesTItle,
            shortTitle,
            sourceOfBibliographicInformation,
            specificField1,
            specificField2,
            specificField3,
            specificField4,
            specificField5,
            specificField6,
            specificField7,
            storageMedium,
            subtitle,
            tableOfContents,
            tasksReadOnly,
            textLinksReadOnly,
            title,
            titleInOtherLanguages,
            titleSupplement,
            translatedTitle,
            translators,
            uniformTitle,
            volume,
            year,
            yearResolved});
			this.mainGrid.DisplayLayout.BandsSerializer.Add(referenceTableDisplayItem);
			this.mainGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.mainGrid.DisplayLayout.GroupByBox.Hidden = true;
			this.mainGrid.DisplayLayout.GroupByBox.Prompt = "Ziehen Sie eine Spaltenüberschrift hierhin, um nach ihr zu gruppieren";
			this.mainGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.mainGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			appearance1.BackColor = System.Drawing.Color.White;
			appearance1.ForeColor = System.Drawing.Color.Black;
			this.mainGrid.DisplayLayout.Override.EditCellAppearance = appearance1;
			this.mainGrid.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
			this.mainGrid.DisplayLayout.Override.GroupByRowDescriptionMask = "[value]";
			this.mainGrid.DisplayLayout.Override.GroupByRowSpacingBefore = 10;
			appearance2.TextHAlignAsString = "Left";
			appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.mainGrid.DisplayLayout.Override.HeaderAppearance = appearance2;
			this.mainGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
			this.mainGrid.DisplayLayout.Override.RowAlternateAppearance = appearance3;
			this.mainGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.mainGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.mainGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
			scrollBarLook1.ShowMinMaxButtons = Infragistics.Win.DefaultableBoolean.True;
			this.mainGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
			this.mainGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.mainGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.mainGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.mainGrid.Location = new System.Drawing.Point(0, 0);
			this.mainGrid.Name = "mainGrid";
			this.mainGrid.ShowAlternateRowBackColors = true;
			this.mainGrid.Size = new System.Drawing.Size(584, 357);
			this.mainGrid.TabIndex = 9;
			this.mainGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.MainGrid_InitializeLayout);
			this.mainGrid.BeforeSortChange += new Infragistics.Win.UltraWinGrid.BeforeSortChangeEventHandler(this.MainGrid_BeforeSortChange);
			this.mainGrid.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.MainGrid_AfterSortChange);
			this.mainGrid.BeforeColPosChanged += new Infragistics.Win.UltraWinGrid.BeforeColPosChangedEventHandler(this.MainGrid_BeforeColPosChanged);
			//
			// gridBindingSource
			//
			this.gridBindingSource.DataSource = typeof(ZenlaNia.Citavi.Shell.AddOns.ExportToZip.ReferenceTableDisplayCollection);
			//
			// redrawPanel
			//
			this.redrawPanel.Controls.Add(this.paddingPanel);
			this.redrawPanel.Controls.Add(this.helpBox);
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel.Margin = new System.Windows.Forms.Padding(0);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(840, 538);
			this.redrawPanel.TabIndex = 0;
			//
			// paddingPanel
			//
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(640, 538);
			this.paddingPanel.TabIndex = 0;
			//
			// contentPanel
			//
			this.contentPanel.Controls.Add(this.welcomePage_chb_ShowNotAgain);
			this.contentPanel.Controls.Add(this.nextButton);
			this.contentPanel.Controls.Add(this.backButton);
			this.contentPanel.Controls.Add(this.tab_lbl_title);
			this.contentPanel.Controls.Add(this.mainTabControl);
			this.contentPanel.Controls.Add(this.cancelledButton);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(20, 20);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(600, 508);
			this.contentPanel.TabIndex = 4;
			//
			// welcomePage_chb_ShowNotAgain
			//
			this.welcomePage_chb_ShowNotAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.welcomePage_chb_ShowNotAgain.AutoSize = true;
			this.welcomePage_chb_ShowNotAgain.Location = new System.Drawing.Point(0, 485);
			this.welcomePage_chb_ShowNotAgain.Name = "welcomePage_chb_ShowNotAgain";
			this.welcomePage_chb_ShowNotAgain.Size = new System.Drawing.Size(284, 19);
			this.welcomePage_chb_ShowNotAgain.TabIndex = 3;
			this.welcomePage_chb_ShowNotAgain.Text = "Diese Information zukünftig nicht mehr anzeigen";
			this.welcomePage_chb_ShowNotAgain.UseVisualStyleBackColor = true;
			//
			// nextButton
			//
			this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
			appearance4.ImageHAlign = Infragistics.Win.HAlign.Right;
			this.nextButton.Appearance = appearance4;
			this.nextButton.Location = new System.Drawing.Point(415, 484);
			this.nextButton.Name = "nextButton";
			this.nextButton.ShowImage = true;
			this.nextButton.Size = new System.Drawing.Size(95, 23);
			this.nextButton.TabIndex = 0;
			this.nextButton.Text = "Next";
			this.nextButton.Click += new System.EventHandler(this.Navigation_Next_Click);
			//
			// backButton
			//
			this.backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
			this.backButton.Appearance = appearance5;
			this.backButton.Location = new System.Drawing.Point(315, 484);
			this.backButton.Name = "backButton";
			this.backButton.ShowImage = true;
			this.backButton.Size = new System.Drawing.Size(95, 23);
			this.backButton.TabIndex = 2;
			this.backButton.Text = "Zurück";
			this.backButton.Click += new System.EventHandler(this.Navigation_Previous_Clickt);
			//
			// tab_lbl_title
			//
			this.tab_lbl_title.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tab_lbl_title.AutoSize = false;
			this.tab_lbl_title.Location = new System.Drawing.Point(0, 0);
			this.tab_lbl_title.Name = "tab_lbl_title";
			this.tab_lbl_title.Size = new System.Drawing.Size(600, 45);
			this.tab_lbl_title.Style = ZenlaNia.Controls.LabelStyle.DialogHeader;
			this.tab_lbl_title.TabIndex = 4;
			this.tab_lbl_title.Text = "Project Excerpt Add-On";
			//
			// mainTabControl
			//
			this.mainTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
			this.mainTabControl.Controls.Add(this.welcomePage);
			this.mainTabControl.Controls.Add(this.selectExportSourcePage);
			this.mainTabControl.Controls.Add(this.selectDataFormatPage);
			this.mainTabControl.Controls.Add(this.selectAttachmentSchemaPage);
			this.mainTabControl.Controls.Add(this.selectMoreDataPage);
			this.mainTabControl.Controls.Add(this.selectExportTargetPage);
			this.mainTabControl.Controls.Add(this.statusPage);
			this.mainTabControl.Controls.Add(this.resultPage);
			this.mainTabControl.Controls.Add(this.excelPage);
			this.mainTabControl.Location = new System.Drawing.Point(0, 50);
			this.mainTabControl.Margin = new System.Windows.Forms.Padding(0, 40, 0, 10);
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.mainTabControl.Size = new System.Drawing.Size(600, 425);
			this.mainTabControl.Style = UltraTabControlStyle.Wizard;
			this.mainTabControl.TabIndex = 3;
			//
			// ImportSourceTab
			//
			ImportSourceTab.Key = "ImportSourceTab";
			ImportSourceTab.TabPage = this.welcomePage;
			ImportSourceTab.Text = "ImportSourceTab";
			//
			// TagDefinitionFileSelectionTab
			//
			TagDefinitionFileSelectionTab.Key = "TagDefinitionFileSelectionTab";
			TagDefinitionFileSelectionTab.TabPage = this.selectExportSourcePage;
			TagDefinitionFileSelectionTab.Text = "TagDefinitionFileSelectionTab";
			//
			// TagDefinitionPersonNameParseSettingsTab
			//
			TagDefinitionPersonNameParseSettingsTab.Key = "TagDefinitionPersonNameParseSettingsTab";
			TagDefinitionPersonNameParseSettingsTab.TabPage = this.selectDataFormatPage;
			TagDefinitionPersonNameParseSettingsTab.Text = "TagDefinitionPersonNameParseSettingsTab";
			//
			// ApplicationDefinitionFileSelection
			//
			ApplicationDefinitionFileSelection.Key = "ApplicationDefinitionFileSelection";
			ApplicationDefinitionFileSelection.TabPage = this.selectAttachmentSchemaPage;
			ApplicationDefinitionFileSelection.Text = "ApplicationDefinitionFileSelection";
			//
			// ApplicationDefinitionEndNoteFieldMappingTab
			//
			ApplicationDefinitionEndNoteFieldMappingTab.Key = "ApplicationDefinitionEndNoteFieldMappingTab";
			ApplicationDefinitionEndNoteFieldMappingTab.TabPage = this.selectMoreDataPage;
			ApplicationDefinitionEndNoteFieldMappingTab.Text = "ApplicationDefinitionEndNoteFieldMappingTab";
			//
			// ApplicationDefinitionLiteRatShortTitleTab
			//
			ApplicationDefinitionLiteRatShortTitleTab.Key = "ApplicationDefinitionLiteRatShortTitleTab";
			ApplicationDefinitionLiteRatShortTitleTab.TabPage = this.selectExportTargetPage;
			ApplicationDefinitionLiteRatShortTitleTab.Text = "ApplicationDefinitionLiteRatShortTitleTab";
			//
			// ErrorMessageTab
			//
			ErrorMessageTab.Key = "ErrorMessageTab";
			ErrorMessageTab.TabPage = this.statusPage;
			ErrorMessageTab.Text = "ErrorMessageTab";
			//
			// TextTransformerTagLayoutTab
			//
			TextTransformerTagLayoutTab.Key = "TextTransformerLayoutTab";
			TextTransformerTagLayoutTab.TabPage = this.resultPage;
			TextTransformerTagLayoutTab.Text = "TextTransformerTagLayoutTab";
			//
			// tab1
			//
			tab1.TabPage = this.excelPage;
			tab1.Text = "tab1";
			this.mainTabControl.Tabs.AddRange(new UltraTab[] {
            ImportSourceTab,
            TagDefinitionFileSelectionTab,
            TagDefinitionPersonNameParseSettingsTab,
            ApplicationDefinitionFileSelection,
            ApplicationDefinitionEndNoteFieldMappingTab,
            ApplicationDefinitionLiteRatShortTitleTab,
            ErrorMessageTab,
            TextTransformerTagLayoutTab,
            tab1});
			//
			// ultraTabSharedControlsPage1
			//
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Margin = new System.Windows.Forms.Padding(0);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(600, 425);
			//
			// cancelledButton
			//
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(515, 484);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 1;
			this.cancelledButton.Text = "Cancel";
			this.cancelledButton.Click += new System.EventHandler(this.Navigation_Cancel_Click);
			//
			// helpBox
			//
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(640, 0);
			this.helpBox.Margin = new System.Windows.Forms.Padding(0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 538);
			this.helpBox.TabIndex = 6;
			//
			// ExportToZipDialog
			//
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(840, 538);
			this.Controls.Add(this.redrawPanel);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(840, 541);
			this.Name = "ExportToZipDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ExportToZipWizard";
			this.welcomePage.ResumeLayout(false);
			this.welcomePage.PerformLayout();
			this.selectExportSourcePage.ResumeLayout(false);
			this.selectExportSourcePage.PerformLayout();
			this.selectDataFormatPage.ResumeLayout(false);
			this.selectDataFormatPage.PerformLayout();
			this.selectDataFormatPage_pnl_fileNames.ResumeLayout(false);
			this.selectDataFormatPage_pnl_fileNames.PerformLayout();
			this.selectDataFormatPage_pnl_addDateTime.ResumeLayout(false);
			this.selectDataFormatPage_pnl_addDateTime.PerformLayout();
			this.selectDataFormatPage_panel_dataFormat.ResumeLayout(false);
			this.selectDataFormatPage_panel_dataFormat.PerformLayout();
			this.selectAttachmentSchemaPage.ResumeLayout(false);
			this.selectAttachmentSchemaPage.PerformLayout();
			this.selectAttachmentSchemaPage_panel_exportAttachments.ResumeLayout(false);
			this.selectAttachmentSchemaPage_panel_exportAttachments.PerformLayout();
			this.pdfRenameOptions_panel.ResumeLayout(false);
			this.pdfRenameOptions_panel.PerformLayout();
			this.selectAttachmentSchemaPage_panel_bibliography.ResumeLayout(false);
			this.selectAttachmentSchemaPage_panel_bibliography.PerformLayout();
			this.selectMoreDataPage.ResumeLayout(false);
			this.selectMoreDataPage.PerformLayout();
			this.selectMoreDataPage_panel_showIfOnlyRis.ResumeLayout(false);
			this.selectMoreDataPage_panel_showIfOnlyRis.PerformLayout();
			this.selectMoreDataPage_panel_showIfNotOnlyRis.ResumeLayout(false);
			this.selectMoreDataPage_panel_showIfNotOnlyRis.PerformLayout();
			this.selectExportTargetPage.ResumeLayout(false);
			this.selectExportTargetPage.PerformLayout();
			this.statusPage.ResumeLayout(false);
			this.statusPage.PerformLayout();
			this.resultPage.ResumeLayout(false);
			this.resultPage.PerformLayout();
			this.excelPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridBindingSource)).EndInit();
			this.redrawPanel.ResumeLayout(false);
			this.paddingPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
			this.mainTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
