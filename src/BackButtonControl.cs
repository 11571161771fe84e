/*
 * Toggles an exit-confirmation panel with Escape, hiding whichever of the home screen or main menu
 * was last seen active and restoring it on the next Escape.
 */
using UnityEngine;

public class BackButtonControl : MonoBehaviour
{
    public GameObject homeScreen;
    public GameObject mainMenu;
    public GameObject exitGame;
    public GameObject returningMenu;
    // Update is called once per frame
    private void Update()
    {
        if (homeScreen.activeSelf == true) returningMenu = homeScreen;
        else if (mainMenu.activeSelf == true) returningMenu = mainMenu;

        if (Input.GetKeyUp(KeyCode.Escape) && exitGame.activeSelf == false)
        {
            exitGame.SetActive(true);
            returningMenu.SetActive(false);
            // Returning here keeps the second check from closing the panel in the same frame it
            // opened.
            return;
        }
        if (Input.GetKeyUp(KeyCode.Escape) && exitGame.activeSelf == true)
        {
            exitGame.SetActive(false);
            returningMenu.SetActive(true);
            return;
        }
    }
}
