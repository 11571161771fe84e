/*
 * Keeps one object alive across scene loads and tracks the loaded scene's name. On a Space press,
 * it finds the screen object by name and calls its main button handler for Home, MainMenu and
 * InGame.
 */
using UnityEngine;

public class BackButtonManager : MonoBehaviour
{
    public Texture2D shareImage;
    public string currentScene;


    void Awake()
    {
        // Without this, the handler is destroyed at the next scene load and Space stops working.
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (currentScene != Application.loadedLevelName)
        {
            currentScene = Application.loadedLevelName;
        }


        if (Input.GetKeyDown(KeyCode.Space))
        {
            string scene = Application.loadedLevelName;

            // Settings, MoreGames, MoreInfo and Instructions match but do nothing, and unlisted
            // scenes are ignored.
            switch (scene)
            {
                case "Home":
                    GameObject.Find("HomeScreen").GetComponent<HomeScreen>().NextButton();

                    break;
                case "MainMenu":
                    GameObject.Find("MainMenu").GetComponent<MainMenuScreen>().ContinueGameButton();

                    break;
                case "Settings":

                    break;
                case "MoreGames":

                    break;
                case "MoreInfo":

                    break;
                case "InGame":
                    GameObject.Find("GameController").GetComponent<GameScreen>().NextStageButton();

                    break;
                case "Instructions":

                    break;

            }
        }

    }
} // End of class
