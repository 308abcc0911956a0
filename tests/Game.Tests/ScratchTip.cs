using Xunit;
public class ScratchTipTests
{
	[Fact]
	public void Tip()
	{
		MapTests.StartWithProfile(5);
		System.IO.File.WriteAllText("/tmp/i5/tip", GameStart.Run("screen") + string.Join("\n", UnityEngine.Engine.Errors));
	}
}
