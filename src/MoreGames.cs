using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MoreGames : MonoBehaviour
{
    #region Variables
    /* Public Variables */
    public GameObject scrollingButtonPrefab;
    public Vector3 offset;
    public Text statusText;

    /* Private Variables */
    private WWW _jsonFile;                                  // The json file to download the games from
    private List<GameInfo> _gameInfoList;                   // All of the Gameinformation from the file
    private List<GameObject> _buttonList;                   // A list of all of the link buttons
    private bool _jsonDownloaded = false;                   // Set once the json download has finished
    private bool _imagesDownloaded = false;
    private AudioManager audioManager;
    #endregion

    #region GameInfo Class
    public class GameInfo
    {
        public string name;
        public string imageURL;
        public string goToLink;

        public GameInfo(string jsonString)
        {
            Dictionary<string, object> Dict = MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;

            name = Dict["name"] as string;
            imageURL = Dict["imageURL"] as string;
            goToLink = Dict["goToLink"] as string;
        }
    }
    #endregion

    #region Setup and Update
    // Setup and download the JSON file as soon as the intro for the app is hit
    void Start()
    {
        audioManager = GameObject.Find ("AudioManager").GetComponent<AudioManager>();

        _buttonList = new List<GameObject>();
        _gameInfoList = new List<GameInfo>();

        _jsonFile = new WWW("http://development.telnonor.example/MoreGames/MoreGames.json");
        StartCoroutine(GetGameInfo(_jsonFile));
    }

    // Reset the download flag once the data has been downloaded
    void Update()
    {
        if (_jsonDownloaded)
        {
            _jsonDownloaded = false;
        }
    }
    #endregion

    #region Functions
    // This function is used to download the json file to get all of the game infos
    IEnumerator GetGameInfo(WWW www) 
    {
        yield return www;

        if (www.error == null)
        {
            Dictionary<string, object> Dict = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
            for (int i = 0; i < Dict.Count; i++)
            {
                GameInfo gameItem = new GameInfo(MiniJSON.Json.Serialize(Dict[string.Empty + i]));
                _gameInfoList.Add(gameItem);
                CreateButton(gameItem, i);
                StartCoroutine(DownloadImg(gameItem));
            }
            if (_buttonList.Count > 0)
            {
                CenterImages();
            }
        }
        _jsonDownloaded = true;
    }

    // Function to create the buttons that will dynamically have their text change to the name of the app
    void CreateButton(GameInfo game, int index)
    {
        GameObject button = Instantiate(scrollingButtonPrefab) as GameObject;         // Create the button from the prefab
        button.transform.name = game.name;                                            // Set the name to the button
        button.GetComponentInChildren<Text>().text = game.name;                       // set the text on the button
        button.transform.SetParent(GameObject.Find("ScrollPanel").transform);         // Set it as a child of the panel
        button.transform.localPosition = new Vector3(0, 0, 0);                        // Reset the button to 0,0,0
        button.transform.localScale = button.transform.parent.localScale;             // Set the scale to be the same as the parent
        Vector3 distToMove = offset * index;                                          // This is to add the offset to each button
        distToMove.x += button.GetComponent<RectTransform>().rect.width * button.GetComponent<RectTransform>().localScale.x * index;   // Add the correct size of each button * index to move it along X
        button.transform.localPosition += distToMove;                                   // Then add it to the local position to move the button to the proper place
        button.GetComponent<Button>().onClick.AddListener(() => { OnClick(game.goToLink); });                       // Set the onclick function
        _buttonList.Add(button);                                                       // Then add everything to the array for centering
    }

    // When the button is clicked on this function executes
    void OnClick(string url)
    {
        audioManager.PlayButtonClickSound ();

        GoogleAnalytics.Client.SendEventHit("Buttons", url, string.Empty, -1, false); // Analytics information
        Application.OpenURL(url);
    }

    // Dowload the image
    IEnumerator DownloadImg(GameInfo info)
    {
        Texture2D texture = new Texture2D(1, 1);                                                // Create the new texture2d
        WWW www = new WWW(info.imageURL);                                                       // call the website to retrieve the information
        yield return www;                                                                       // wait for it to download

        texture = www.texture;                                                                  // set the texture
        var image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        GameObject.Find(info.name).GetComponent<Image>().sprite = image;                        // Add the sprite to the proper button
    }

    // Let's center the damn images!
    void CenterImages()
    {
        Vector3 centerOffset = new Vector3(0, 0, 0);                                                        // Create a vector3 for moving the images
        float buttonCount = _buttonList.Count;                                                              // Get the number of buttons
        float buttonScale = _buttonList[0].transform.localScale.x;                                          // Get the scale of the buttons
        float buttonWidth = buttonScale * _buttonList[0].GetComponent<RectTransform>().rect.width;          // get the widht of the button
        float scrollPanelWidth = (buttonCount - 1) * offset.x + (buttonCount * buttonWidth);                // determine how wide the panel width should be based on the number of buttons and the offset between them
        float scrollViewWidth = GameObject.Find("ScrollView").GetComponent<RectTransform>().rect.width;     // Get the Width of the scroll view

        GameObject.Find("ScrollPanel").GetComponent<RectTransform>().sizeDelta = new Vector2(scrollPanelWidth - scrollViewWidth + (offset.x * 2), 0); // set the width for the panel
        centerOffset.x = ((scrollPanelWidth / 2) - (buttonWidth / 2));                                      // get where we want to move the buttons to

        foreach (GameObject button in _buttonList)                                                          // for each created button
        {
            button.transform.localPosition -= centerOffset;                                                 // Take the position of the button and take the distance to move to the origin of the center
        }
    }
    #endregion
}
