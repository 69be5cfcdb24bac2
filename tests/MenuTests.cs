// The welcome screen and the menu.
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void WelcomeScreenIsLandscapeAndRequestsAnInterstitial()
    {
        Screen.orientation = ScreenOrientation.Unknown;
        Play.Start("WelcomeScene");
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.False(Screen.autorotateToPortrait);
        Assert.Contains("ad: interstitial requested", Play.Said);
    }

    [Fact]
    public void PlayOpensTheMenuOnItsFirstPanelUnlessPaused()
    {
        Play.Start("WelcomeScene");
        // With the stoped flag set, clicking Play must leave the welcome scene loaded, so the
        // pause check happens before any level change.
        MyDefine.stoped = true;
        Play.Run("click ButtonPlay");
        Assert.Equal("WelcomeScene", Application.loadedLevelName);

        MyDefine.stoped = false;
        // Both values are set away from their reset state so the test can show that Play clears
        // the load flag and still opens MainPanel even though panelID is 2.
        MyDefine.isLoadSavedGame = true;
        MyDefine.panelID = 2;
        Play.Run("click ButtonPlay");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.False(MyDefine.isLoadSavedGame);
        Assert.True(Play.Has("MainPanel(Clone)"));
    }

    [Fact]
    public void ExitDialogOpensClosesAndQuits()
    {
        Play.Start("WelcomeScene");
        Play.Run("click ButtonExit");
        Assert.True(Play.Has("ExitPanel(Clone)"));
        // While the dialog is open the Exit button stays disabled, so it cannot open a second
        // dialog; opening it also shows the interstitial.
        Assert.False(Play.Get<UIButton>("ButtonExit").isEnabled);
        Assert.Contains("ad: interstitial shown", Play.Said);

        Play.Run("click ButtonNo");
        Assert.False(Play.Has("ExitPanel(Clone)"));
        Assert.True(Play.Get<UIButton>("ButtonExit").isEnabled);

        // Escape opens the same dialog as the Exit button, and Yes sets the player's quit flag.
        Play.Run("key Escape");
        Assert.True(Play.Has("ExitPanel(Clone)"));
        Play.Run("click ButtonYes");
        Assert.True(Player.quit);
    }

    [Fact]
    public void HighScoreLabelShowsTheSavedHighScore()
    {
        // The callback runs after Play.Start has cleared PlayerPrefs and before the scene loads,
        // so the score it stores is the one the label reads; the key must keep the spelling
        // HightestScore.
        Play.Start("WelcomeScene", () => PlayerPrefs.SetInt("HightestScore", 4321));
        Assert.Equal("4321", Play.Get<UILabel>("HightestScore").text);
    }

    [Fact]
    public void MenuShowsTheBannerAndEscapeGoesBackToWelcome()
    {
        Play.Start("menu");
        Assert.Contains("ad: banner shown", Play.Said);
        Play.Run("key Escape");
        Assert.Equal("WelcomeScene", Application.loadedLevelName);
        // The interstitial after returning to the welcome scene is delayed: it has not appeared at
        // 1.1 s but has by 1.3 s.
        Play.Run("wait 1.1");
        Assert.DoesNotContain("ad: interstitial shown", Play.Said);
        Play.Run("wait 0.2");
        Assert.Contains("ad: interstitial shown", Play.Said);
    }

    [Fact]
    public void RankButtonsSlideTheirPanelInOverTwentyFrames()
    {
        Play.Start("menu");
        Play.Run("click ButtonRank1");
        // The map panel starts 760 units to the right and reaches 0 by 0.38 s.
        Assert.Equal(760, GameObject.Find("MapPanel(Clone)").transform.localPosition.x);
        Play.Run("wait 0.38");
        Assert.Equal(0, GameObject.Find("MapPanel(Clone)").transform.localPosition.x);
        // MainPanel is destroyed only on the step after the slide ends, at 0.4 s, which is twenty
        // steps of 0.02 s.
        Assert.True(Play.Has("MainPanel(Clone)"));
        Play.Run("wait 0.02");
        Assert.False(Play.Has("MainPanel(Clone)"));

        // The second rank button replaces whichever panel is showing, here the map panel, with the
        // card panel.
        Play.Run("click ButtonRank2", "wait 0.4");
        Assert.True(Play.Has("CardPanel(Clone)"));
        Assert.False(Play.Has("MapPanel(Clone)"));
    }

    [Fact]
    public void SoundButtonTogglesTheVolumeOfTheMenuButtons()
    {
        Play.Start("menu");
        Play.Run("wait 0.02");
        Assert.Equal("TankUI_56", Play.Get<UISprite>("Background").spriteName);
        // The first click mutes (volumn 0) and swaps the background sprite from TankUI_56 to
        // TankUI_77; a second click restores volume 1.
        Play.Run("click ButtonSound");
        Assert.Equal(0, MyDefine.volumn);
        Assert.Equal("TankUI_77", Play.Get<UISprite>("Background").spriteName);
        // The new volume is pushed to the other menu buttons' click sounds as well as the sound
        // button's own.
        Assert.Equal(0, Play.Get<UIButtonSound>("ButtonRate").volume);
        Play.Run("click ButtonSound");
        Assert.Equal(1, MyDefine.volumn);
        Assert.Equal(1, Play.Get<UIButtonSound>("ButtonSetting").volume);
    }

    [Fact]
    public void RankCardShowsStarsAndTanksForTheHighScore()
    {
        // A high score of 20000 lights stars 1 to 3 and no big star, and gives Tank1 its sprite.
        Play.Start("menu", () => PlayerPrefs.SetInt("HightestScore", 20000));
        Play.Run("click ButtonRank2", "wait 0.5");
        Assert.True(Play.Get<UISprite>("Start3").enabled);
        Assert.False(Play.Get<UISprite>("Start4").enabled);
        Assert.False(Play.Get<UISprite>("StartBig1").enabled);
        Assert.Equal("TankUI_127", Play.Get<UISprite>("Tank1").spriteName);
    }

    [Fact]
    public void MapChoiceSelectsMapOne()
    {
        Play.Start("menu");
        // The map panel must finish sliding in, after 0.5 s, before its Map1 button is clicked.
        Play.Run("click ButtonRank1", "wait 0.5", "click ButtonMap1");
        Assert.Equal(1, MyDefine.levelID);
        Assert.True(Play.Get<UISprite>("Select").enabled);
        Assert.StartsWith("Map One", Play.Get<UILabel>("LabelMap").text);
    }

    [Fact]
    public void RateOpensTheStoreAddress()
    {
        Play.Start("menu");
        Play.Run("click ButtonRate");
        // Only the prefix of the printed store command is checked, so the app id after it can
        // change.
        Assert.Contains("open https://play.google.com/store/apps/details?id=", Play.Said);
    }
}
