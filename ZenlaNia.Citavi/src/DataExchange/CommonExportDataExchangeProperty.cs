/*
 * Holds the settings for a common export: the project name and transformer id from the base class,
 * a reference selection that is serialized, and the references and user projects to export, which
 * JSON serialization skips.
 */
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi.DataExchange
{
	public class CommonExportDataExchangeProperty : DataExchangeProperty, IExportDataExchangeProperty
	{
		[JsonConstructor]
		public CommonExportDataExchangeProperty()
		{
		}

		[JsonIgnore]
		public IEnumerable<Reference> ExportReferences { get; set; }

		[JsonIgnore]
		public IEnumerable<UserProject> UserProjects { get; set; }

		public ReferenceSelection ReferenceSelection { get; set; }

		public override DataExchangeProperty Clone()
		{
			// The copy shares the same selection object, and it leaves ExportReferences and
			// UserProjects unset.
			return new CommonExportDataExchangeProperty
			{
				ProjectName = base.ProjectName,
				TransformerId = base.TransformerId,
				ReferenceSelection = ReferenceSelection
			};
		}

		protected override void LoadDetails(XmlReader r)
		{
		}
	}
}
