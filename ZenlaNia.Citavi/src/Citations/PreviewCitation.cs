/*
 * Renders a single reference, or a quotation's reference, as a standalone preview. It has no
 * citation manager, reports the Preview internal type, and every neighbour lookup returns null or
 * an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenlaNia.Citavi.Citations
{
	public class PreviewCitation : Citation
	{
		#region Variables
		private CitationStyle _citationStyle;
		private KnowledgeItem _quotation;
		private RuleSetType _ruleSetType;
		#endregion

		#region Constructors
		/// <summary>
		/// citationStyle may be null; CitationStyle then falls back to the style in the project's
		/// user settings.
		/// </summary>
		public PreviewCitation(Reference reference, CitationStyle citationStyle, RuleSetType ruleSetType) : base(null, reference)
		{
			_citationStyle = citationStyle;
			_ruleSetType   = ruleSetType;
		}

		/// <summary>
		/// quotation must be non-null, because its Reference is read while the base constructor is
		/// called.
		/// </summary>
		public PreviewCitation(KnowledgeItem quotation, CitationStyle citationStyle, RuleSetType ruleSetType) : base(null, quotation.Reference)
		{
			_citationStyle = citationStyle;
			_quotation     = quotation;
			_ruleSetType   = ruleSetType;
		}
		#endregion

		#region Properties
		internal override CitationStyle CitationStyle
		{
			get
			{
				if (_citationStyle == null)
					return Reference.Project.ProjectUserSettings.CitationStyle;
				
				return _citationStyle;
			}
		}

		
		internal override CitationTypeInternal CitationTypeInternal
		{
			get { return CitationTypeInternal.Preview; }
		}

		public KnowledgeItem Quotation
		{
			get { return _quotation; }
		}

		public override PublicationCitation NextCitation      { get { return null; } }
		public override PublicationCitation NextPrintingCitation { get { return null; } }
		public override PublicationCitation PreviousCitation { get { return null; } }
		public override PublicationCitation PreviousPrintingCitation  { get { return null; } }
		public override IEnumerable <PublicationCitation> PreviousCitations { get { return Enumerable.Empty<PublicationCitation>(); } }
		public override IEnumerable <PublicationCitation> PreviousPrintingCitations { get { return Enumerable.Empty<PublicationCitation>(); } }
		public override RuleSetType RuleSetType { get { return _ruleSetType; } }
		/// <summary>
		/// No placeholder entry can override the rule set here, so the resolved type is the one
		/// passed to the constructor.
		/// </summary>
		public override RuleSetType RuleSetTypeResolved { get { return RuleSetType; } }

		public object Tag { get; set; }
		#endregion
	}
}
