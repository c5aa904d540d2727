/*
 * Runs the deck for a drinking card game. Start builds a 52-card list, hides the in-game controls
 * and waits for an ad banner; OnStartGame then shows those controls and draws the first card. Each
 * draw in GetNextCard removes a random card from cardList, spawns a card object under the ui
 * parent and hands it that CardData; the card's own Start then calls SetCardRule, which shows the
 * rule in the language last set by SetLang. Every eighth draw tries a rewarded ad and locks all
 * cards until HandleShowResult unlocks them, and an empty list reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System;

public class GameController : MonoBehaviour
{
    private string gameId = "YOUR_UNITY_ADS_GAME_ID";
    /// <summary>
    /// The current rule language, read by SetCardRule: "th" or "en" shows the matching text, and
    /// any other value blanks the rule.
    /// </summary>
    private string lang = "th";
    private bool isReloaded = false;
    /// <summary>
    /// Cards not yet drawn. It is filled only by CreateCardList, which runs once per scene load, so
    /// a new deck comes from reloading the scene.
    /// </summary>
    private List<CardData> cardList;
    /// <summary>
    /// The card prefab cloned for each draw; it must carry a CardController.
    /// </summary>
    public GameObject card;
    public GameObject startButton;
    public GameObject ui;
    public GameObject langButton;
    public GameObject reloadButton;

    public GameObject cardLeftIcon;
    public Text cardLeftText;
    public Text cardRuleText;

    /// <summary>
    /// adCount counts draws; an ad is tried whenever it is a multiple of adDisplay, so with 8 that
    /// is the 8th, 16th, 24th draw and so on.
    /// </summary>
    private int adCount = 0;
    private int adDisplay = 8;


    // Start is called before the first frame update
    void Start()
    {
        // The second argument, false, turns test mode off.
        Advertisement.Initialize(gameId, false);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        cardLeftText.text = "";
        cardRuleText.text = "";
        CreateCardList();
        // The reload button and card counter stay hidden until OnStartGame shows them.
        reloadButton.SetActive(false);
        cardLeftIcon.SetActive(false);
        StartCoroutine(ShowBannerWhenReady());
    }

    /// <summary>
    /// Polls the banner placement every half second and shows it once it is ready. The coroutine
    /// then ends, so the banner is shown a single time per scene load.
    /// </summary>
    IEnumerator ShowBannerWhenReady()
    {
        while (!Advertisement.IsReady("bannerPlacement"))
        {
            yield return new WaitForSeconds(0.5f);
        }
        Advertisement.Banner.Show("bannerPlacement");
    }

    private CardData NextCard()
    {
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count - 1,
        // and removing the picked entry makes draws without replacement. Callers must check Count
        // > 0 first, as GetNextCard does.
        int random = UnityEngine.Random.Range( 0, cardList.Count );
        CardData data = cardList[random];
        cardList.RemoveAt(random);
        return data;
    }

    private void CreateCardList()
    {
        // A new list each time, so calling this again restarts the deck rather than doubling it.
        // The image names must match sprite files under Resources/Images exactly, including the 2
        // suffix some ace and face entries carry.
        cardList = new List<CardData>();
        cardList.Add( new CardData("2_of_clubs", "ชิวๆ 2 อึก", "Drink 2 sips."));
        cardList.Add( new CardData("2_of_diamonds", "ชิวๆ 2 อึก", "Drink 2 sips."));
        cardList.Add( new CardData("2_of_hearts", "ชิวๆ 2 อึก", "Drink 2 sips."));
        cardList.Add( new CardData("2_of_spades", "ชิวๆ 2 อึก", "Drink 2 sips."));
        cardList.Add( new CardData("3_of_clubs", "ดื่ม 3 อึก", "Drink 3 sips."));
        cardList.Add( new CardData("3_of_diamonds", "ดื่ม 3 อึก", "Drink 3 sips."));
        cardList.Add( new CardData("3_of_hearts", "ดื่ม 3 อึก", "Drink 3 sips."));
        cardList.Add( new CardData("3_of_spades", "ดื่ม 3 อึก", "Drink 3 sips."));
        cardList.Add( new CardData("4_of_clubs", "ดื่ม 4 อึก", "Drink 4 sips."));
        cardList.Add( new CardData("4_of_diamonds", "ดื่ม 4 อึก", "Drink 4 sips."));
        cardList.Add( new CardData("4_of_hearts", "ดื่ม 4 อึก", "Drink 4 sips."));
        cardList.Add( new CardData("4_of_spades", "ดื่ม 4 อึก", "Drink 4 sips."));
        cardList.Add( new CardData("5_of_clubs", "เลือกบัดดี้  ถ้าเราโดนกินบัดดี้โดนด้วย ถ้าบัดดี้โดนกินเราโดนด้วย", "Choose a mate, Your mate has to drink everytime you drink, and vice versa."));
        cardList.Add( new CardData("5_of_diamonds", "เลือกบัดดี้  ถ้าเราโดนกินบัดดี้โดนด้วย ถ้าบัดดี้โดนกินเราโดนด้วย", "Choose a mate, Your mate has to drink everytime you drink, and vice versa."));
        cardList.Add( new CardData("5_of_hearts", "เลือกบัดดี้  ถ้าเราโดนกินบัดดี้โดนด้วย ถ้าบัดดี้โดนกินเราโดนด้วย", "Choose a mate, Your mate has to drink everytime you drink, and vice versa."));
        cardList.Add( new CardData("5_of_spades", "เลือกบัดดี้  ถ้าเราโดนกินบัดดี้โดนด้วย ถ้าบัดดี้โดนกินเราโดนด้วย", "Choose a mate, Your mate has to drink everytime you drink, and vice versa."));
        cardList.Add( new CardData("6_of_clubs", "เลือกหัวข้อมา 1 หัวข้อ เช่น ยี้ห้อเบียร์ วนไปเรื่อยๆใครตอบไม่ได้ 1 อึก", "Pick a category eg. beer brand everyone has to say about beer brand, Whoever messes up, drink 1 sip."));
        cardList.Add( new CardData("6_of_diamonds", "เลือกหัวข้อมา 1 หัวข้อ เช่น ยี้ห้อเบียร์ วนไปเรื่อยๆใครตอบไม่ได้ 1 อึก", "Pick a category eg. beer brand everyone has to say about beer brand, Whoever messes up, drink 1 sip."));
        cardList.Add( new CardData("6_of_hearts", "เลือกหัวข้อมา 1 หัวข้อ เช่น ยี้ห้อเบียร์ วนไปเรื่อยๆใครตอบไม่ได้ 1 อึก", "Pick a category eg. beer brand everyone has to say about beer brand, Whoever messes up, drink 1 sip."));
        cardList.Add( new CardData("6_of_spades", "เลือกหัวข้อมา 1 หัวข้อ เช่น ยี้ห้อเบียร์ วนไปเรื่อยๆใครตอบไม่ได้ 1 อึก", "Pick a category eg. beer brand everyone has to say about beer brand, Whoever messes up, drink 1 sip."));
        cardList.Add( new CardData("7_of_clubs", "หมดแก้วจ้าาา", "Bottoms up!"));
        cardList.Add( new CardData("7_of_diamonds", "หมดแก้วจ้าาา", "Bottoms up!"));
        cardList.Add( new CardData("7_of_hearts", "หมดแก้วจ้าาา", "Bottoms up!"));
        cardList.Add( new CardData("7_of_spades", "หมดแก้วจ้าาา", "Bottoms up!"));
        cardList.Add( new CardData("8_of_clubs", "ไปเข้าห้องน้ำได้", "Can go to toilet."));
        cardList.Add( new CardData("8_of_diamonds", "ไปเข้าห้องน้ำได้", "Can go to toilet."));
        cardList.Add( new CardData("8_of_hearts", "ไปเข้าห้องน้ำได้", "Can go to toilet."));
        cardList.Add( new CardData("8_of_spades", "ไปเข้าห้องน้ำได้", "Can go to toilet."));
        cardList.Add( new CardData("9_of_clubs", "คนซ้ายมือเราดื่ม 1 อึก", "Person next to you (left hand side) must drink 1 sip."));
        cardList.Add( new CardData("9_of_diamonds", "คนซ้ายมือเราดื่ม 1 อึก", "Person next to you (left hand side) must drink 1 sip."));
        cardList.Add( new CardData("9_of_hearts", "คนซ้ายมือเราดื่ม 1 อึก", "Person next to you (left hand side) must drink 1 sip."));
        cardList.Add( new CardData("9_of_spades", "คนซ้ายมือเราดื่ม 1 อึก", "Person next to you (left hand side) must drink 1 sip."));
        cardList.Add( new CardData("10_of_clubs", "คนขวามือเราดื่ม 1 อึก", "Person next to you (right hand side) must drink 1 sip."));
        cardList.Add( new CardData("10_of_diamonds", "คนขวามือเราดื่ม 1 อึก", "Person next to you (right hand side) must drink 1 sip."));
        cardList.Add( new CardData("10_of_hearts", "คนขวามือเราดื่ม 1 อึก", "Person next to you (right hand side) must drink 1 sip."));
        cardList.Add( new CardData("10_of_spades", "คนขวามือเราดื่ม 1 อึก", "Person next to you (right hand side) must drink 1 sip."));
        cardList.Add( new CardData("ace_of_clubs", "เบาๆ 1 อึก", "Drink 1 sip."));
        cardList.Add( new CardData("ace_of_diamonds", "เบาๆ 1 อึก", "Drink 1 sip."));
        cardList.Add( new CardData("ace_of_hearts", "เบาๆ 1 อึก", "Drink 1 sip."));
        cardList.Add( new CardData("ace_of_spades2", "เบาๆ 1 อึก", "Drink 1 sip."));
        cardList.Add( new CardData("jack_of_clubs2", "ถ้าคนที่ได้ไพ่จับคางเมื่อไหร่ ทุกคนต้องจับตาม คนที่จับคนสุดท้ายดื่ม 1 อึก", "Touch a chin. The last person who touch a chin, drink 1 sip."));
        cardList.Add( new CardData("jack_of_diamonds2", "ถ้าคนที่ได้ไพ่จับคางเมื่อไหร่ ทุกคนต้องจับตาม คนที่จับคนสุดท้ายดื่ม 1 อึก", "Touch a chin. The last person who touch a chin, drink 1 sip."));
        cardList.Add( new CardData("jack_of_hearts2", "ถ้าคนที่ได้ไพ่จับคางเมื่อไหร่ ทุกคนต้องจับตาม คนที่จับคนสุดท้ายดื่ม 1 อึก", "Touch a chin. The last person who touch a chin, drink 1 sip."));
        cardList.Add( new CardData("jack_of_spades2", "ถ้าคนที่ได้ไพ่จับคางเมื่อไหร่ ทุกคนต้องจับตาม คนที่จับคนสุดท้ายดื่ม 1 อึก", "Touch a chin. The last person who touch a chin, drink 1 sip."));
        cardList.Add( new CardData("queen_of_clubs2", "คนอื่นห้ามคุยกับคนที่ได้ Q ถ้าคุยดื่ม 1 อึก (เปลี่ยนถ้ามีคนจับได้ Q)", "Can not talk to the queen. If someone talk to the queen, drink 1 sip. (Queen change every time if someone get Q)"));
        cardList.Add( new CardData("queen_of_diamonds2", "คนอื่นห้ามคุยกับคนที่ได้ Q ถ้าคุยดื่ม 1 อึก (เปลี่ยนถ้ามีคนจับได้ Q)", "Can not talk to the queen. If someone talk to the queen, drink 1 sip. (Queen change every time if someone get Q)"));
        cardList.Add( new CardData("queen_of_hearts2", "คนอื่นห้ามคุยกับคนที่ได้ Q ถ้าคุยดื่ม 1 อึก (เปลี่ยนถ้ามีคนจับได้ Q)", "Can not talk to the queen. If someone talk to the queen, drink 1 sip. (Queen change every time if someone get Q)"));
        cardList.Add( new CardData("queen_of_spades2", "คนอื่นห้ามคุยกับคนที่ได้ Q ถ้าคุยดื่ม 1 อึก (เปลี่ยนถ้ามีคนจับได้ Q)", "Can not talk to the queen. If someone talk to the queen, drink 1 sip. (Queen change every time if someone get Q)"));
        cardList.Add( new CardData("king_of_clubs2", "คุณคือพระราชา! สั่งใครก็ได้หมดแก้ว", "You are the king!!. Pick someone to drink."));
        cardList.Add( new CardData("king_of_diamonds2", "คุณคือพระราชา! สั่งใครก็ได้หมดแก้ว", "You are the king!!. Pick someone to drink."));
        cardList.Add( new CardData("king_of_hearts2", "คุณคือพระราชา! สั่งใครก็ได้หมดแก้ว", "You are the king!!. Pick someone to drink."));
        cardList.Add( new CardData("king_of_spades2", "คุณคือพระราชา! สั่งใครก็ได้หมดแก้ว", "You are the king!!. Pick someone to drink."));
    }

    public void OnStartGame()
    {
        if(isReloaded)
            return;

        Debug.Log("GAME START!");
        // Swaps the menu buttons for the reload button and the card counter before the first card
        // is drawn.
        startButton.SetActive(false);
        langButton.SetActive(false);
        reloadButton.SetActive(true);
        cardLeftIcon.SetActive(true);
        GetNextCard();
    }

    // when player click to create card object
    public void GetNextCard() 
    {
        // With cards left, one is drawn. With none, the scene is reloaded, which rebuilds the full
        // deck through Start.
        if(cardList.Count > 0)
        {
            GameObject obj = Instantiate(card, new Vector3(0, 0, 0), Quaternion.identity);
            // Passing false keeps the prefab's local layout under the UI parent instead of
            // preserving its world position.
            obj.transform.SetParent(ui.transform, false);
            // Set right after Instantiate, so the data is in place before the card's Start runs
            // and reads it.
            obj.GetComponent<CardController>().cardData = NextCard();
            // Shows the count after removal: the first draw from 52 shows ": 51", and the last
            // shows ": 0".
            cardLeftText.text = ": "+cardList.Count;

            // This draw is counted even when the ad is not ready, so a missed ad is not tried
            // again until eight draws later.
            adCount += 1;
            if(adCount % adDisplay == 0)
            {
                ShowRewardedAd();
            }
        }
        else
        {
            // no card left
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    /// <summary>
    /// Each card's Start calls this, so the language applies per card: a SetLang change shows on
    /// the next card drawn, not on the one already shown.
    /// </summary>
    public void SetCardRule(string ruleTextTh, string ruleTextEn)
    {
        switch (lang)
        {
            case "th":
                cardRuleText.text = ruleTextTh;
                break;

            case "en":
                cardRuleText.text = ruleTextEn;
                break;
            
            default:
                cardRuleText.text = "";
                break;
        }
    }

    /// <summary>
    /// Any string is stored, but only "th" and "en" give rule text in SetCardRule.
    /// </summary>
    public void SetLang(string newLang)
    {
        lang = newLang;
    }

    /// <summary>
    /// Does nothing when the rewardedVideo placement is not ready. Otherwise it shows the ad and
    /// locks every object tagged Card, so clicks cannot draw more cards during the ad;
    /// HandleShowResult releases them.
    /// </summary>
    public void ShowRewardedAd()
    {
        Debug.Log("display ad");
        if (Advertisement.IsReady("rewardedVideo")) {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            DisableCardInteractable(true);
        }
    }

    /// <summary>
    /// Reloads the active scene, which recreates this controller with a fresh deck and brings back
    /// the start menu.
    /// </summary>
    public void OnReloadGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Logs the ad outcome and unlocks the cards for every result, so play goes on whether the ad
    /// finished, was skipped or failed.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
                
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }

        DisableCardInteractable(false);
    }

    /// <summary>
    /// Passing true locks and passing false unlocks. It writes status into isClicked on every
    /// object tagged Card, which CardController.OnClick checks first.
    /// </summary>
    private void DisableCardInteractable(bool status)
    {
        foreach (var cardObject in GameObject.FindGameObjectsWithTag("Card"))
        {
            cardObject.GetComponent<CardController>().isClicked = status;
        }
    }


}
