namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ExportToZip {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ExportToZip() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZenlaNia.Citavi.Shell.AddOns.ExportToZip.Properties.ExportToZip", typeof(ExportToZip).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap addon {
            get {
                object obj = ResourceManager.GetObject("addon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Addon_Button_Text {
            get {
                return ResourceManager.GetString("Addon_Button_Text", resourceCulture);
            }
        }
        
        internal static byte[] Author_Title {
            get {
                object obj = ResourceManager.GetObject("Author_Title", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Author_Year {
            get {
                object obj = ResourceManager.GetObject("Author_Year", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Author_Year_Title {
            get {
                object obj = ResourceManager.GetObject("Author_Year_Title", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string Button_Back {
            get {
                return ResourceManager.GetString("Button_Back", resourceCulture);
            }
        }
        
        internal static string Button_Cancel {
            get {
                return ResourceManager.GetString("Button_Cancel", resourceCulture);
            }
        }
        
        internal static string Button_Close {
            get {
                return ResourceManager.GetString("Button_Close", resourceCulture);
            }
        }
        
        internal static string Button_Export {
            get {
                return ResourceManager.GetString("Button_Export", resourceCulture);
            }
        }
        
        internal static string Button_Next {
            get {
                return ResourceManager.GetString("Button_Next", resourceCulture);
            }
        }
        
        internal static string Button_Search {
            get {
                return ResourceManager.GetString("Button_Search", resourceCulture);
            }
        }
        
        internal static string Button_ShowLog {
            get {
                return ResourceManager.GetString("Button_ShowLog", resourceCulture);
            }
        }
        
        internal static string ExporterReferences_Captions_Part {
            get {
                return ResourceManager.GetString("ExporterReferences_Captions_Part", resourceCulture);
            }
        }
        
        internal static string ExporterReferences_Captions_Total {
            get {
                return ResourceManager.GetString("ExporterReferences_Captions_Total", resourceCulture);
            }
        }
        
        internal static string ExportGroup_Notes {
            get {
                return ResourceManager.GetString("ExportGroup_Notes", resourceCulture);
            }
        }
        
        internal static string ExportGroup_Title {
            get {
                return ResourceManager.GetString("ExportGroup_Title", resourceCulture);
            }
        }
        
        internal static string ExportLinkedAttachmentsFailedDescription {
            get {
                return ResourceManager.GetString("ExportLinkedAttachmentsFailedDescription", resourceCulture);
            }
        }
        
        internal static string ExportLinkedAttachmentsFailedMessage {
            get {
                return ResourceManager.GetString("ExportLinkedAttachmentsFailedMessage", resourceCulture);
            }
        }
        
        internal static string Form_Title {
            get {
                return ResourceManager.GetString("Form_Title", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_chb_addTocEntryNumber {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_chb_addTocEntryNumber", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_chb_exportAttachments {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_chb_exportAttachments", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_chb_saveAnnotationsInPDF {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_chb_saveAnnotationsInPDF", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_chb_updateMetaDataInPDF {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_chb_updateMetaDataInPDF", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_rdb_attachmentsOfMainDocument", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_rdb_attachmentsOfUsedKnowledgeItems", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate", resourceCulture);
            }
        }
        
        internal static string Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate {
            get {
                return ResourceManager.GetString("Help_selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate", resourceCulture);
            }
        }
        
        internal static string Help_selectDataFormatPage_chb_bibliography {
            get {
                return ResourceManager.GetString("Help_selectDataFormatPage_chb_bibliography", resourceCulture);
            }
        }
        
        internal static string Help_selectDataFormatPage_chb_citaviFile {
            get {
                return ResourceManager.GetString("Help_selectDataFormatPage_chb_citaviFile", resourceCulture);
            }
        }
        
        internal static string Help_selectDataFormatPage_chb_excelFile {
            get {
                return ResourceManager.GetString("Help_selectDataFormatPage_chb_excelFile", resourceCulture);
            }
        }
        
        internal static string Help_selectDataFormatPage_chb_risFile {
            get {
                return ResourceManager.GetString("Help_selectDataFormatPage_chb_risFile", resourceCulture);
            }
        }
        
        internal static string Help_selectDataFormatPage_chb_risFile_excludeParentReferences {
            get {
                return ResourceManager.GetString("Help_selectDataFormatPage_chb_risFile_excludeParentReferences", resourceCulture);
            }
        }
        
        internal static string Help_selectExportSourcePage_rb_useBibliography {
            get {
                return ResourceManager.GetString("Help_selectExportSourcePage_rb_useBibliography", resourceCulture);
            }
        }
        
        internal static string Help_selectExportSourcePage_rb_useCurrentReferenceSelection {
            get {
                return ResourceManager.GetString("Help_selectExportSourcePage_rb_useCurrentReferenceSelection", resourceCulture);
            }
        }
        
        internal static string OpenFileDialog_ImportTemplateFilter {
            get {
                return ResourceManager.GetString("OpenFileDialog_ImportTemplateFilter", resourceCulture);
            }
        }
        
        internal static string Progress_CheckProject {
            get {
                return ResourceManager.GetString("Progress_CheckProject", resourceCulture);
            }
        }
        
        internal static string Progress_CleanProject {
            get {
                return ResourceManager.GetString("Progress_CleanProject", resourceCulture);
            }
        }
        
        internal static string Progress_CloseProject {
            get {
                return ResourceManager.GetString("Progress_CloseProject", resourceCulture);
            }
        }
        
        internal static string Progress_CollectProjectData {
            get {
                return ResourceManager.GetString("Progress_CollectProjectData", resourceCulture);
            }
        }
        
        internal static string Progress_CreateBibliography {
            get {
                return ResourceManager.GetString("Progress_CreateBibliography", resourceCulture);
            }
        }
        
        internal static string Progress_CreateCitaviFile {
            get {
                return ResourceManager.GetString("Progress_CreateCitaviFile", resourceCulture);
            }
        }
        
        internal static string Progress_CreateDirectory {
            get {
                return ResourceManager.GetString("Progress_CreateDirectory", resourceCulture);
            }
        }
        
        internal static string Progress_CreateExcelFile {
            get {
                return ResourceManager.GetString("Progress_CreateExcelFile", resourceCulture);
            }
        }
        
        internal static string Progress_CreateReferenceList {
            get {
                return ResourceManager.GetString("Progress_CreateReferenceList", resourceCulture);
            }
        }
        
        internal static string Progress_CreateRISFile {
            get {
                return ResourceManager.GetString("Progress_CreateRISFile", resourceCulture);
            }
        }
        
        internal static string Progress_CreateZipFile {
            get {
                return ResourceManager.GetString("Progress_CreateZipFile", resourceCulture);
            }
        }
        
        internal static string Progress_ExportAttachments {
            get {
                return ResourceManager.GetString("Progress_ExportAttachments", resourceCulture);
            }
        }
        
        internal static string Progress_RemoveUnusedData {
            get {
                return ResourceManager.GetString("Progress_RemoveUnusedData", resourceCulture);
            }
        }
        
        internal static string Progress_RenameAttachments {
            get {
                return ResourceManager.GetString("Progress_RenameAttachments", resourceCulture);
            }
        }
        
        internal static string Progress_WaitOfBackgroundTasks {
            get {
                return ResourceManager.GetString("Progress_WaitOfBackgroundTasks", resourceCulture);
            }
        }
        
        internal static string ResultPage_lbl_message_complete {
            get {
                return ResourceManager.GetString("ResultPage_lbl_message_complete", resourceCulture);
            }
        }
        
        internal static string ResultPage_lbl_message_error {
            get {
                return ResourceManager.GetString("ResultPage_lbl_message_error", resourceCulture);
            }
        }
        
        internal static string ResultPage_lbl_OpenPath {
            get {
                return ResourceManager.GetString("ResultPage_lbl_OpenPath", resourceCulture);
            }
        }
        
        internal static string ResultPage_Statistics_ExportedReferencesCount {
            get {
                return ResourceManager.GetString("ResultPage_Statistics_ExportedReferencesCount", resourceCulture);
            }
        }
        
        internal static string ResultPage_Statistics_ExportedReferencesWithMoreThanOnePdfCount {
            get {
                return ResourceManager.GetString("ResultPage_Statistics_ExportedReferencesWithMoreThanOnePdfCount", resourceCulture);
            }
        }
        
        internal static string ResultPage_Statistics_ExportedReferencesWithoutPdfCount {
            get {
                return ResourceManager.GetString("ResultPage_Statistics_ExportedReferencesWithoutPdfCount", resourceCulture);
            }
        }
        
        internal static string ResultPage_Title {
            get {
                return ResourceManager.GetString("ResultPage_Title", resourceCulture);
            }
        }
        
        internal static string SaveFileDialog_ZipFilter {
            get {
                return ResourceManager.GetString("SaveFileDialog_ZipFilter", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_AddToCEntryNumber {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_AddToCEntryNumber", resourceCulture);
            }
        }
        
        internal static string selectAttachmentSchemaPage_btn_CustomizeCitationKeys {
            get {
                return ResourceManager.GetString("selectAttachmentSchemaPage_btn_CustomizeCitationKeys", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_CurrentTemplate {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_CurrentTemplate", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_ExportAllAttachments {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_ExportAllAttachments", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_ExportAttachments {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_ExportAttachments", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_ExportAttachmentsOfMainDocument {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_ExportAttachmentsOfMainDocument", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_ExportAttachmentsOfUsesKnowlegdeItems {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_ExportAttachmentsOfUsesKnowlegdeItems", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_ImportSchemaTemplate {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_ImportSchemaTemplate", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_ImportSchemaTemplateFilter {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_ImportSchemaTemplateFilter", resourceCulture);
            }
        }
        
        internal static string selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments {
            get {
                return ResourceManager.GetString("selectAttachmentSchemaPage_lbl_PreferencesToRenameAttachments", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_LoadingSchemaTemplateFailed {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_LoadingSchemaTemplateFailed", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_PreviewNamingSchema {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_PreviewNamingSchema", resourceCulture);
            }
        }
        
        internal static string selectAttachmentSchemaPage_rdb_DontRename {
            get {
                return ResourceManager.GetString("selectAttachmentSchemaPage_rdb_DontRename", resourceCulture);
            }
        }
        
        internal static string selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle {
            get {
                return ResourceManager.GetString("selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorTitle", resourceCulture);
            }
        }
        
        internal static string selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear {
            get {
                return ResourceManager.GetString("selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYear", resourceCulture);
            }
        }
        
        internal static string selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle {
            get {
                return ResourceManager.GetString("selectAttachmentSchemaPage_rdb_RenameAttachmentsByAuthorYearTitle", resourceCulture);
            }
        }
        
        internal static string selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle {
            get {
                return ResourceManager.GetString("selectAttachmentSchemaPage_rdb_RenameAttachmentsByTitle", resourceCulture);
            }
        }
        
        internal static string selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate {
            get {
                return ResourceManager.GetString("selectAttachmentSchemaPage_rdb_RenameAttachmentsViaCustomTemplate", resourceCulture);
            }
        }
        
        internal static string selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate {
            get {
                return ResourceManager.GetString("selectAttachmentSchemaPage_rdb_RenameAttachmentsViaTemplate", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_SaveAnnotationsInPDF {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_SaveAnnotationsInPDF", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_Seperator {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_Seperator", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_Title_Citavi {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_Title_Citavi", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_Title_Word {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_Title_Word", resourceCulture);
            }
        }
        
        internal static string SelectAttachmentSchemaPage_UpdateMetadataInPDF {
            get {
                return ResourceManager.GetString("SelectAttachmentSchemaPage_UpdateMetadataInPDF", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_BibliographyFile_Citavi {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_BibliographyFile_Citavi", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_BibliographyFile_Format_PDF {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_BibliographyFile_Format_PDF", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_BibliographyFile_Format_Word {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_BibliographyFile_Format_Word", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_BibliographyFile_Word {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_BibliographyFile_Word", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_CitaviProjectFile {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_CitaviProjectFile", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_DataFormat {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_DataFormat", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_ExcelFile {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_ExcelFile", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_FN_AddDate {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_FN_AddDate", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_FN_Date {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_FN_Date", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_FN_DateTime {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_FN_DateTime", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_FN_FreeName {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_FN_FreeName", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_FN_NamesOfFiles {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_FN_NamesOfFiles", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_FN_PreviewName {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_FN_PreviewName", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_FN_ProjectName {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_FN_ProjectName", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_RisFile {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_RisFile", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_RisFile_ExcludeParentReferences {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_RisFile_ExcludeParentReferences", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_Title_Citavi {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_Title_Citavi", resourceCulture);
            }
        }
        
        internal static string SelectDataFormatPage_Title_Word {
            get {
                return ResourceManager.GetString("SelectDataFormatPage_Title_Word", resourceCulture);
            }
        }
        
        internal static string SelectExportSourcePage_Title {
            get {
                return ResourceManager.GetString("SelectExportSourcePage_Title", resourceCulture);
            }
        }
        
        internal static string SelectExportSourcePage_UseBibliography {
            get {
                return ResourceManager.GetString("SelectExportSourcePage_UseBibliography", resourceCulture);
            }
        }
        
        internal static string SelectExportSourcePage_UseCurrentReferenceSelection {
            get {
                return ResourceManager.GetString("SelectExportSourcePage_UseCurrentReferenceSelection", resourceCulture);
            }
        }
        
        internal static string SelectExportTargetPage_DirectoryTarget {
            get {
                return ResourceManager.GetString("SelectExportTargetPage_DirectoryTarget", resourceCulture);
            }
        }
        
        internal static string SelectExportTargetPage_TargetDirectory {
            get {
                return ResourceManager.GetString("SelectExportTargetPage_TargetDirectory", resourceCulture);
            }
        }
        
        internal static string SelectExportTargetPage_Title_Citavi {
            get {
                return ResourceManager.GetString("SelectExportTargetPage_Title_Citavi", resourceCulture);
            }
        }
        
        internal static string SelectExportTargetPage_Title_Word {
            get {
                return ResourceManager.GetString("SelectExportTargetPage_Title_Word", resourceCulture);
            }
        }
        
        internal static string SelectExportTargetPage_ZipTarget {
            get {
                return ResourceManager.GetString("SelectExportTargetPage_ZipTarget", resourceCulture);
            }
        }
        
        internal static string SelectExportTargetPage_ZipTargetDirectory {
            get {
                return ResourceManager.GetString("SelectExportTargetPage_ZipTargetDirectory", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_Abstract {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_Abstract", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_Categories {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_Categories", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_Citations {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_Citations", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_Cover {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_Cover", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_FreeTextFields {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_FreeTextFields", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_Groups {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_Groups", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_Keywords {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_Keywords", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_lbl_Header1 {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_lbl_Header1", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_lbl_Header2 {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_lbl_Header2", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_LocationsInWeb {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_LocationsInWeb", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_Notices {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_Notices", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_Rating {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_Rating", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_Tasks {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_Tasks", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_Title_Citavi {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_Title_Citavi", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_Title_Word {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_Title_Word", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_ToC {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_ToC", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_UserTocInformation {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_UserTocInformation", resourceCulture);
            }
        }
        
        internal static string SelectMoreDataPage_UserTocInformation_Citavi {
            get {
                return ResourceManager.GetString("SelectMoreDataPage_UserTocInformation_Citavi", resourceCulture);
            }
        }
        
        internal static string StatusPage_StatusMessageFormat {
            get {
                return ResourceManager.GetString("StatusPage_StatusMessageFormat", resourceCulture);
            }
        }
        
        internal static string StatusPage_Title {
            get {
                return ResourceManager.GetString("StatusPage_Title", resourceCulture);
            }
        }
        
        internal static byte[] Title {
            get {
                object obj = ResourceManager.GetObject("Title", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string UnhandledExceptionMessage {
            get {
                return ResourceManager.GetString("UnhandledExceptionMessage", resourceCulture);
            }
        }
        
        internal static string WelcomePage_chb_ShowNotAgain_Text {
            get {
                return ResourceManager.GetString("WelcomePage_chb_ShowNotAgain_Text", resourceCulture);
            }
        }
        
        internal static string WelcomePage_Information {
            get {
                return ResourceManager.GetString("WelcomePage_Information", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbl_Information_Text {
            get {
                return ResourceManager.GetString("WelcomePage_lbl_Information_Text", resourceCulture);
            }
        }
        
        internal static string WelcomePage_lbl_Steps_Text {
            get {
                return ResourceManager.GetString("WelcomePage_lbl_Steps.Text", resourceCulture);
            }
        }
        
        internal static string WelcomePage_Steps_Citavi {
            get {
                return ResourceManager.GetString("WelcomePage_Steps_Citavi", resourceCulture);
            }
        }
        
        internal static string WelcomePage_Steps_Word {
            get {
                return ResourceManager.GetString("WelcomePage_Steps_Word", resourceCulture);
            }
        }
        
        internal static string WelcomePage_Title {
            get {
                return ResourceManager.GetString("WelcomePage_Title", resourceCulture);
            }
        }
    }
}
