using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using ZenlaNia.Resources;

namespace ZenlaNia.Tests.Resources
{
	public class ResourcesTests
	{
		[Fact]
		public void EveryStringLoadsAndFormatsWithItsPlaceholders()
		{
			var args = Enumerable.Range(0, 10).Select(i => (object)("a" + i)).ToArray();
			var properties = typeof(Strings).Assembly.GetTypes()
				.SelectMany(type => type.GetProperties(BindingFlags.Public | BindingFlags.Static))
				.Where(property => property.PropertyType == typeof(string))
				// Code and RTF templates are written out as they are, never formatted.
				.Where(property => property.DeclaringType != typeof(CodeResources))
				.ToList();

			Assert.True(properties.Count > 4000);
			foreach (var property in properties)
			{
				var text = (string)property.GetValue(null);
				Assert.True(text != null, property.DeclaringType.Name + "." + property.Name);
				// A malformed or out-of-range placeholder throws FormatException.
				var exception = Record.Exception(() => string.Format(CultureInfo.InvariantCulture, text, args));
				Assert.True(exception == null, property.DeclaringType.Name + "." + property.Name + ": " + text);
			}
		}

		[Fact]
		public void FormattedStringsCarryTheArgumentsCallersPass()
		{
			Assert.Equal("Delete 3 references?", Strings.ConfirmationDialog_DeleteReferences_Question(3));
			Assert.Contains("x.txt", string.Format(Strings.LinkedResourceCopyToCloudFileNotFound, "x.txt"));
		}

		[Fact]
		public void GetEnumNameNamesEachSetFlagAndKeepsUnknownNames()
		{
			Assert.Equal("ReadOnly, Hidden", ResourceHelper.GetEnumName(FileAttributes.ReadOnly | FileAttributes.Hidden));
			Assert.Equal("Monday", ResourceHelper.GetEnumName(DayOfWeek.Monday));
		}

		[Fact]
		public void TemplateUseCaseNameJoinsChildAndParentLabels()
		{
			var book = ResourceHelper.GetTemplateUseCaseNameLocalized("Book", "None");
			var contribution = ResourceHelper.GetTemplateUseCaseNameLocalized("Contribution", "CollectedWorks");

			Assert.Equal(ReferenceTypeLabels.ResourceManager.GetString("Book"), book);
			Assert.Equal(ReferenceTypeLabels.ResourceManager.GetString("Contribution") + " in " + ReferenceTypeLabels.ResourceManager.GetString("CollectedWorks"), contribution);
		}
	}
}
