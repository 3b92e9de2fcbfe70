/*
 * Checks that a fresh Play opens on the home screen at level 1 with zero gold and zero HBMoney,
 * shows the login button, and that the find-differences controller holds six differentBut
 * children.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void StartReachesTheHomeScreenWithTheLoginPanel()
    {
        using var play = new Play();
        string screen = play.Show();
        Assert.Contains("HomeMainPlane(Clone)/levelGrade_text \"第1关\"", screen);
        Assert.Contains("HomeMainPlane(Clone)/glod_text \"0\"", screen);
        Assert.Contains("HomeMainPlane(Clone)/hbMoney_text \"0\"", screen);
        Assert.Contains("WXLoginPlane(Clone)/login_button [button]", screen);
        Assert.Equal(6, FindDifferentCoreCtr.Ins.GetComponentsInChildren<differentBut>().Length);
    }
}
