namespace ZenlaNia.Citavi.DataExchange.RightFind
{
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.1.0.0 (NJsonSchema v11.0.2.0 (Newtonsoft.Json v13.0.0.0))")]
	public class EntityIds
	{
		private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

		[Newtonsoft.Json.JsonProperty("issn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Issn { get; set; }

		[Newtonsoft.Json.JsonProperty("eissn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Eissn { get; set; }

		[Newtonsoft.Json.JsonProperty("isbn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Isbn { get; set; }

		[Newtonsoft.Json.JsonProperty("nbn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Nbn { get; set; }

		[Newtonsoft.Json.JsonProperty("doi", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Doi { get; set; }

		[Newtonsoft.Json.JsonProperty("pmid", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Pmid { get; set; }

		[Newtonsoft.Json.JsonProperty("bibcode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Bibcode { get; set; }

		[Newtonsoft.Json.JsonProperty("oai", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Oai { get; set; }

		[Newtonsoft.Json.JsonProperty("coden", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Coden { get; set; }

		[Newtonsoft.Json.JsonProperty("sici", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Sici { get; set; }

		[Newtonsoft.Json.JsonProperty("bici", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Bici { get; set; }

		[Newtonsoft.Json.JsonProperty("lccn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Lccn { get; set; }

		[Newtonsoft.Json.JsonProperty("hdl", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Hdl { get; set; }

		[Newtonsoft.Json.JsonProperty("oclcnum", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Oclcnum { get; set; }

		[Newtonsoft.Json.JsonProperty("infotrieve", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Infotrieve { get; set; }

		[Newtonsoft.Json.JsonProperty("urn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Urn { get; set; }

		[Newtonsoft.Json.JsonProperty("url", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Url { get; set; }

		[Newtonsoft.Json.JsonProperty("customer", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Customer { get; set; }

		[Newtonsoft.Json.JsonProperty("ddc", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Ddc { get; set; }

		[Newtonsoft.Json.JsonProperty("udc", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Udc { get; set; }

		[Newtonsoft.Json.JsonProperty("patent", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Patent { get; set; }

		[Newtonsoft.Json.JsonProperty("pmcid", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Pmcid { get; set; }

		[Newtonsoft.Json.JsonProperty("pubdoi", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Pubdoi { get; set; }

		[Newtonsoft.Json.JsonProperty("infotrievepart", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Infotrievepart { get; set; }

		[Newtonsoft.Json.JsonProperty("infotrievelibid", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Infotrievelibid { get; set; }

		[Newtonsoft.Json.JsonProperty("callnumber", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Callnumber { get; set; }

		[Newtonsoft.Json.JsonProperty("abstractnumber", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Abstractnumber { get; set; }

		[Newtonsoft.Json.JsonProperty("ePaperNumber", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string EPaperNumber { get; set; }

		[Newtonsoft.Json.JsonProperty("stdid", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Stdid { get; set; }

		[Newtonsoft.Json.JsonProperty("estdid", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Estdid { get; set; }

		[Newtonsoft.Json.JsonProperty("itpo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Itpo { get; set; }

		[Newtonsoft.Json.JsonProperty("itcon", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Itcon { get; set; }

		[Newtonsoft.Json.JsonProperty("itbr", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Itbr { get; set; }

		[Newtonsoft.Json.JsonProperty("itcc", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Itcc { get; set; }

		[Newtonsoft.Json.JsonProperty("serissn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Serissn { get; set; }

		[Newtonsoft.Json.JsonProperty("sereissn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Sereissn { get; set; }

		[Newtonsoft.Json.JsonProperty("eisbn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Eisbn { get; set; }

		[Newtonsoft.Json.JsonProperty("succissn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Succissn { get; set; }

		[Newtonsoft.Json.JsonProperty("succissn2", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Succissn2 { get; set; }

		[Newtonsoft.Json.JsonProperty("succissn3", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Succissn3 { get; set; }

		[Newtonsoft.Json.JsonProperty("succissn4", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Succissn4 { get; set; }

		[Newtonsoft.Json.JsonProperty("preissn", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Preissn { get; set; }

		[Newtonsoft.Json.JsonProperty("preissn2", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Preissn2 { get; set; }

		[Newtonsoft.Json.JsonProperty("preissn3", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Preissn3 { get; set; }

		[Newtonsoft.Json.JsonProperty("preissn4", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Preissn4 { get; set; }

		[Newtonsoft.Json.JsonProperty("stdnum", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Stdnum { get; set; }

		[Newtonsoft.Json.JsonProperty("estdnum", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Estdnum { get; set; }

		[Newtonsoft.Json.JsonProperty("unknown", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Unknown { get; set; }

		[Newtonsoft.Json.JsonProperty("eunknown", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
		public string Eunknown { get; set; }

		[Newtonsoft.Json.JsonExtensionData]
		public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
		{
			get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
			set { _additionalProperties = value; }
		}
	}
}
