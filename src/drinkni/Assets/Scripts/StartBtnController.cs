using UnityEngine;

public class StartBtnController : MonoBehaviour
{
    private GameController gameController;
    // Start is called before the first frame update
    void Start()
    {
        // Without an object tagged "GameController", StartGame throws a NullReferenceException.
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

    /// <summary>
    /// Forwards to OnStartGame, which hides the start and language buttons.
    /// </summary>
    public void StartGame()
    {
        gameController.OnStartGame();
    }
}
