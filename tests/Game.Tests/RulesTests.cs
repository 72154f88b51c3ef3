using Xunit;

public class RulesTests
{
	[Fact]
	public void UnlockTextNamesTheGoalWithItsCount()
	{
		// The count goes between the fixed words of the goal.
		Assert.Equal("Play 3 Consecutive days", UnlockDiscription.GetUnlockDis(true, PlayerData.UnlockType.Unlock_with_X_consecutive_days, 3));
	}
}
