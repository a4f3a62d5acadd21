using Xunit;

public class GameTests
{
    /// <summary>
    /// Sorts the tile letters so that a shuffled word compares equal to its letters in alphabetical
    /// order; for example, tiles R, A, N, G, E, D give "ADEGNR".
    /// </summary>
    static string Sorted(IEnumerable<string> letters) => string.Concat(letters.OrderBy(l => l));

    [Fact]
    public void ScrambleRound_ShufflesTheWordOntoOneTileALetterForTheChosenOrARandomLength()
    {
        using (Session s = new Session())
        {
            // Two right-arrow clicks raise scramble's length from 4 to 6, so the six tiles must
            // hold the six-letter word and all six slots start empty.
            s.Play("scramble", false, "click rightArrowButton", "click rightArrowButton");
            Assert.Equal("ADEGNR", Sorted(s.Tiles().Select(t => t.letter)));
            Assert.Equal("______", s.Slots());
        }
        using (Session s = new Session())
        {
            // A random length may give any of the four words, so the check accepts the sorted
            // letters of each.
            s.Play("scramble", false, "OnRandomClick_Func");
            Assert.Contains(Sorted(s.Tiles().Select(t => t.letter)), new[] { "OPST", "ALNPT", "ADEGNR", "CEHIKNT" });
        }
    }

    [Fact]
    public void SpellingRound_BlanksLettersAndOffersThemAmongDecoys()
    {
        using Session s = new Session();
        // Spelling starts at five letters, so the word is PLANT with two of its slots blanked.
        s.Play("spelling");
        string slots = s.Slots();
        Assert.Equal(2, slots.Count(c => c == '_'));
        // Turning each blank into a regex dot checks that the letters still showing sit in PLANT's
        // own places; for example, "P_A_T" becomes "^P.A.T$".
        Assert.Matches("^" + slots.Replace('_', '.') + "$", "PLANT");
        List<string> tiles = s.Tiles().Select(t => t.letter).ToList();
        // Eight tiles are the two missing letters plus six others; removing each missing letter
        // from the list proves that every blank has a matching tile.
        Assert.Equal(8, tiles.Count);
        foreach (char missing in "PLANT".Where((c, i) => slots[i] == '_'))
            Assert.True(tiles.Remove(missing.ToString()));
    }

    [Fact]
    public void RightWord_ScoresAddsThreeSecondsRaisesTheBarAndMovesOn()
    {
        using Session s = new Session();
        // One right arrow from scramble's four letters gives the five-letter PLANT.
        s.Play("scramble", true, "click rightArrowButton");
        // Ten seconds pass first so that the clock is well below thirty and the bonus is not cut
        // by the cap.
        s.Do("wait 10");
        double before = s.Time();
        s.Spell("PLANT");
        Assert.Equal("1", s.Text("scoreText"));
        // Expects the earlier reading plus 3 seconds, less the 10/60 of a second that runs while
        // the word is spelled, within 0.02; for example, 20.00 before gives about 22.83.
        Assert.InRange(s.Time(), before + 3 - 10 / 60.0 - 0.02, before + 3 - 10 / 60.0 + 0.02);
        // One quick win lifts the multiplier bar to a tenth.
        Assert.Equal(0.1, s.Fill("multiplierFill"), 3);
        Assert.True(s.Shown("Right"));
        // The Right mark is gone within a second, and the next five-letter word is laid out with
        // all five tiles free.
        s.Do("wait 1");
        Assert.False(s.Shown("Right"));
        Assert.Equal("_____", s.Slots());
        Assert.Equal(5, s.Tiles().Count(t => t.pressable));
    }

    [Fact]
    public void TimeBonus_IsCappedAtThirtySeconds()
    {
        using Session s = new Session();
        s.Play("scramble", true, "click rightArrowButton");
        s.Spell("PLANT");
        // Spelling at once would pass thirty, so the clock reads 30 less 2/60 of a second, checked
        // to two places.
        Assert.Equal(30 - 2 / 60.0, s.Time(), 2);
    }

    [Fact]
    public void WrongWord_ShowsTheCrossWipesTheBarVibratesAndKeepsTheWord()
    {
        using Session s = new Session();
        s.Play("scramble", false, "click rightArrowButton");
        // A first win sets the score to 1, so the test can show that a wrong word leaves it there.
        s.WinPlant();
        // Tile names with their letters record the laid-out word, so it can be compared after the
        // wrong answer.
        List<string> tiles = s.Tiles().Select(t => t.name + t.letter).ToList();
        // TNALP uses PLANT's letters in the wrong order.
        s.Spell("TNALP");
        Assert.True(s.Shown("Wrong"));
        Assert.Equal("(the phone vibrates)\n", s.Printed);
        Assert.Equal(0, s.Fill("multiplierFill"));
        Assert.Equal("1", s.Text("scoreText"));
        s.Do("wait 1");
        Assert.False(s.Shown("Wrong"));
        Assert.Equal("_____", s.Slots());
        // The same tiles, by name and letter, are free again, so the word was kept and not
        // replaced.
        Assert.Equal(tiles, s.Tiles().Where(t => t.pressable).Select(t => t.name + t.letter));
    }

    [Fact]
    public void AnswerCheck_AcceptsTheWordOrAnotherOfTheListAndRejectsTheRest()
    {
        using Session s = new Session("vibratersz=0");
        s.Play("scramble");
        // The hint shows the word; clear empties the slots again.
        s.Do("click hintButton");
        string answer = s.Slots();
        s.Do("click clearButton");
        // A list word other than the hinted one still scores, so the check accepts any of STOP,
        // POTS and TOPS.
        s.Spell(new[] { "STOP", "POTS", "TOPS" }.First(w => w != answer));
        Assert.Equal("1", s.Text("scoreText"));
        s.Do("wait 1");
        s.Do("click hintButton");
        answer = s.Slots();
        s.Do("click clearButton");
        // SPOT has the same letters but is rejected.
        s.Spell("SPOT");
        Assert.True(s.Shown("Wrong"));
        Assert.Equal("", s.Printed);
        Assert.Equal("1", s.Text("scoreText"));
        s.Do("wait 1");
        // The word shown by the hint before clearing is still accepted after the wrong try.
        s.Spell(answer);
        Assert.Equal("2", s.Text("scoreText"));
    }

    [Fact]
    public void Clear_EmptiesTheSlotsAndFreesTheTiles()
    {
        using Session s = new Session();
        s.Play("scramble", true, "click rightArrowButton");
        // Two letters fill the first two slots and use up two of the five tiles.
        s.Spell("PL");
        Assert.Equal("PL___", s.Slots());
        Assert.Equal(3, s.Tiles().Count(t => t.pressable));
        s.Do("click clearButton");
        Assert.Equal("_____", s.Slots());
        Assert.Equal(5, s.Tiles().Count(t => t.pressable));
    }

    [Fact]
    public void Hint_ShowsTheAnswerAndCostsFiveMoreEachTimeWithTheBalanceSaved()
    {
        using Session s = new Session();
        s.Play("scramble", true, "click rightArrowButton");
        // From 250 coins the first hint costs 5, leaving 245, which is saved at once; the button
        // then shows the next price, 10.
        s.Do("click hintButton");
        Assert.Equal("PLANT", s.Slots());
        Assert.Equal("245", s.Text("currentBalance"));
        Assert.Equal("10", s.Text("hintButton"));
        Assert.Equal("245", s.Pref("totalCoins"));
        s.Spell("PLANT");
        Assert.Equal("1", s.Text("scoreText"));
        s.Do("wait 1");
        // The second hint, on the next word, costs 10 and leaves 235, and the price rises to 15.
        s.Do("click hintButton");
        Assert.Equal("235", s.Text("currentBalance"));
        Assert.Equal("15", s.Text("hintButton"));
        Assert.Equal("235", s.Pref("totalCoins"));
    }

    [Fact]
    public void Hint_WithoutEnoughCoinsIsOffAndOpensThePopup()
    {
        using Session s = new Session("totalCoins=3");
        s.Play("scramble", true);
        Assert.False(s.Pressable("hintButton"));
        // The handler is called directly because the button cannot be clicked; it opens the popup
        // and pauses the clock.
        s.Do("OnHintClick_Func");
        Assert.True(s.Shown("insufficientCoinsLAyout"));
        double paused = s.Time();
        s.Do("disablePopUp");
        Assert.False(s.Shown("insufficientCoinsLAyout"));
        // Closing the popup lets the clock run again, so the time falls below the paused reading.
        Assert.True(s.Time() < paused);
    }

    [Fact]
    public void Shuffle_MovesTheSpellingTiles()
    {
        using Session s = new Session();
        s.Play("spelling");
        List<string> before = s.Tiles().Select(t => t.name).ToList();
        // A shuffle may leave the order as it was, so up to five shuffles are tried before the
        // order must differ.
        for (int i = 0; i < 5 && s.Tiles().Select(t => t.name).SequenceEqual(before); i++)
            s.Do("click shuffleButton");
        Assert.False(s.Tiles().Select(t => t.name).SequenceEqual(before));
        // Only positions change: sorted, the tile names match the earlier ones.
        Assert.Equal(before.OrderBy(n => n), s.Tiles().Select(t => t.name).OrderBy(n => n));
    }

    [Fact]
    public void TimeUp_ShowsTheAnswerScoreAndCoinsAndSavesTheCoinsAndBestScore()
    {
        using Session s = new Session();
        s.Play("scramble", true, "click rightArrowButton");
        s.WinPlant();
        // Thirty-five seconds outlast the clock, which a win never lifts past thirty.
        s.Do("wait 35");
        Assert.Equal("PLANT", s.Slots());
        Assert.Equal("Your Score   1", s.Text("yourScoreText"));
        Assert.Equal("1", s.Text("addUpCoin"));
        // One point earns one coin, so 250 becomes 251, both shown and saved.
        Assert.Equal("251", s.Text("currentBalance"));
        Assert.Equal("251", s.Pref("totalCoins"));
        Assert.Equal("1", s.Text("bestScoreText"));
        Assert.Equal("1", s.Pref("bestscores"));
        Assert.True(s.Pressable("homebutton") && s.Shown("videoButton"));
    }

    [Fact]
    public void BestScore_IsSavedOnlyWhenBeaten()
    {
        using Session s = new Session("bestscores=2");
        s.Play("spelling");
        s.WinPlant();
        s.EndRun();
        Assert.Equal("2", s.Pref("bestscores"));
        s.Do("click retrybutton");
        for (int i = 0; i < 3; i++)
            s.WinPlant();
        s.EndRun();
        Assert.Equal("3", s.Text("bestScoreText"));
        Assert.Equal("3", s.Pref("bestscores"));
    }

    [Fact]
    public void Multiplier_StepsUpWithQuickWinsDecaysAndPaysScoreTimesTheStep()
    {
        using Session s = new Session();
        s.Play("spelling");
        s.WinPlant();
        s.WinPlant();
        // Two quick wins light one step of the multiplier.
        Assert.Equal(1, s.Lit());
        // Three idle seconds let the bar drain back to no lit step.
        s.Do("wait 3");
        Assert.Equal(0, s.Lit());
        List<int> lit = new List<int>();
        for (int i = 0; i < 13; i++)
        {
            s.WinPlant();
            lit.Add(s.Lit());
        }
        // Thirteen more quick wins never lower the step, and it passes through every value from 1
        // to 4.
        Assert.Equal(lit.OrderBy(n => n), lit);
        Assert.Equal(new[] { 1, 2, 3, 4 }, lit.Distinct());
        s.SpellPlant();
        s.EndRun();
        // The sixteenth win lights the fifth step, shown as x10, so 16 points pay 16 × 10 = 160
        // coins and the balance becomes 250 + 160 = 410.
        Assert.Equal(5, s.Lit());
        Assert.Equal("Multiplier  x10", s.Text("multiplierText"));
        Assert.Equal("160", s.Text("addUpCoin"));
        Assert.Equal("410", s.Text("currentBalance"));
    }

    [Fact]
    public void Coins_AreThePlainScoreWithoutAMultiplierStep()
    {
        using Session s = new Session();
        s.Play("spelling");
        s.WinPlant();
        s.EndRun();
        // With no step lit the text reads x0, yet the coins equal the score of 1 rather than 0,
        // making 251 in all.
        Assert.Equal("Multiplier  x0", s.Text("multiplierText"));
        Assert.Equal("1", s.Text("addUpCoin"));
        Assert.Equal("251", s.Text("currentBalance"));
    }

    [Fact]
    public void Back_PausesWithAPopupWhoseNoResumesAndYesEndsTheRun()
    {
        using Session s = new Session();
        s.Play("scramble", true);
        s.Do("click backbutton");
        Assert.Equal("Your progress will be lost!", s.Text("quitText"));
        double paused = s.Time();
        // Two seconds pass with the popup open while the clock reading stays the same.
        s.Do("wait 2");
        Assert.Equal(paused, s.Time());
        s.Do("onNoClick");
        Assert.False(s.Shown("quitPopup"));
        Assert.True(s.Time() < paused);
        s.Do("click backbutton");
        s.Do("onYesClick");
        s.Do("wait 3");
        // After Yes, the end screen comes up without the time-up banner, and the back button is
        // gone.
        Assert.True(s.Shown("yourScoreText") && s.Pressable("homebutton"));
        Assert.False(s.Shown("TimesUp") || s.Shown("backbutton"));
        // Yes right after a right or a wrong word keeps the end screen and its answer.
        foreach (string word in new[] { "PLANT", "OPTS" })
        {
            using Session quick = new Session();
            // The number of right-arrow clicks is the word's length minus four: none for OPTS, one
            // for PLANT.
            quick.Play("scramble", false, Enumerable.Repeat("click rightArrowButton", word.Length - 4).ToArray());
            quick.Spell(word);
            quick.Do("click backbutton");
            quick.Do("onYesClick");
            quick.Do("wait 3");
            Assert.True(quick.Pressable("homebutton") && !quick.Shown("backbutton"));
            // Quitting shows the end screen with the round's answer in the slots.
            Assert.Contains(quick.Slots(), new[] { "PLANT", "STOP", "POTS", "TOPS" });
        }
    }

    [Fact]
    public void Retry_StartsAFreshRun()
    {
        using Session s = new Session();
        s.Play("scramble", true, "click rightArrowButton");
        s.WinPlant();
        // The hint raises the next price, which retry must put back to 5 along with the score, the
        // clock and the slots.
        s.Do("click hintButton");
        s.EndRun();
        s.Do("click retrybutton");
        Assert.Equal("0", s.Text("scoreText"));
        Assert.Equal("5", s.Text("hintButton"));
        Assert.Equal(30 - 2 / 60.0, s.Time(), 2);
        Assert.Equal("_____", s.Slots());
        Assert.False(s.Shown("yourScoreText") || s.Shown("homebutton"));
        Assert.True(s.Pressable("backbutton"));
    }

    [Fact]
    public void Home_SavesTheCoinsShowsAnInterstitialUnlessAdsAreRemovedAndOpensTheLobby()
    {
        // An empty preference string runs with ads on; removeAds=1 turns the interstitial off,
        // while the coins are still saved.
        foreach (string prefs in new[] { "", "removeAds=1" })
        {
            using Session s = new Session(prefs);
            s.Play("spelling");
            s.WinPlant();
            s.EndRun();
            s.Do("click homebutton");
            Assert.Equal(prefs == "" ? "(interstitial ad shown)\n" : "", s.Printed);
            Assert.Equal("251", s.Pref("totalCoins"));
            // Three seconds let the lobby open and show the saved 251 coins.
            s.Do("wait 3");
            Assert.Equal("251", s.Text("totalCoinsText"));
        }
        // A word file long enough to be split over two frames is kept whole for the next run.
        string words = string.Concat(Enumerable.Repeat("\\\"stop\\\" ", 80000)) + "\\\"kitchen\\\"";
        using (Session s = new Session(words: "{\"data\":{\"TextToPass\":\"" + words + "\"}}"))
        {
            for (int run = 0; run < 2; run++)
            {
                // Three right arrows reach seven letters, where kitchen is the only choice, on the
                // first run and again after going home.
                s.Play("scramble", false, "click rightArrowButton", "click rightArrowButton", "click rightArrowButton");
                Assert.Equal("CEHIKNT", Sorted(s.Tiles().Select(t => t.letter)));
                s.EndRun();
                s.GoHome();
            }
        }
    }

    [Fact]
    public void Video_DoublesTheCoinsEarned()
    {
        using Session s = new Session();
        s.Play("spelling");
        // Six wins with a pause after each keep the bar at the x2 step: 12 coins.
        for (int i = 0; i < 6; i++)
        {
            if (i > 0)
                s.Do("wait 4");
            s.WinPlant();
        }
        s.EndRun();
        // Twelve coins bring 250 to 262.
        Assert.Equal("12", s.Text("addUpCoin"));
        Assert.Equal("262", s.Text("currentBalance"));
        s.Do("click videoButton");
        Assert.Equal("(video ad shown)\n", s.Printed);
        // The video pays the 12 coins again, making 24 earned and 274 in all, which is also saved;
        // Trim drops any spaces around the shown number.
        Assert.Equal("24", s.Text("addUpCoin").Trim());
        Assert.Equal("274", s.Text("currentBalance"));
        Assert.Equal("274", s.Pref("totalCoins"));
    }
}
