/*
 * Checks KnowledgeItemUtility's non-public CheckPagePlausibility, called through reflection with
 * no form and no prompt, on quotations of pages 12 to 15 in a book. One book has no page count and
 * must not be flagged; the other has a page count of 10 and must be. Each test opens its own
 * project through the shared engine helper and closes it at the end.
 */
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Tests.Engine;

namespace ZenlaNia.Tests.Shell
{
	/// <summary>
	/// KnowledgeItemUtility.CheckPagePlausibility without asking the user, as the PDF preview uses it to find quotations
	/// whose pages can anchor a new one: true means the pages are implausible.
	/// </summary>
	public class KnowledgeItemTests
	{
		static bool CheckPagePlausibilityWithoutAsking(KnowledgeItem knowledgeItem)
		{
			// The overload is picked by exact parameter types, the last being a bool passed by
			// reference.
			var method = typeof(KnowledgeItemUtility).GetMethod("CheckPagePlausibility", BindingFlags.Static | BindingFlags.NonPublic, null,
				new[] { typeof(KnowledgeItem), typeof(Form), typeof(bool), typeof(bool).MakeByRefType() }, null);
			// Passes null for the form and false for the plain bool; the by-ref bool's result is
			// written back into the argument array and not read.
			return (bool)method.Invoke(null, new object[] { knowledgeItem, null, false, null });
		}

		[Fact]
		public async Task QuotationOfABookWithoutPageCountIsNotImplausible()
		{
			var project = await ReferenceDataTests.CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			// A Book has no PageRange core field, so the check cannot lean on a page range of the
			// reference itself.
			Assert.False(reference.HasCoreField(ReferenceTypeCoreFieldId.PageRange));
			var quotation = reference.Quotations.Add(new KnowledgeItem(reference, QuotationType.DirectQuotation) { Text = "The waves rise at night.", PageRange = (PageRange)"12-15" });

			// With no page count to compare against, pages 12-15 are not reported as implausible.
			Assert.False(CheckPagePlausibilityWithoutAsking(quotation));
			project.Close();
		}

		[Fact]
		public async Task QuotationBeyondTheBooksPageCountIsImplausible()
		{
			var project = await ReferenceDataTests.CreateAndOpenAsync();
			var reference = project.References.Add(ReferenceType.Book, "Deep Water");
			reference.PageCount = (PageCount)"10";
			var quotation = reference.Quotations.Add(new KnowledgeItem(reference, QuotationType.DirectQuotation) { Text = "The waves rise at night.", PageRange = (PageRange)"12-15" });

			// Pages 12-15 end past the page count of 10, so the check must report them as
			// implausible.
			Assert.True(CheckPagePlausibilityWithoutAsking(quotation));
			project.Close();
		}
	}
}
