/*
 * Abstract base for in-text citations that decides where the distinguishing letter of the matching
 * bibliography citation goes. DetermineReferencePropertyToAppendIdentifyingLetterTo clears two
 * pieces of state and then fills them. One is the reference property that receives the letter. The
 * other, when that property is the citation key, is the key text with the letter built in, made by
 * DetermineIdentifyingLetterForCitationKey and AppendIdentifyingLetterToCitationKey. The choice
 * depends on the style's AppendIdentifyingLetterTo setting, the template's elements and whether
 * citation keys are enabled.
 */
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Metadata;
using System;
using System.Text;

namespace ZenlaNia.Citavi.Citations
{
	public abstract class PublicationCitation : Citation
	{
        #region Constructors

		internal PublicationCitation(CitationManager citationManager, Reference reference)
			: base(citationManager, reference)
        {
            _identifyingLetterPropertyId = ReferencePropertyId.None;
        }
        #endregion
        #region Properties
		public bool AmbiguityFound { get; internal set; }
		public bool AmbiguityResolved { get; internal set; }
		public abstract BibliographyCitation CorrespondingBibliographyCitation { get; }
		public abstract int Index { get; }

		private ReferencePropertyId _identifyingLetterPropertyId;
		internal ReferencePropertyId IdentifyingLetterPropertyId
		{
			get
			{
				return _identifyingLetterPropertyId;
			}
			set
			{
				_identifyingLetterPropertyId = value;
			}
		}


		private string _identifyingLetterCitationKeyText;
		internal string IdentifyingLetterCitationKeyText
		{
			get
			{
				return _identifyingLetterCitationKeyText;
			}
			set
			{
				_identifyingLetterCitationKeyText = value;
			}
		}

		private bool _isIdentifyingLetterAppended;
		internal bool IsIdentifyingLetterAppended
		{
			get
			{
				return _isIdentifyingLetterAppended;
			}
			set
			{
				_isIdentifyingLetterAppended = value;
			}
		}

		public abstract int OriginalIndex { get; internal set; }

        #endregion

        #region Methods

		/// <remarks>
		/// Thread safe.
		/// </remarks>
		private string AppendIdentifyingLetterToCitationKey(Reference reference, string identifyingLetter)
		{
			string newCitationKey = null;
			string generatedCitationKey = reference.Project.CitationKeyAssistant.GenerateKey(reference);
			// A key equal to the freshly generated one is rebuilt from a copy of its type's key
			// template. The letter goes in front of the year element's TextAfter, so it directly
			// follows the year, and YearResolved wins over Year. A template with neither element
			// gives null.
			if (StringComparer.OrdinalIgnoreCase.Compare(generatedCitationKey, reference.CitationKey) == 0)
			{
				var keyTemplate = reference.Project.CitationKeyAssistant.KeyTemplates[reference.ReferenceType.ReferenceTypeId].Clone(null);
				ReferencePropertyId propertyId = ReferencePropertyId.None;
				if (keyTemplate.Contains(ReferencePropertyId.YearResolved))
				{
					propertyId = ReferencePropertyId.YearResolved;
				}
				else if (keyTemplate.Contains(ReferencePropertyId.Year))
				{
					propertyId = ReferencePropertyId.Year;
				}

				if (propertyId != ReferencePropertyId.None)
				{
					keyTemplate[propertyId].TextAfter = identifyingLetter + keyTemplate[propertyId].TextAfter;
					newCitationKey = keyTemplate.GenerateKey(reference);
				}
			}
			else
			{
				// A key that differs from the generated one gets the letter after the first
				// occurrence of the resolved year. Example: key Miller2019x, year 2019 and letter
				// a give Miller2019ax. With no resolved year, or no year inside the key, the
				// result is null.
				string yearResolved = reference.YearResolved;
				if (!string.IsNullOrEmpty(yearResolved))
				{
					int yearIndex = reference.CitationKey.IndexOf(yearResolved);
					if (yearIndex != -1)
					{
						var sb = new StringBuilder();
						if (yearIndex != 0)
						{
							sb.Append(reference.CitationKey.Substring(0, yearIndex));
						}

						sb.Append(yearResolved);
						sb.Append(identifyingLetter);
						sb.Append(reference.CitationKey.Substring(yearIndex + yearResolved.Length));

						newCitationKey = sb.ToString();
					}
				}
			}
			return newCitationKey;
		}
		internal virtual void DetermineReferencePropertyToAppendIdentifyingLetterTo(bool templateContainsCitationKeyElement)
		{
			_identifyingLetterPropertyId = ReferencePropertyId.None;
			_identifyingLetterCitationKeyText = null;

			// With no bibliography citation, or an empty letter, nothing is chosen and both fields
			// stay cleared.
			if (CorrespondingBibliographyCitation != null && !string.IsNullOrEmpty(this.CorrespondingBibliographyCitation.IdentifyingLetter))
			{
				var appendIdentLetterTo = this.CitationStyle.AppendIdentifyingLetterTo;

				// None, CitationKey and Both all try the key first, when the template has a key
				// element, keys are enabled and the reference has a key. Only CitationKey and Both
				// force a key when no year-based key can be built. A failed, unforced attempt
				// falls back to Year.
				if (appendIdentLetterTo == AppendIdentifyingLetterTo.None ||
					appendIdentLetterTo == AppendIdentifyingLetterTo.CitationKey ||
					this.CitationStyle.AppendIdentifyingLetterTo == AppendIdentifyingLetterTo.Both)
				{
					// Falls vorhanden, das Zitierkurzzeichen dem Zitierschlüssel anhängen oder dem Jahr anhängen, falls der Schlüssel nicht enthalten ist.
					if (templateContainsCitationKeyElement && this.CitationManager.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled && !string.IsNullOrEmpty(this.Reference.CitationKey))
					{
						appendIdentLetterTo = DetermineIdentifyingLetterForCitationKey(appendIdentLetterTo == AppendIdentifyingLetterTo.CitationKey || this.CitationStyle.AppendIdentifyingLetterTo == AppendIdentifyingLetterTo.Both);
					}
					else
						appendIdentLetterTo = AppendIdentifyingLetterTo.Year;
				}

				// For Year, and always for Both, a YearResolved, Year or Date field of the
				// template receives the letter, checked in that order. Under Both this replaces a
				// CitationKey property id set above, but the key text remains. A Both style with
				// keys enabled and no year field forces the key before Date is tried.
				if (appendIdentLetterTo == AppendIdentifyingLetterTo.Year || this.CitationStyle.AppendIdentifyingLetterTo == AppendIdentifyingLetterTo.Both)
				{
					FieldElement element;

					if (Template.TryGetFieldElement(ReferencePropertyId.YearResolved, out element))
					{
						_identifyingLetterPropertyId = ReferencePropertyId.YearResolved;
					}
					else if (Template.TryGetFieldElement(ReferencePropertyId.Year, out element))
					{
						_identifyingLetterPropertyId = ReferencePropertyId.Year;
					}
					else if (this.CitationManager.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled && !string.IsNullOrEmpty(this.Reference.CitationKey) && this.CitationStyle.AppendIdentifyingLetterTo == AppendIdentifyingLetterTo.Both)
					{
						this.DetermineIdentifyingLetterForCitationKey(true);
						return;
					}
					else if (Template.TryGetFieldElement(ReferencePropertyId.Date, out element))
					{
						_identifyingLetterPropertyId = ReferencePropertyId.Date;
					}
				}
			}
		}

		private AppendIdentifyingLetterTo DetermineIdentifyingLetterForCitationKey(bool force)
		{
			var newCitationKey = this.AppendIdentifyingLetterToCitationKey(this.Reference, this.CorrespondingBibliographyCitation.IdentifyingLetter);

			// When no year-based key can be built, force appends the letter to the current key. It
			// goes directly after the key if IsLastCharDigit or IsLastCharUpperCase holds, and
			// after a space otherwise, so smith becomes smith a. Without force nothing is stored
			// and Year is returned.
			if (string.IsNullOrEmpty(newCitationKey))
			{
				if (force)
				{
				    var citationKey = this.Reference.CitationKey;

				    if (citationKey.IsLastCharDigit() || citationKey.IsLastCharUpperCase())
				        this._identifyingLetterCitationKeyText = this.Reference.CitationKey + this.CorrespondingBibliographyCitation.IdentifyingLetter;
                    else
				        this._identifyingLetterCitationKeyText = this.Reference.CitationKey + " " + this.CorrespondingBibliographyCitation.IdentifyingLetter;
					this._identifyingLetterPropertyId = ReferencePropertyId.CitationKey;

					return AppendIdentifyingLetterTo.CitationKey;
				}
				else return AppendIdentifyingLetterTo.Year;
			}

			this._identifyingLetterCitationKeyText = newCitationKey;
			this._identifyingLetterPropertyId = ReferencePropertyId.CitationKey;

			return AppendIdentifyingLetterTo.CitationKey;
		}
        #endregion
    }
}
