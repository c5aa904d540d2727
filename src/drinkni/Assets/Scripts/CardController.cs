/*
 * Shows one card: on start it loads the sprite named in its CardData and passes the rule text to
 * the tagged GameController. One click asks for the next card and starts the FadeOut animation,
 * and OnFadeOutComplete destroys the card.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardController : MonoBehaviour
{
    private GameController gameController;
    private Image imageComponent;

    public bool isClicked = false;
    public CardData cardData = null;
    public Animator animator;
    // Start is called before the first frame update
    void Start()
    {

        imageComponent = GetComponent<Image>();
        GameObject gameControllerObject = GameObject.FindWithTag("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<GameController>();
        }
        if (gameController == null)
        {
            Debug.Log("Connot found GameController script");
        }

        imageComponent.sprite = Resources.Load<Sprite>("Images/" + cardData.cardImage);
        gameController.SetCardRule(cardData.cardCondition, cardData.cardEnCondition);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        // isClicked blocks repeat clicks. GameController also sets it on every card to lock them
        // while an ad plays.
        if(isClicked)
            return;

        isClicked = true;
        gameController.GetNextCard();
        FadeOut();
    }

    public void FadeOut()
    {
        animator.SetTrigger("FadeOut");
    }

    public void OnFadeOutComplete()
    {
        Destroy(this.gameObject);
    }
}
