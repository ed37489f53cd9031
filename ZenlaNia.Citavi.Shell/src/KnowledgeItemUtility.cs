/*
 * Checks whether a quotation's page numbers fit its reference, and can ask the user to confirm
 * pages that do not. When the reference type has a page range core field, the quotation is
 * compared against that range; otherwise it is compared against the reference's page count, for
 * Arabic numerals only. With askUser false, the result means "implausible". With askUser true, it
 * means "proceed", and it is false only when the user cancels a warning, which also sets
 * messageBoxShown. The first overload always asks.
 */
namespace ZenlaNia.Citavi.Shell
{
	public static class KnowledgeItemUtility
	{
		internal static bool CheckPagePlausibility(this KnowledgeItem knowledgeItem, System.Windows.Forms.Form dialogOwner, out bool messageBoxShown)
		{
			return CheckPagePlausibility(knowledgeItem, dialogOwner, true, out messageBoxShown);
		}

		internal static bool CheckPagePlausibility(this KnowledgeItem knowledgeItem, System.Windows.Forms.Form dialogOwner, bool askUser, out bool messageBoxShown)
		{
			bool pageRangePlausibilityFailed = false, pageCountPlausibilityFailed = false;
			messageBoxShown = false;

			// Without a reference or a quotation start page there is nothing to compare, so the
			// method returns true to proceed, or false (not implausible) with askUser false.
			if (knowledgeItem.Reference is object &&
				knowledgeItem.PageRange.StartPage.Number.HasValue)
			{
				if (knowledgeItem.Reference.HasCoreField(ReferenceTypeCoreFieldId.PageRange))
				{
					// The numbers are compared only when both ranges share the numeral system and
					// numbering type; otherwise no failure is flagged.
					if (knowledgeItem.Reference.PageRange.StartPage.Number.HasValue &&
						knowledgeItem.PageRange.NumeralSystem == knowledgeItem.Reference.PageRange.NumeralSystem &&
						knowledgeItem.PageRange.NumberingType == knowledgeItem.Reference.PageRange.NumberingType)
					{
						// Example: reference pages 10–20. Quotation page 8 fails because it falls
						// before the start, 15–22 fails because its end passes 20, and 12–18
						// passes. If the reference has no end page, only the start check applies.
						pageRangePlausibilityFailed =
							knowledgeItem.PageRange.StartPage.Number.Value < knowledgeItem.Reference.PageRange.StartPage.Number.Value ||
							knowledgeItem.PageRange.StartPage.Number.HasValue &&
							knowledgeItem.Reference.PageRange.EndPage.Number.HasValue &&
							knowledgeItem.PageRange.StartPage.Number.Value > knowledgeItem.Reference.PageRange.EndPage.Number.Value ||
							knowledgeItem.PageRange.EndPage.Number.HasValue &&
							knowledgeItem.Reference.PageRange.EndPage.Number.HasValue &&
							knowledgeItem.PageRange.EndPage.Number.Value > knowledgeItem.Reference.PageRange.EndPage.Number.Value;
					}

					// This returns even when the comparison above was skipped, giving false.
					if (!askUser)
						return pageRangePlausibilityFailed;
				}
				else
				{
					if (knowledgeItem.Reference.PageCount.Count.HasValue &&
						knowledgeItem.PageRange.NumeralSystem == NumeralSystem.Arabic)
					{
						// Example: page count 200. Quotation 195–205 fails because its end exceeds
						// the count; page 150 alone passes.
						pageCountPlausibilityFailed =
							knowledgeItem.PageRange.StartPage.Number.Value > knowledgeItem.Reference.PageCount.Count.Value ||
							knowledgeItem.PageRange.EndPage.Number.HasValue &&
							knowledgeItem.PageRange.EndPage.Number.Value > knowledgeItem.Reference.PageCount.Count.Value;

						if (!askUser)
							return pageCountPlausibilityFailed;
					}
				}
			}

			if (pageRangePlausibilityFailed)
			{
				var text = string.Format(Resources.Strings.QuotationPageRangePlausibility, knowledgeItem.PageRange, knowledgeItem.Reference.PageRange);
				// On OK, control falls through to return true, so the user can accept the pages;
				// messageBoxShown is set only on Cancel.
				if (System.Windows.Forms.MessageBox.Show(dialogOwner, text, dialogOwner.ProductName, System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
				{
					messageBoxShown = true;
					return false;
				}
			}
			else if (pageCountPlausibilityFailed)
			{
				// Same confirmation flow as above, but the message shows the reference's page
				// count instead of its range.
				var text = string.Format(Resources.Strings.QuotationPageCountPlausibility, knowledgeItem.PageRange, knowledgeItem.Reference.PageCount);
				if (System.Windows.Forms.MessageBox.Show(dialogOwner, text, dialogOwner.ProductName, System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
				{
					messageBoxShown = true;
					return false;
				}
			}

			// With askUser false, no check failed when the method gets here.
			return askUser;
		}
	}
}
