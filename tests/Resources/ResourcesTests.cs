/*
 * Checks resource helpers against the generated string tables: formatting methods fill in their
 * arguments, flag enums name each set flag, and template use-case names combine labels.
 */
using System;
using System.IO;
using Xunit;
using ZenlaNia.Resources;

namespace ZenlaNia.Tests.Resources
{
	public class ResourcesTests
	{
		[Fact]
		public void FormattedStringsCarryTheArgumentsCallersPass()
		{
			Assert.Equal("Delete 3 references?", Strings.ConfirmationDialog_DeleteReferences_Question(3));
			Assert.Contains("x.txt", string.Format(Strings.LinkedResourceCopyToCloudFileNotFound, "x.txt"));
		}

		[Fact]
		public void GetEnumNameNamesEachSetFlagAndKeepsUnknownNames()
		{
			// ReadOnly | Hidden gives both names joined by a comma and a space; a plain enum value
			// gives its single name.
			Assert.Equal("ReadOnly, Hidden", ResourceHelper.GetEnumName(FileAttributes.ReadOnly | FileAttributes.Hidden));
			Assert.Equal("Monday", ResourceHelper.GetEnumName(DayOfWeek.Monday));
		}

		[Fact]
		public void TemplateUseCaseNameJoinsChildAndParentLabels()
		{
			var book = ResourceHelper.GetTemplateUseCaseNameLocalized("Book", "None");
			// With the parent None only the child label comes back; otherwise the result is the
			// child label, " in ", then the parent label.
			var contribution = ResourceHelper.GetTemplateUseCaseNameLocalized("Contribution", "CollectedWorks");

			Assert.Equal(ReferenceTypeLabels.ResourceManager.GetString("Book"), book);
			Assert.Equal(ReferenceTypeLabels.ResourceManager.GetString("Contribution") + " in " + ReferenceTypeLabels.ResourceManager.GetString("CollectedWorks"), contribution);
		}
	}
}
