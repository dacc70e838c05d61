/*
 * Checks static helpers of ServerWebAccessMain: how codes are classed as fatal, pass-through or
 * error, how seconds are formatted, and the server clock that advances as engine frames run.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ServerWebAccessMainTests
	{
		[Theory]
		[InlineData(-1, true)]
		[InlineData(0, false)]
		[InlineData(99, false)]
		[InlineData(100, true)]
		[InlineData(9999, true)]
		[InlineData(10000, false)]
		public void FatalCodesAreNegativeOrFrom100To9999(int code, bool fatal)
		{
			Assert.Equal(fatal, ServerWebAccessMain.IsFatalErrorCode(code));
		}

		[Fact]
		public void OnlyMinus4PassesThroughAndOnlyZeroIsNoError()
		{
			Assert.True(ServerWebAccessMain.IsThroughErrorCode(-4));
			Assert.False(ServerWebAccessMain.IsThroughErrorCode(ServerConst.UNKNOWN_CODE));
			Assert.False(ServerWebAccessMain.IsErrorErrorCode(ServerConst.COMPLETE_CODE));
			Assert.True(ServerWebAccessMain.IsErrorErrorCode(-4));
		}

		[Fact]
		public void TimeStringsDoNotWrapHoursButShowDays()
		{
			// 90061 s is 25 h 1 min 1 s; hours run past 24 instead of wrapping.
			Assert.Equal("25:01:01", ServerWebAccessMain.GetStringFromSecond(90061));
			Assert.Equal("00:00:59", ServerWebAccessMain.GetStringFromSecondToDay(59));
		}

		[Fact]
		public void ServerClockAdvancesWithTheFramesAndRemainingTimeStopsAtZero()
		{
			TestSetup.Start("Empty");
			Engine.RunUntil(() => Application.loadedLevelName == "Empty", 30);
			ServerWebAccessMain.ServerTime = 1000;
			// From ServerTime 1000, 61 frames later the clock reads 1002. 1010 is then 8 s away;
			// 900 is already past, so remaining time clamps to 0 while the signed difference is
			// -102.
			Engine.RunUntil(() => false, 61);
			Assert.Equal(1002, ServerWebAccessMain.CurrentTime);
			Assert.Equal(8, ServerWebAccessMain.GetSecondsRemaining(1010));
			Assert.Equal(0, ServerWebAccessMain.GetSecondsRemaining(900));
			Assert.Equal(-102, ServerWebAccessMain.GetSecondsFromCurrent(900));
		}
	}
}
