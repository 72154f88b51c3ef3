using Xunit;

public class RulesTests
{
	[Fact]
	public void UnlockTextNamesTheGoalWithItsCount()
	{
		Assert.Equal("Play 3 Consecutive days", UnlockDiscription.GetUnlockDis(true, PlayerData.UnlockType.Unlock_with_X_consecutive_days, 3));
		Assert.Equal("Do 4 Perfect Runs  ", UnlockDiscription.GetUnlockDis(true, PlayerData.UnlockType.Perfect_Levels_X_Times, 4));
		Assert.Equal("Do 4 Perfect Runs ", UnlockDiscription.GetUnlockDis(false, PlayerData.UnlockType.Perfect_Levels_X_Times, 4));
	}
}
