using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using Xunit;

// The stand-in of Unity is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays scene 0 as the example builds it.
public class GameTests
{
    /// <summary>
    /// Debug.Log in the stub writes to Console, so this captures the ad lines.
    /// </summary>
    readonly StringWriter console = new StringWriter();

    public GameTests()
    {
        Console.SetOut(console);
        // Load runs frames until nothing is pending, so each test starts on the start screen with
        // every Start already run.
        Player.Load();
    }

    static string Face()
    {
        // Throws when no card has been dealt, because NewestCard then gives null.
        return Player.NewestCard().GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void OpeningShowsTheStartScreenAndTheBanner()
    {
        var game = Player.Game;
        Assert.Equal("", game.cardLeftText.text);
        Assert.Equal("", game.cardRuleText.text);
        Assert.True(game.startButton.activeSelf && game.langButton.activeSelf);
        Assert.False(game.reloadButton.activeSelf || game.cardLeftIcon.activeSelf);
        // No tap has run yet, so the banner has to be shown while scene 0 loads.
        Assert.Contains("Advertisement.Banner.Show bannerPlacement", console.ToString());
    }

    [Fact]
    public void TheChosenLanguageGivesTheRule()
    {
        // Index 1 is expected to select English, because the rule must then match cardEnCondition.
        Player.Tap("lang 1");
        Player.Tap("start");
        Assert.Equal(Player.NewestCard().cardData.cardEnCondition, Player.Game.cardRuleText.text);

        Player.Tap("reload");
        Player.Tap("en");
        Player.Tap("th");
        Player.Tap("start");
        Assert.Equal(Player.NewestCard().cardData.cardCondition, Player.Game.cardRuleText.text);
    }

    [Fact]
    public void StartSwapsTheControlsAndDealsOneCard()
    {
        Player.Tap("start");
        var game = Player.Game;
        Assert.False(game.startButton.activeSelf || game.langButton.activeSelf);
        Assert.True(game.reloadButton.activeSelf && game.cardLeftIcon.activeSelf);
        Assert.Equal(1, game.ui.transform.childCount);
    }

    [Fact]
    public void ADealtCardShowsItsFaceRuleAndTheCardsLeft()
    {
        Player.Tap("start");
        var card = Player.NewestCard();
        Assert.Equal(card.cardData.cardImage, Face());
        Assert.Equal(card.cardData.cardCondition, Player.Game.cardRuleText.text);
        Assert.Equal(": 51", Player.Game.cardLeftText.text);
    }

    [Fact]
    public void TappingTheCardDealsTheNextOnceAndFadesItOut()
    {
        Player.Tap("start");
        var tapped = Player.NewestCard();
        // Two clicks with no frame between them. The count drops only from ": 51" to ": 50" and
        // the canvas holds two children, so the second click dealt nothing while the first card is
        // fading.
        tapped.OnClick();
        tapped.OnClick();
        Assert.Equal(": 50", Player.Game.cardLeftText.text);
        Assert.Equal(2, Player.Game.ui.transform.childCount);

        // The queued frames let FadeOut end and the tapped card leave, so one child remains.
        Player.Run();
        Assert.Equal(1, Player.Game.ui.transform.childCount);
        Assert.NotEqual(tapped.cardData.cardImage, Player.NewestCard().cardData.cardImage);
    }

    [Fact]
    public void EveryEighthCardShowsARewardedAdAndCardsWaitForIt()
    {
        Player.Tap("start");
        // With the card from start, these taps make 7 cards dealt and ": 45" left, and no rewarded
        // ad has been shown yet.
        for (var i = 0; i < 6; i++)
            Player.Tap("card");
        Assert.DoesNotContain("rewardedVideo", console.ToString());

        // Dealing the eighth card (": 44") shows the ad. The second click runs no frame, so the
        // count stays at ": 44" until Run delivers the ad's result and the next tap reaches ":
        // 43".
        Player.NewestCard().OnClick();
        Assert.Contains("Advertisement.Show rewardedVideo", console.ToString());
        Player.NewestCard().OnClick();
        Assert.Equal(": 44", Player.Game.cardLeftText.text);

        Player.Run();
        Player.Tap("card");
        Assert.Equal(": 43", Player.Game.cardLeftText.text);
    }

    [Fact]
    public void AWholeGameDealsEveryCardOnceThenStartsAfresh()
    {
        Player.Tap("start");
        var faces = new HashSet<string> { Face() };
        // Start dealt the first of 52; 51 more taps deal the rest, and 52 distinct names prove
        // that no face repeats.
        for (var i = 1; i < 52; i++)
        {
            Player.Tap("card");
            faces.Add(Face());
        }
        Assert.Equal(52, faces.Count);

        var game = Player.Game;
        // The tap after the last card is expected to reload scene 0, which gives a new
        // GameController on the start screen with no card.
        Player.Tap("card");
        Assert.NotSame(game, Player.Game);
        Assert.True(Player.Game.startButton.activeSelf);
        Assert.Null(Player.NewestCard());
    }

    [Fact]
    public void ReloadMidGameStartsAfresh()
    {
        Player.Tap("start");
        Player.Tap("card");
        var game = Player.Game;
        Player.Tap("reload");
        Assert.NotSame(game, Player.Game);
        Assert.True(Player.Game.startButton.activeSelf);
        Assert.Equal("", Player.Game.cardLeftText.text);
        Assert.Null(Player.NewestCard());
    }

    [Fact]
    public void ALanguageOtherThanThaiOrEnglishLeavesTheRuleEmpty()
    {
        Player.Tap("start");
        // SetLang is called directly, since Tap knows only "th", "en" and "lang n"; the next card
        // then gets no rule text.
        Player.Game.SetLang("fr");
        Player.Tap("card");
        Assert.Equal("", Player.Game.cardRuleText.text);
    }
}
