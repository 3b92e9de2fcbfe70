/*
 * Checks the first withdraw tier's ticket cost and unlock rule without starting the game. The cost
 * is 40 at zero uses and 250 at three, seven uses remain before it unlocks, and SetPayLevel(12)
 * unlocks tiers 0 and 2 but not tier 3.
 */
using Xunit;

public class WithdrawWayTests
{
    [Fact]
    public void TierOneCostRisesWithUseAndUnlocksTheNextAfterTen()
    {
        using var play = new Play(start: false);
        var one = WithdrawWay.NewWithdrawWayConfigs[0];
        Assert.Equal(40, one.GetTargetNeedTicket());
        one.withdrawNum = 3;
        Assert.Equal(250, one.GetTargetNeedTicket());
        Assert.False(one.IsUnlockNext(out int left));
        Assert.Equal(7, left);
        WithdrawWay.SetPayLevel(12);
        Assert.True(one.IsUnlockNext(out _));
        Assert.True(WithdrawWay.NewWithdrawWayConfigs[2].IsUnlockNext(out _));
        Assert.False(WithdrawWay.NewWithdrawWayConfigs[3].IsUnlockNext(out _));
    }
}
