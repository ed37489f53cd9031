namespace ZenlaNia.Citavi.DataExchange.RightFind 
{
    
#pragma warning disable // Disable all warnings
    
    /// <summary>
    /// Represents Right Find LibraryDocument.
    /// </summary> 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class LibraryDocument
    {
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
        
        [Newtonsoft.Json.JsonProperty("_oHoldingInfo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public HoldingInfoClass _oHoldingInfo { get; set; }
        
        [Newtonsoft.Json.JsonProperty("_eReadState", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LibraryDocumentReadState _eReadState { get; set; }
        
        [Newtonsoft.Json.JsonProperty("_oEPrintInfo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public EPrintInfo _oEPrintInfo { get; set; }
        
        [Newtonsoft.Json.JsonProperty("_infoLink", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string _infoLink { get; set; }
        
        [Newtonsoft.Json.JsonProperty("_source", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LibraryDocumentInfoSource _source { get; set; }
        
        [Newtonsoft.Json.JsonProperty("title", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Title { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("ownerId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int OwnerId { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("clientId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ClientId { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("ownerType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LibraryDocumentOwnerType OwnerType { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("documentType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LibraryDocumentType DocumentType { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("createdTime", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset CreatedTime { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("createdBy", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CreatedBy { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("modifiedTime", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset ModifiedTime { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("imageModifiedTime", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset ImageModifiedTime { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("imageConvertingTime", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset ImageConvertingTime { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("hasActualHtml", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool HasActualHtml { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("modifiedBy", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ModifiedBy { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("lastActivityTime", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset LastActivityTime { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("publicationDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public DateCode PublicationDate { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("pubDate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ContentPubDate PubDate { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("assocOrderId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int AssocOrderId { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("isPrivate", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsPrivate { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("contentType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ContentType { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("documentLink", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DocumentLink { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("documentCitation", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Citation DocumentCitation { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("rank", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Rank { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("thumbnailSmall", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public byte[] ThumbnailSmall { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("thumbnailLarge", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public byte[] ThumbnailLarge { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("tags", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Tags { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("keywords", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Keywords { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("tocStatus", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TOCStatus TocStatus { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("holdingInfo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public HoldingInfoClass HoldingInfo { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("contentId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ContentId { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("partOfContentId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int PartOfContentId { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("referencedDocId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int ReferencedDocId { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("persistance", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LibraryDocumentPersistance Persistance { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("isCitationEditable", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsCitationEditable { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("isDeletable", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsDeletable { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("libraryId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int LibraryId { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("libraryName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string LibraryName { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("copyrightType", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LibraryDocumentCopyrightType CopyrightType { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("holdingId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int HoldingId { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("isItemOfInterest", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsItemOfInterest { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("isLinkout", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsLinkout { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("isPdf", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsPdf { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("isTif", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsTif { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("isNote", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsNote { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("readState", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LibraryDocumentReadState ReadState { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("attributes", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LibraryDocumentAttributes Attributes { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("ePrintInformation", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public EPrintInfo EPrintInformation { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("isEPrint", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsEPrint { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("infoLink", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InfoLink { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("source", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LibraryDocumentInfoSource Source { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString1", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString1 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString2 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString3", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString3 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString4", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString4 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString5", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString5 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString6", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString6 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString7", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString7 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString8", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString8 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString9", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString9 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString10", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString10 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString11", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString11 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString12", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString12 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString13", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString13 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString14", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString14 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString15", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString15 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString16", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString16 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString17", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString17 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString18", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString18 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString19", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString19 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customString20", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CustomString20 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customDate1", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset CustomDate1 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customDate2", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset CustomDate2 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customDate3", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset CustomDate3 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customDate4", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset CustomDate4 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customDate5", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset CustomDate5 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customDate6", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset CustomDate6 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customDate7", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset CustomDate7 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customInt1", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CustomInt1 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customInt2", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CustomInt2 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customInt3", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CustomInt3 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customInt4", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CustomInt4 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("customInt5", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CustomInt5 { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("drmRequired", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool DrmRequired { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("displayTitle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DisplayTitle { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("shortDisplayTitle", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShortDisplayTitle { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("ratings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<LibraryDocumentRating> Ratings { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("categories", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Categories { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("isDigitalLibraryLinkout", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool IsDigitalLibraryLinkout { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("lastEnrichmentTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<System.DateTimeOffset> LastEnrichmentTime { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Id { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("inDb", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool InDb { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("auditing", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Auditing { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("auditSource", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AuditSource { 
            get; set; 
        }

        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }
    
    /// <summary>
    /// Represents Right Find LibraryDocumentCustomField.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial class LibraryDocumentCustomField
    {
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
        
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("label", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Label { 
            get; set; 
        }
        
        [Newtonsoft.Json.JsonProperty("value", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Value { 
            get; set; 
        }

        [Newtonsoft.Json.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }
    }

#pragma warning restore
}
