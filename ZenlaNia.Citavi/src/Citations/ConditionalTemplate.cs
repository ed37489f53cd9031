/*
 * Holds a citation template that is chosen only when every one of its attached conditions holds
 * for a citation. Conditions come from XML in one of three forms: a comma-separated Condition
 * list, a Conditions element with built-in and custom entries, or macro code that becomes a custom
 * condition registered on the citation style. Save writes only the Conditions form back. Without a
 * user-defined name, the displayed name is built from the sorted, localized names of the
 * conditions. MoveUp and MoveDown shift the template within TemplateUseCase.Templates and mark the
 * style dirty.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable]
	public class ConditionalTemplate : Template
	{
		#region Properties

		/// <summary>
		/// Captures the two parameter names so that CreateOrRetrieveProperC4CustomTemplateCondition
		/// can keep them when it rewrites the first parameter's type.
		/// </summary>
		private static readonly Regex _isTemplateForReferenceRegex = new Regex(
			@"public\s+bool\s+IsTemplateForReference\s*\(\s*CustomTemplate\s+(\w+)\s*,\s*Citation\s+(\w+)\s*\)",
			RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
		private TemplateConditionCollection _conditions;
		private static readonly Regex _whitespaceRegex = new Regex(@"\s+");
		private static readonly Regex _templateMacroRegex = new Regex(
			@"public\s+class\s+TemplateMacro\s+:\s+ITemplateMacro",
			RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);

		public override bool CanMoveDown
		{
			// True only from index 2 onward, so templates at positions 0 and 1 report that they
			// cannot move down.
			get { return TemplateUseCase.Templates.IndexOf(this) > 1; }
		}

		public override bool CanMoveUp
		{
			// True for every position except the last in the list.
			get { return TemplateUseCase.Templates.IndexOf(this) < TemplateUseCase.Templates.Count - 1; }
		}

		public TemplateConditionCollection Conditions
		{
			get { return _conditions; }
		}

		public override bool HasUserDefinedName
		{
			get { return !string.IsNullOrWhiteSpace(base.Name); }
		}

		public override string Name
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(base.Name)) return base.Name;
				// The localized names are sorted and joined, and Substring(3) strips the leading "
				// | ". For example, conditions named "B" and "A" give " | A | B", which becomes "A
				// | B".
				if (Conditions == null || Conditions.Count == 0) return StyleEditor.ConditionalTemplateName_NoConditions;

				var sb = new System.Text.StringBuilder();
				var uiCulture = UICulture;
				var referenceType = this.TemplateUseCase.ReferenceType;
				var parentReferenceType = this.TemplateUseCase.ParentReferenceType;

				foreach (var condition in
					Conditions
					.OrderBy(condition => condition.GetNameLocalizedForReferenceType(referenceType, parentReferenceType, uiCulture))
					.Select(condition => condition.GetNameLocalizedForReferenceType(referenceType, parentReferenceType, uiCulture)))
					sb.Append($" | {condition}");

				if (sb.Length == 0) return string.Empty;
				return sb.ToString().Substring(3);
			}
			set
			{
				// Four cases: a non-blank name equal to the stored one is ignored; a non-blank new
				// name is stored and the style is marked dirty; a blank value clears a stored name
				// and marks the style dirty; a blank value with no stored name does nothing.
				value = value.Clean(IllegalCharacters.ControlCodesAndTabs);
				if (!string.IsNullOrWhiteSpace(value) && string.Equals(value, base.Name)) return;
				if (!string.IsNullOrWhiteSpace(value) && !string.Equals(value, base.Name))
				{
					base.Name = value;
					this.CitationStyle.SetDirty(true);
					return;
				}
				if (string.IsNullOrWhiteSpace(value) && !string.IsNullOrWhiteSpace(base.Name))
				{
					base.Name = string.Empty;
					this.CitationStyle.SetDirty(true);
				}
			}
		}

		public override string NameLocalized
		{
			get { return Name; }
		}

		public override int PositionInTemplateUseCase
		{
			get
			{
				return TemplateUseCase.Templates.IndexOf(this);
			}
		}

		private CultureInfo UICulture
		{
			get
			{
				// Any UI language other than German falls back to English names.
				if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName
						.Equals("de", StringComparison.OrdinalIgnoreCase))
					return CultureInfo.GetCultureInfo("de");
				else
					return CultureInfo.GetCultureInfo("en");
			}
		}

		#endregion Properties

		#region Constructors

		internal ConditionalTemplate(TemplateUseCase useCase) : base(useCase)
		{
			_conditions = new TemplateConditionCollection(this);
		}

		internal ConditionalTemplate(TemplateUseCase useCase, TemplateCondition condition) :
			this(useCase)
		{
			_conditions = new TemplateConditionCollection(this);
			Conditions.Add(condition);
		}

		[SuppressMessage("Minor Code Smell", "S1121:Assignments should not be made from within sub-expressions", Justification = "<Pending>")]
		internal ConditionalTemplate(TemplateUseCase useCase, XmlReader r, Version savedSchemaVersion) :
			base(useCase, r, savedSchemaVersion)
		{
			_conditions = new TemplateConditionCollection(this);
			string macroCode = string.Empty;
			string name = string.Empty;
			bool readNext = true;
			// ReadElementContentAsString already moves the reader past the end tag onto the next
			// node, so readNext = false skips the Read call that would otherwise jump over a
			// sibling element.
			while (!readNext || r.Read())
			{
				readNext = true;
				if (r.NodeType == XmlNodeType.Element)
					switch (r.Name)
					{
						case "Condition":
							// The Institutions-to-Organizations replacement runs on the whole raw
							// text before the split, and empty entries between commas are dropped.
							var conditions = r.ReadElementContentAsString().Replace("Institutions", "Organizations").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
							readNext = false;
							for (var conditionIndex = 0; conditionIndex < conditions.Length; conditionIndex++)
							{
								var conditionName = conditions[conditionIndex].Trim();

								// Old names are mapped to their current enum names before parsing;
								// for example, both ConsecutiveCitationBySameAuthor and
								// ConsecutiveCitationBySameEditor become
								// SameAuthorsOrEditorsOrOrganizationsAsPrevious.
								if (string.Equals(conditionName, "AuthorsEqualPublishers", StringComparison.Ordinal))
									conditionName = Enum.GetName(typeof(BuiltInTemplateConditionId), BuiltInTemplateConditionId.AuthorsOrEditorsOrOrganizationsEqualPublishers);
								else if (string.Equals(conditionName, "ConsecutiveCitationBySameAuthor", StringComparison.Ordinal) || string.Equals(conditionName, "ConsecutiveCitationBySameEditor", StringComparison.Ordinal))
									conditionName = Enum.GetName(typeof(BuiltInTemplateConditionId), BuiltInTemplateConditionId.SameAuthorsOrEditorsOrOrganizationsAsPrevious);

								// Names that do not parse, or that have no matching built-in
								// instance, are reported to telemetry and skipped, so the template
								// loads with fewer conditions instead of failing.
								if (StringUtility.TryParseEnum<BuiltInTemplateConditionId>(conditionName, out var conditionId, false))
								{
									var condition = BuiltInTemplateCondition.All.FirstOrDefault(item => item.BuiltInTemplateConditionId == conditionId);
									if (condition == null)
										Telemetry.TrackTrace($"No built-in condition found for known BuiltInTemplateConditionId", ApplicationInsights.SeverityLevel.Verbose, ("BuiltInTemplateConditionId", conditionId));
									else
										_conditions.Add(condition);
								}
								else
									Telemetry.TrackTrace($"No built-in condition found: unknown enum name in XML", ApplicationInsights.SeverityLevel.Warning, ("conditionName", conditionName));
							}
							break;
						case "Conditions":
							using (XmlReader r2 = r.ReadSubtree())
							{
								try
								{
									// Initializing stays set while the entries are added and is
									// reset in finally even if reading throws.
									Conditions.Initializing = true;
									while (r2.Read())
									{
										if (r2.NodeType == XmlNodeType.Element)
										{
											switch (r2.Name)
											{
												case "BuiltInCondition":
													if (r2.TryReadEnum(out BuiltInTemplateConditionId conditionId))
													{
														BuiltInTemplateCondition tmpCond = BuiltInTemplateCondition.All.FirstOrDefault(condition => condition.BuiltInTemplateConditionId == conditionId);
														if (tmpCond != null)
															Conditions.Add(tmpCond);
														else
															Telemetry.TrackTrace($"No built-in condition found: unknown BuiltInTemplateConditionId", ApplicationInsights.SeverityLevel.Warning, ("conditionId", conditionId));
													}
													else
													{
														Telemetry.TrackTrace("No built-in condition found: unknown BuiltInTemplateConditionId", ApplicationInsights.SeverityLevel.Warning);
													}
													break;
												case "CustomCondition":
													string conditionIdString = r2.ReadElementContentAsString();
													if (!string.IsNullOrEmpty(conditionIdString))
													{
														// A custom condition is matched by exact ordinal Id
														// among the style's CustomTemplateConditions, so
														// those conditions must already be loaded on the
														// style before this template is read.
														CustomTemplateCondition customCondition = CitationStyle.CustomTemplateConditions.FirstOrDefault(item => item.Id.Equals(conditionIdString, StringComparison.Ordinal));
														if (customCondition != null)
															Conditions.Add(customCondition);
														else
															Telemetry.TrackTrace($"CNo custom condition found in the style for the id read form XML", ApplicationInsights.SeverityLevel.Warning, ("id", conditionIdString));
													}
													else
													{
														Telemetry.TrackTrace($"CustomCondition without id cannot be read from XML", ApplicationInsights.SeverityLevel.Warning);
													}

													break;
											}
										}
									}
								}
								finally
								{
									Conditions.Initializing = false;
								}
							}
							break;
						case "Macro":
							macroCode = r.ReadElementContentAsString();
							readNext = false;
							break;
						case "Name":
							name = r.ReadElementContentAsString();
							readNext = false;
							break;
					}
			}

			// In files saved with version 3.9 or later, a non-blank Name element takes precedence,
			// and any Macro content is then ignored. Assigning through the Name setter also marks
			// the style dirty.
			if (savedSchemaVersion >= new Version(3, 9) && !string.IsNullOrWhiteSpace(name))
			{
				Name = name;
			}
			else if (!string.IsNullOrWhiteSpace(macroCode))
			{
				var templateCondition = CreateOrRetrieveProperC4CustomTemplateCondition(macroCode, name);
				if (templateCondition != null)
				{
					// Skips a condition that is already attached, for example one that an earlier
					// Conditions element also listed.
					if (!Conditions.Contains(templateCondition))
					{
						Conditions.Add(templateCondition);
					}
				}
			}
		}

		private CustomTemplateCondition CreateOrRetrieveProperC4CustomTemplateCondition(string code, string name)
		{
			var classDeclaration = "public class CustomTemplateCondition : ITemplateConditionMacro";

			// Rewrites the macro's class declaration and method signature into the
			// custom-condition form. For example, "IsTemplateForReference(CustomTemplate t,
			// Citation c)" becomes "IsTemplateForReference(ConditionalTemplate t, Citation c)".
			code = _templateMacroRegex.Replace(code, classDeclaration);
			code = _isTemplateForReferenceRegex.Replace(code, "public bool IsTemplateForReference(ConditionalTemplate $1, Citation $2)");

			// All whitespace is stripped so that macros differing only in layout match the same
			// existing condition under the ordinal comparison.
			string macroCodeNormalized = _whitespaceRegex.Replace(code, string.Empty);
			CustomTemplateCondition templateCondition = CitationStyle.CustomTemplateConditions.FirstOrDefault(item => item.MacroCodeNormalized.Equals(macroCodeNormalized, StringComparison.Ordinal));

			// Only when no existing condition matches is a new one created and added to the style,
			// so several templates with the same macro share one condition.
			if (templateCondition == null)
			{
				templateCondition = new CustomTemplateCondition(this.CitationStyle, null) {
					MacroCode = code,
					Name = name,
				};
				this.CitationStyle.CustomTemplateConditions.Add(templateCondition);
			}

			return templateCondition;
		}

		#endregion Constructors

		#region Methods

		public override bool IsTemplateForCitation(Citation citation)
		{
			if (citation == null) return false;
			if (citation.Reference == null) return false;
			if (Conditions == null || Conditions.Count == 0) return false;

			// This query is lazy: Count, IsMet and Except each enumerate it again over the current
			// Conditions.
			var missingConditions = Conditions.Where(condition =>
				condition is AuthorsMissingTemplateCondition ||
				condition is EditorsMissingTemplateCondition ||
				condition is OrganizationsMissingTemplateCondition);
			IEnumerable<TemplateCondition> conditions = Conditions.AsEnumerable();
			// When two or more of the authors, editors and organizations missing conditions are
			// present, they are judged together by PersonsMissingCondition and then removed from
			// the loop below. A single one is still checked on its own.
			if (missingConditions.Count() > 1)
			{
				if (!PersonsMissingCondition.IsMet(missingConditions, citation))
					return false;

				conditions = conditions.Except(missingConditions);
			}

			foreach (var condition in conditions)
				try
				{
					// All remaining conditions must hold, and the loop stops at the first one that
					// fails.
					if (!condition.IsMet(this, citation)) return false;
				}
				catch (Exception ex)
				{
					// A condition that throws is logged and treated as not met, so the template is
					// simply not chosen for that citation.
					Telemetry.TrackException(ex,
						ApplicationInsights.SeverityLevel.Error,
						ApplicationInsights.ExceptionFlow.InternalAPI,
						("ConditionalTemplate", this.FullNameLocalized),
						("Reference", citation.Reference));
					return false;
				}
			return true;
		}

		public override void MoveDown()
		{
			if (!CanMoveDown) throw new InvalidOperationException("Cannot move this template down.");
			try
			{
				// Initializing is set for the remove-and-insert pair and reset in finally.
				TemplateUseCase.Templates.Initializing = true;
				int currentPosition = TemplateUseCase.Templates.IndexOf(this);
				TemplateUseCase.Templates.Remove(this);
				// For example, a template at index 2 is removed and reinserted at index 1.
				TemplateUseCase.Templates.Insert(currentPosition - 1, this);
			}
			finally
			{
				TemplateUseCase.Templates.Initializing = false;
				// The style is marked dirty in finally, so this happens even if the move throws.
				this.CitationStyle.SetDirty(true);
			}
		}

		public override void MoveUp()
		{
			if (!CanMoveUp) throw new InvalidOperationException("Cannot move this template up.");
			try
			{
				TemplateUseCase.Templates.Initializing = true;
				int currentPosition = TemplateUseCase.Templates.IndexOf(this);
				TemplateUseCase.Templates.Remove(this);
				// For example, a template at index 1 is removed and reinserted at index 2.
				TemplateUseCase.Templates.Insert(currentPosition + 1, this);
			}
			finally
			{
				TemplateUseCase.Templates.Initializing = false;
				this.CitationStyle.SetDirty(true);
			}
		}

		protected override void Save(XmlWriterSafe w)
		{
			w.WriteStartElement("Template");
			w.WriteAttributeString("type", "Conditional");
			base.Save(w);

			// Built-in conditions are written by enum name and custom conditions by Id, the same
			// element names the XML constructor reads back.
			w.WriteStartElement("Conditions");
			foreach (var condition in Conditions)
				switch (condition.TemplateConditionType)
				{
					case TemplateConditionType.BuiltIn:
						w.WriteElementString("BuiltInCondition", ((BuiltInTemplateCondition)condition).BuiltInTemplateConditionId.ToString());
						break;

					case TemplateConditionType.Custom:
						w.WriteElementString("CustomCondition", ((CustomTemplateCondition)condition).Id);
						break;
				}
			w.WriteEndElement();

			w.WriteEndElement();
		}

		#endregion Methods
	}
}
