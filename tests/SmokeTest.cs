using Xunit;
public class SmokeTest : GameTest
{
	[Fact]
	public void Starts()
	{
		ToMenu();
		Assert.True(IsOpen("CharacterPanel"));
	}
}
