using Xunit;

namespace MivaLin.Tests
{
	public class CustomerTests
	{
		[Fact]
		public void SignInWithoutOrderAsksForTheCart()
		{
			using var app = new App();
			Assert.Equal("ScanCartActivity", app.Screen);
			Assert.Single(app.Server.State.Users);
		}
	}
}
