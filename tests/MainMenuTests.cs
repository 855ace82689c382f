using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void AboutBringsInItsPanelAfterThePressAnimationAndBackReturns()
    {
        Start("MainMenu");
        Assert.True(AutoSpriteControlBase.PressControl("About"));
        Frames(5);
        Assert.True(Obj("ALLMenu").activeSelf);
        Frames(25);
        Assert.False(Obj("ALLMenu").activeSelf);
        Assert.True(Obj("AboutPanel").activeSelf);
        Assert.Equal(RoleProp.AboutStr, Text("AboutText"));
        Press("AboutBack");
        Assert.False(Obj("AboutPanel").activeSelf);
        Assert.True(Obj("ALLMenu").activeSelf);
        NoErrors();
    }
}
