/*
 * Checks the unlock sentence built for a consecutive-days goal and its count. Also checks the
 * capitalizing helper, whose results end in a space and keep leading and doubled spaces.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void UnlockTextNamesTheGoalWithItsCount()
	{
		Assert.Equal("Play 3 Consecutive days", UnlockDiscription.GetUnlockDis(true, PlayerData.UnlockType.Unlock_with_X_consecutive_days, 3));
	}

	[Fact]
	public void SentenceGetsCapitalWordsAnewEachCallAndKeepsItsSpaces()
	{
		Play.Fresh();
		UpperCaseSentence upper = new GameObject("Upper").AddComponent<UpperCaseSentence>();
		Assert.Equal("Alex Example ", upper.FirstLetterUpperCaseSentence("alex example"));
		Assert.Equal(" Ride  on ", upper.FirstLetterUpperCaseSentence(" ride  on"));
	}
}
