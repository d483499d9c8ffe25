using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>The rules that the jobs rest on, grouped by class, each path once.</summary>
public class ScoreManagerRules
{
	[Fact]
	public void GetTimeStringPadsMinutesAndSecondsBelowTen ()
	{
		ScoreManager score = new GameObject ("score").AddComponent<ScoreManager> ();
		Assert.Equal ("02:05", score.GetTimeString (125));
		Assert.Equal ("01:30", score.GetTimeString (90));
		Assert.Equal ("10:05", score.GetTimeString (605));
		Assert.Equal ("12:34", score.GetTimeString (754));
	}
}
