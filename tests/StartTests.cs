using Xunit;

namespace Tests
{
	public class StartTests
	{
		// Job 1: the logo fades, GM moves to PageLoading, which shows the sign-in buttons.
		[Fact]
		public void LogoFadesIntoLoadingWithSignInButtons()
		{
			using (var run = new GameRun())
			{
				// The logo needs five seconds to give way to PageLoading.
				run.Play("show\nwait 5\nshow\n");
				Assert.Equal("PageLogo", run.Shown(0)[0]);
				var shown = run.Shown(1);
				Assert.Equal("PageLoading", shown[0]);
				Assert.Contains("PageLoading/PageLogin/01_Button_Login_01 [button]", shown);
				// Before sign-in only Login shows, not Play.
				Assert.DoesNotContain("PageLoading/PageLogin/01_Button_Play_01 [button]", shown);
				Assert.DoesNotContain("Exception", run.Errors);
			}
		}
	}
}
