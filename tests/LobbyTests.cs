/*
 * Launches the lobby with chosen saved preferences and checks what it shows, saves and prints. It
 * covers the coin balance and best score, the music, effect and vibration settings, sign-in and
 * leaderboard calls, links, popups, and the choice of mode and word length. Some tests play a run
 * through Play, EndRun and GoHome to see what the lobby offers on return. Printed text comes from
 * the stubs for the phone, the social service and the video ads, so each expected string is one of
 * their messages.
 */
using Xunit;

public class LobbyTests
{
    [Fact]
    public void Launch_FirstTimeSavesDefaultsPlaysMusicAndSplitsTheWordFileByLength()
    {
        using Session s = new Session(testWords: false);
        // A first launch with nothing saved shows and saves 250 coins and a best score of 0.
        Assert.Equal("250", s.Text("totalCoinsText"));
        Assert.Equal("250", s.Pref("totalCoins"));
        Assert.Equal("0", s.Text("highScore"));
        Assert.Contains("(playing)", s.Line("music"));
        Assert.Contains("4 100 5 100 6 100 7 100", s.Log);
        s.Do("OnSettingsClick_Func");
        foreach (string toggle in new[] { "musicToggle", "sfxToggle", "vibrationToggle" })
            Assert.Equal(toggle + " (enableImage)", s.Line(toggle));
    }

    [Fact]
    public void Launch_ShowsSavedSettingsAndScoreAndClampsANegativeBalance()
    {
        using Session s = new Session("soundersz=0 soundint=0 vibratersz=0 bestscores=12 totalCoins=-5");
        Assert.Equal("0", s.Text("totalCoinsText"));
        Assert.Equal("0", s.Pref("totalCoins"));
        Assert.Equal("12", s.Text("highScore"));
        Assert.Equal("music", s.Line("music"));
        Assert.Equal("click (muted)", s.Line("click"));
        s.Do("OnSettingsClick_Func");
        foreach (string toggle in new[] { "musicToggle", "sfxToggle", "vibrationToggle" })
            Assert.Equal(toggle + " (disableImage)", s.Line(toggle));
    }

    [Fact]
    public void StarterPack_IsOfferedOnceARunBelowTwentyCoinsUnlessBought()
    {
        // Nineteen coins, one under the limit, open the starter pack at launch; after a run and a
        // return home it stays shut within the same session.
        using (Session s = new Session("totalCoins=19"))
        {
            Assert.True(s.Shown("starterPackPopup"));
            s.Do("DisablePopups_Func");
            s.Play("spelling");
            s.EndRun();
            s.GoHome();
            Assert.Equal("19", s.Text("totalCoinsText"));
            Assert.False(s.Shown("starterPackPopup"));
        }
        // Twenty coins are not below the limit, and a bought pack (starterPack=1) keeps the popup
        // shut even at 5 coins.
        using (Session s = new Session("totalCoins=20"))
            Assert.False(s.Shown("starterPackPopup"));
        using (Session s = new Session("totalCoins=5 starterPack=1"))
            Assert.False(s.Shown("starterPackPopup"));
    }

    [Fact]
    public void Prompts_RemoveAdsAfterTwentyFiveWinsAndRateUsAfterTwentySeven()
    {
        using Session s = new Session();
        // A run of 25 wins brings the remove-ads prompt but not rate-us; a later run of 27 brings
        // rate-us instead.
        foreach (int wins in new[] { 25, 27 })
        {
            s.Play("spelling");
            for (int i = 0; i < wins; i++)
                s.WinPlant();
            s.EndRun();
            s.GoHome();
            Assert.Equal(wins == 25, s.Shown("removeADPopup"));
            Assert.Equal(wins == 27, s.Shown("rateUsPopup"));
        }
    }

    [Fact]
    public void Settings_OpensAndClosesThePopup()
    {
        using Session s = new Session();
        s.Do("OnSettingsClick_Func");
        Assert.True(s.Shown("settingsPopup"));
        s.Do("OnSettingsClick_Func");
        Assert.False(s.Shown("settingsPopup"));
    }

    [Fact]
    public void Toggles_SwitchMusicEffectsAndVibrationAndSaveThem()
    {
        using Session s = new Session();
        s.Do("OnSettingsClick_Func");
        // Two calls turn music off and then on again: it stops and saves 0, then plays and saves
        // 1.
        s.Do("MusicToggleClick_Func 1");
        Assert.Equal("music", s.Line("music"));
        Assert.Equal("0", s.Pref("soundersz"));
        Assert.Equal("musicToggle (disableImage)", s.Line("musicToggle"));
        s.Do("MusicToggleClick_Func 1");
        Assert.Contains("(playing)", s.Line("music"));
        Assert.Equal("1", s.Pref("soundersz"));
        // Effects work the same way under soundint, muting and then unmuting the click sound.
        s.Do("SFXToggleClick_Func 1");
        Assert.Contains("(muted)", s.Line("click"));
        Assert.Equal("0", s.Pref("soundint"));
        s.Do("SFXToggleClick_Func 1");
        Assert.DoesNotContain("(muted)", s.Line("click"));
        // Turning vibration off saves 0 under vibratersz and shows the disable image.
        s.Do("VibrationToggleClick_Func 1");
        Assert.Equal("0", s.Pref("vibratersz"));
        Assert.Equal("vibrationToggle (disableImage)", s.Line("vibrationToggle"));
    }

    [Fact]
    public void Leaderboard_SignsInAndReportsTheBestScore()
    {
        using Session s = new Session("bestscores=7");
        s.Do("OnLeaderBoardClick_Func");
        // Sign-in comes first; then the saved best of 7 is reported, and the board is shown with
        // it.
        Assert.Equal("(signed in)\n(score 7 reported to LEADERBOARD_ID)\n(leaderboard shown: LEADERBOARD_ID 7)\n", s.Printed);
    }

    [Fact]
    public void Achievements_ReportTheBandThatHoldsTheBestScore()
    {
        using Session s = new Session("bestscores=120");
        s.Do("OnAchievementClick_Func");
        Assert.Equal("(signed in)\n(achievement ACHIEVEMENT_GRADUATE_ID reported at 100%)\n(achievements shown: ACHIEVEMENT_GRADUATE_ID 100%)\n", s.Printed);
    }

    [Fact]
    public void LogIn_SignsIn()
    {
        using Session s = new Session();
        s.Do("LogIn");
        Assert.Equal("(signed in)\n", s.Printed);
    }

    [Fact]
    public void Links_OpenEachPage()
    {
        using Session s = new Session();
        string[] links = { "FacebookLike_Func", "InstaLike_Func", "TwitterLike_Func", "ContactUS_Func" };
        string[] pages = { "facebook.com/", "instagram.com/", "twitter.com/", "/contact" };
        // Each link opens an https page; the pattern skips the host prefix and checks only the
        // part that names the page.
        for (int i = 0; i < links.Length; i++)
        {
            s.Do(links[i]);
            Assert.Matches("^\\(opens the link https://[^ ]*" + pages[i], s.Printed);
        }
    }

    [Fact]
    public void RateUs_StarsSetTheRatingAndOnlyFiveStarsOpenTheStorePage()
    {
        using Session s = new Session();
        s.Do("RateUs_Func 0");
        Assert.True(s.Shown("rateUsPopup"));
        // Stars count from 0, so stars1 sets two stars, and the next star, stars2, shows alpha 0.
        s.Do("click stars1");
        Assert.Equal("2 Star", s.Text("rateText"));
        Assert.Equal("stars1 [press]", s.Line("stars1"));
        Assert.Equal("stars2 (alpha 0.0) [press]", s.Line("stars2"));
        // With two stars, submitting opens an empty link and saves neverAsk as true.
        s.Do("RateUs_Func 3");
        Assert.Equal("(opens the link )\n", s.Printed);
        Assert.Equal("true", s.Pref("neverAsk"));
        // stars4 is the fifth star, so submitting now opens the store page.
        s.Do("click stars4");
        s.Do("RateUs_Func 3");
        Assert.StartsWith("(opens the link https://play.google.com/store/apps/details?id=", s.Printed);
        s.Do("RateUs_Func 1");
        Assert.False(s.Shown("rateUsPopup"));
    }

    [Fact]
    public void Quit_EscapeOpensThePopupThatClosesOrQuits()
    {
        using Session s = new Session();
        // The key command holds Escape for the host, which opens the quit popup; argument 0 closes
        // it and 1 quits.
        s.Do("key escape");
        Assert.True(s.Shown("QuitPopup"));
        s.Do("quitPopUP_func 0");
        Assert.False(s.Shown("QuitPopup"));
        s.Do("key escape");
        s.Do("quitPopUP_func 1");
        Assert.Equal("(the app quits)\n", s.Printed);
    }

    [Fact]
    public void Store_OpensAndClosesThePopup()
    {
        using Session s = new Session();
        s.Do("StorePopup_Func");
        Assert.True(s.Shown("storePopup"));
        s.Do("StorePopup_Func");
        Assert.False(s.Shown("storePopup"));
    }

    [Fact]
    public void Rewards_CreditCoinsOnCloseAndShowTheRemoveAdsAndUnsuccessfulPopups()
    {
        using Session s = new Session();
        // The 100 won is shown at once but is added to the 250 only when the popup closes, giving
        // 350, which is saved.
        s.Do("RewardPopup_Func 100");
        Assert.Equal("100", s.Text("winAmount"));
        Assert.Equal("250", s.Text("totalCoinsText"));
        s.Do("CloserewardPopUp_Funcc");
        Assert.False(s.Shown("rewardPopup"));
        Assert.Equal("350", s.Text("totalCoinsText"));
        Assert.Equal("350", s.Pref("totalCoins"));
        // An amount of 2000 shows the remove-ads success popup in place of the reward popup.
        s.Do("RewardPopup_Func 2000");
        Assert.True(s.Shown("removeAdSuccessfulPopup"));
        Assert.False(s.Shown("rewardPopup"));
        s.Do("Unscuccessful_Func 0");
        Assert.True(s.Shown("unscuccessfulPopup"));
        s.Do("Unscuccessful_Func 1");
        Assert.False(s.Shown("unscuccessfulPopup"));
    }

    [Fact]
    public void Video_GrantsTwentyCoins()
    {
        using Session s = new Session();
        // The video stub loads at once, so the lobby reports it as loaded; watching it pays 20
        // coins, added on close for a total of 270.
        Assert.Equal("videoLoaded", s.Text("videoText"));
        s.Do("click videoAd");
        Assert.Equal("(video ad shown)\n", s.Printed);
        Assert.Equal("20", s.Text("winAmount"));
        s.Do("CloserewardPopUp_Funcc");
        Assert.Equal("270", s.Text("totalCoinsText"));
    }

    [Fact]
    public void ModeChoice_SetsEachModesLengthsAndPlayButtons()
    {
        using Session s = new Session();
        // Scramble starts at four letters over a 4 to 7 random range and shows the timer button
        // with a blocker, which clicking the button removes.
        s.Do("Gamemode_Func scramble");
        Assert.Equal("SCRAMBLE", s.Text("gameModeText"));
        Assert.Equal("4 letter words", s.Text("difficultmodeText"));
        Assert.Equal("4 - 7 random words", s.Text("randomText"));
        Assert.True(s.Shown("Timerbutton") && s.Shown("layoutblocker"));
        s.Do("click Timerbutton");
        Assert.False(s.Shown("layoutblocker"));
        s.Do("Gamemode_Func close");
        Assert.False(s.Shown("gameModePopup"));
        // Spelling starts at five letters over a 5 to 7 range and hides both the timer button and
        // the blocker.
        s.Do("Gamemode_Func spelling");
        Assert.Equal("SPELLING", s.Text("gameModeText"));
        Assert.Equal("5 letter words", s.Text("difficultmodeText"));
        Assert.Equal("5 - 7 random words", s.Text("randomText"));
        Assert.False(s.Shown("Timerbutton") || s.Shown("layoutblocker"));
    }

    [Fact]
    public void LengthArrows_StopAtEachModesShortestAndLongestLength()
    {
        using Session s = new Session();
        // At each mode's shortest length the left arrow starts off; stepping right turns the right
        // arrow off at 7, and stepping back turns the left arrow off at the shortest length again.
        foreach ((string mode, int shortest) in new[] { ("scramble", 4), ("spelling", 5) })
        {
            s.Do("Gamemode_Func " + mode);
            Assert.False(s.Pressable("leftArrowButton"));
            for (int length = shortest + 1; length <= 7; length++)
            {
                s.Do("click rightArrowButton");
                Assert.Equal(length + " letter words", s.Text("difficultmodeText"));
                Assert.Equal(length < 7, s.Pressable("rightArrowButton"));
            }
            for (int length = 6; length >= shortest; length--)
            {
                s.Do("click leftArrowButton");
                Assert.Equal(length + " letter words", s.Text("difficultmodeText"));
                Assert.Equal(length > shortest, s.Pressable("leftArrowButton"));
            }
            Assert.True(s.Pressable("rightArrowButton"));
            s.Do("Gamemode_Func close");
        }
    }
}
