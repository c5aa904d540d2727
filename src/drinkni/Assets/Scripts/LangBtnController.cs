/*
 * Relays language choices from UI controls to the tagged GameController's SetLang, either from a
 * dropdown index or from two button handlers for English and Thai.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangBtnController : MonoBehaviour
{
    private GameController gameController;
    // Start is called before the first frame update
    void Start()
    {
        GameObject gameControllerObject = GameObject.FindWithTag("GameController");
        if (gameControllerObject != null)
        {
            gameController = gameControllerObject.GetComponent<GameController>();
        }
        if (gameController == null)
        {
            Debug.Log("Connot found GameController script");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnDropDownChange( int index )
    {
        // Index 0 picks Thai and index 1 picks English. Any other index leaves the language
        // unchanged, and a change only reaches cards drawn after it.
        if(index == 0)
        {
            print("set th");
            gameController.SetLang("th");
        }
        if(index == 1)
        {
            print("set en");
            gameController.SetLang("en");
        }
    }

    public void setLangToEn()
    {
        Debug.Log("set lang to en");
        gameController.SetLang("en");
    }

    public void setLangToTh()
    {
        Debug.Log("set lang to th");
        gameController.SetLang("th");
    }
}
