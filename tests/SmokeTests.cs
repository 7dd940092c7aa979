using UnityEngine.SceneManagement;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void SplashStarts()
	{
		Load("splash");
		Step();
		Assert.Equal("splash", SceneManager.GetActiveScene().name);
	}
}
