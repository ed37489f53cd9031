/*
 * Contexts in which a reference is chosen, such as assigning a location, quotation or task to it.
 */
using System.Diagnostics.CodeAnalysis;
using Infragistics.Win.UltraWinSchedule;


namespace ZenlaNia.Citavi.Shell
{
	public enum ChooseReferenceContext
	{
		AssignEntityLinkToReference,
		AssignLocationToReference,
		AssignPastedQuotationsToReference,
		AssignPastedTasksToReference,
		AssignQuotationToReference,
		/// <summary>
		/// The explicit 6 leaves value 5 unnamed, so AssignReferenceToPlaceholder becomes 7.
		/// </summary>
		AssignTaskToReference = 6,
		AssignReferenceToPlaceholder
	}
}
