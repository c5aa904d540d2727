// Plays the Unity player's part: builds scene 0 in code, runs frames, and hands typed taps to the scene's handlers.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Load registers BuildScene0 as the builder of scene 0, queues the load and runs frames until
/// Engine.Frame reports nothing pending, so the scene is built and every behaviour has started. Tap
/// turns a typed command into a call on the matching controller, then runs frames again. Screen
/// reads back the active controls, the newest card's sprite name and the two texts. Game and
/// NewestCard look their objects up on every call, so they follow a reloaded scene.
/// </summary>
public static class Player
{
    // Scene 0 as the game's scene holds it.
    public static void BuildScene0()
    {
        // Prefab takes the card out of Engine.scene, so it gets no Start or Update and no tag
        // search finds it, while the copies Instantiate makes do join the scene.
        var card = Engine.Prefab("Card");
        card.tag = "Card";
        card.AddComponent<Image>();
        var animator = card.AddComponent<Animator>();
        // With this entry, the FadeOut trigger calls OnFadeOutComplete on each component of the
        // card one frame later, if the card is still in the scene.
        animator.controller["FadeOut"] = "OnFadeOutComplete";
        card.AddComponent<CardController>().animator = animator;

        var game = new GameObject("GameController") { tag = "GameController" }.AddComponent<GameController>();
        game.card = card;
        game.ui = new GameObject("Canvas");
        game.startButton = new GameObject("StartButton");
        game.startButton.AddComponent<StartBtnController>();
        game.langButton = new GameObject("LangDropdown");
        game.langButton.AddComponent<LangBtnController>();
        game.reloadButton = new GameObject("ReloadButton");
        game.reloadButton.AddComponent<ReloadBtnController>();
        game.cardLeftIcon = new GameObject("CardLeftIcon");
        game.cardLeftText = new GameObject("CardLeftText").AddComponent<Text>();
        game.cardRuleText = new GameObject("CardRuleText").AddComponent<Text>();
    }

    public static GameController Game => GameObject.FindWithTag("GameController").GetComponent<GameController>();

    public static CardController NewestCard()
    {
        var ui = Game.ui.transform;
        // SetParent appends each new child, so the last child is the one parented most recently;
        // an empty canvas gives null.
        return ui.childCount == 0 ? null : ui.GetChild(ui.childCount - 1).GetComponent<CardController>();
    }

    public static void Load()
    {
        // The builder must be registered first: LoadScene only records index 0, and the first
        // Frame clears the scene and calls scenes[0] at its end.
        Engine.scenes[0] = BuildScene0;
        SceneManager.LoadScene(0);
        Run();
    }

    // Runs frames until the last tap's work is done.
    public static void Run()
    {
        while (Engine.Frame())
        {
        }
    }

    // A tap on a hidden control does nothing, as on a screen.
    public static void Tap(string line)
    {
        var game = Game;
        var lang = game.langButton.activeSelf ? game.langButton.GetComponent<LangBtnController>() : null;
        if (line == "start" && game.startButton.activeSelf)
            game.startButton.GetComponent<StartBtnController>().StartGame();
        else if (line == "th")
            lang?.setLangToTh();
        else if (line == "en")
            lang?.setLangToEn();
        else if (line.StartsWith("lang "))
            lang?.OnDropDownChange(int.Parse(line.Substring(5)));
        else if (line == "card")
            NewestCard()?.OnClick();
        else if (line == "reload" && game.reloadButton.activeSelf)
            game.reloadButton.GetComponent<ReloadBtnController>().ReloadGame();
        // Frames run even when no command matched, so work that is already queued finishes before
        // Screen reads the state.
        Run();
    }

    public static string Screen()
    {
        var game = Game;
        var shown = "";
        foreach (var control in new[] { game.startButton, game.langButton, game.reloadButton, game.cardLeftIcon })
            shown += control.activeSelf ? " " + control.name : "";
        var face = NewestCard()?.GetComponent<Image>().sprite;
        // For example, a cardLeftText of ": 51" reads as "left: 51".
        return "shown:" + shown + "\ncard: " + (face == null ? "-" : face.name) + " | rule: " + game.cardRuleText.text + " | left" + game.cardLeftText.text;
    }

    public static void Main()
    {
        Load();
        Console.WriteLine(Screen());
        for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Tap(line.Trim());
            Console.WriteLine(Screen());
        }
    }
}
