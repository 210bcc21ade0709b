/*
 * Button that opens a store page for another game. It is shown only on Android and in the macOS or
 * Windows editor.
 */
using UnityEngine;

public class BtnTryNewGame : MonoBehaviour 
{
    public const string TRY_GAME_URL = "https://play.google.com/store/apps/details?id=com.example.newgame";

    
    public BtnTryNewGame()
    {

    }

    // Use this for initialization
    void Start ()
    {

        // On any other platform the button's object is deactivated in Start, so it receives no
        // clicks there.
        if (Application.platform != RuntimePlatform.Android &&
            Application.platform != RuntimePlatform.OSXEditor &&
            Application.platform != RuntimePlatform.WindowsEditor   )
        {
            gameObject.SetActive(false);
        }

    }


    void OnClick()
    {
        Application.OpenURL(TRY_GAME_URL);
    }
}
