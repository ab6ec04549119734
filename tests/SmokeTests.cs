using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void Guest_reaches_the_main_menu()
    {
        SignIn();
        CloseNotice();
        string screen = Screen;
        Assert.Contains("3000", screen);
        Assert.Empty(Host.Errors);
    }
}
