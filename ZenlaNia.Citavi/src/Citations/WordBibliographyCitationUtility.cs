/*
 * Extension methods that edit, compare and persist a WordBibliographyCitation's heading text units
 * and placeholder citations. The Add methods append by copying the current array, if any, into a
 * list and assigning a new array, while the Set methods replace the content with clones of the
 * given text units. Load and Save use the same XML layout: Heading/TextUnits/TextUnit for the
 * heading and Citations/Citation/TextUnits for each placeholder citation, so what Save writes Load
 * reads back.
 */
using ZenlaNia.Citavi.WordAddIn.Interop;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
	static class WordBibliographyCitationUtility
	{
		public static void AddHeadingTextUnit(this WordBibliographyCitation bibliographyCitation, WordTextUnit textUnit)
		{
			// A null heading counts as empty, so the first call yields a one-element array.
			List<WordTextUnit> newHeadingTextUnits = new List<WordTextUnit>();
			if (bibliographyCitation.BibliographyHeading != null)
			{
				newHeadingTextUnits.AddRange(bibliographyCitation.BibliographyHeading);
			}

			newHeadingTextUnits.Add(textUnit);

			bibliographyCitation.BibliographyHeading = newHeadingTextUnits.ToArray();
		}

		public static void AddPlaceholderCitation(this WordBibliographyCitation bibliographyCitation, WordPlaceholderCitation citation)
		{
			List<WordPlaceholderCitation> newPlaceholderCitations = new List<WordPlaceholderCitation>();

			if (bibliographyCitation.PlaceholderCitations != null)
			{
				newPlaceholderCitations.AddRange(bibliographyCitation.PlaceholderCitations);
			}

			newPlaceholderCitations.Add(citation);

			bibliographyCitation.PlaceholderCitations = newPlaceholderCitations.ToArray();
		}

		/// <summary>
		/// Counts are compared first so the index loops below stay in range on both sides; then
		/// heading units and each placeholder citation's units are compared pairwise by position,
		/// so equal units in a different order compare unequal.
		/// </summary>
		public static bool ContentEquals(this WordBibliographyCitation bibliographyCitation, WordBibliographyCitation bibliographyCitationToCompare)
		{
			if (bibliographyCitation.BibliographyHeadingTextUnitsCount != bibliographyCitationToCompare.BibliographyHeadingTextUnitsCount)
			{
				return false;
			}

			if (bibliographyCitation.PlaceholderCitationsTextUnitsCount != bibliographyCitationToCompare.PlaceholderCitationsTextUnitsCount)
			{
				return false;
			}

			for (int i = 0; i < bibliographyCitation.BibliographyHeadingTextUnitsCount; i++)
			{
				if (!bibliographyCitation.GetBibliographyHeadingTextUnit(i).ContentEquals(bibliographyCitationToCompare.GetBibliographyHeadingTextUnit(i)))
				{
					return false;
				}
			}

			for (int i = 0; i < bibliographyCitation.PlaceholderCitationsTextUnitsCount; i++)
			{
				var textUnits = bibliographyCitation.GetWordPlaceholderCitation(i).TextUnits;
				var textUnitsToCompare = bibliographyCitationToCompare.GetWordPlaceholderCitation(i).TextUnits;

				if (textUnits.Count() != textUnitsToCompare.Count())
				{
					return false;
				}

				for (int j = 0; j < textUnits.Count(); j++)
				{
					if (!textUnits[j].ContentEquals(textUnitsToCompare[j]))
					{
						return false;
					}
				}

			}

			return true;
		}

		public static void Load(this WordBibliographyCitation bibliographyCitation, XmlReader r)
		{
			// Reads element by element; only Heading and Citations are handled and any other
			// element name is passed over.
			while (r.ReadToElement())
			{
				switch (r.Name)
				{
					case "Heading":
						// Moves to the heading's TextUnits child; each TextUnit subtree is loaded
						// into a new WordTextUnit and appended in document order.
						r.ReadToFollowing("TextUnits");
						using (var trr = r.ReadSubtree())
						{
							while (trr.ReadToFollowing("TextUnit"))
							{
								using (var tur = trr.ReadSubtree())
								{
									var textUnit = new WordTextUnit();
									textUnit.Load(tur);
									bibliographyCitation.AddHeadingTextUnit(textUnit);
								}
							}
						}
						break;
					case "Citations":
						using (XmlReader cr = r.ReadSubtree())
						{
							while (cr.ReadToFollowing("Citation"))
							{
								using (XmlReader cir = cr.ReadSubtree())
								{
									// Each TextUnits element inside a Citation becomes its own
									// placeholder citation, so a Citation with two TextUnits
									// blocks yields two entries.
									while (cir.ReadToFollowing("TextUnits"))
									{
										using (XmlReader tur = cir.ReadSubtree())
										{
											var placeholderCitation = new WordPlaceholderCitation();
											placeholderCitation.Load(tur);
											bibliographyCitation.AddPlaceholderCitation(placeholderCitation);
										}
									}
								}
							}
						}
						break;
				}
			}
		}

		public static void Save(this WordBibliographyCitation bibliographyCitation, XmlWriterSafe w)
		{
			w.WriteStartElement("Heading");
			w.WriteStartElement("TextUnits");
			foreach (var textUnit in bibliographyCitation.BibliographyHeading)
			{
				textUnit.Save(w);
			}
			w.WriteEndElement();
			w.WriteEndElement();

			w.WriteStartElement("Citations");
			foreach (var citation in bibliographyCitation.PlaceholderCitations)
			{
				// The Citation wrapper is written here and citation.Save writes its inside, which
				// Load expects to hold a TextUnits element.
				w.WriteStartElement("Citation");
				citation.Save(w);
				w.WriteEndElement();
			}
			w.WriteEndElement();
		}

		public static void SetHeadingTextUnits(this WordBibliographyCitation bibliographyCitation, WordTextUnit[] textUnits)
		{
			List<WordTextUnit> newHeadingTextUnits = new List<WordTextUnit>();

			foreach (var item in textUnits)
			{
				// Clones are stored so later changes to the passed units do not reach the
				// citation.
				newHeadingTextUnits.Add(item.Clone());
			}

			bibliographyCitation.BibliographyHeading = newHeadingTextUnits.ToArray();
		}

		public static void SetPlaceholderCitationsTextUnits(this WordBibliographyCitation bibliographyCitation, WordPlaceholderCitation[] placeholderCitationsTextUnits)
		{
			List<WordPlaceholderCitation> newPlaceholderCitationsTextUnits = new List<WordPlaceholderCitation>();

			// A null array leaves an empty PlaceholderCitations array rather than null.
			if (placeholderCitationsTextUnits != null)
			{
				foreach (var placeholderCitation in placeholderCitationsTextUnits)
				{
					var newPlaceHolderCitation = new WordPlaceholderCitation();
					newPlaceHolderCitation.TextUnits = placeholderCitation.TextUnits.Select(i => i.Clone()).ToArray();

					newPlaceholderCitationsTextUnits.Add(newPlaceHolderCitation);
				}
			}

			bibliographyCitation.PlaceholderCitations = newPlaceholderCitationsTextUnits.ToArray();
		}
	}
}
