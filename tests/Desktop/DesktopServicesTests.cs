/*
 * Checks that protected bytes differ from the token's UTF-8 text and that unprotecting them for
 * the same user restores the token.
 */
using Xunit;

namespace ZenlaNia.Tests.Desktop
{
	public class DesktopServicesTests
	{
		[Fact]
		public void DataIsProtectedForTheCurrentUserAndUnprotectedAgain()
		{
			var service = new DataProtectionService();

			var forUser = service.ProtectForCurrentUser("access-token");
			Assert.NotEqual("access-token", System.Text.Encoding.UTF8.GetString(forUser));
			Assert.Equal("access-token", service.UnprotectForCurrentUser(forUser));
		}
	}
}
