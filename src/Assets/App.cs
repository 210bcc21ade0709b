/*
 * Opens the store page named by a constant through Application.OpenURL.
 */
using UnityEngine;

public class App
{
    public const string APP_STORE_URL = "https://play.google.com/store/apps/details?id=com.example.tractor";

    public static void openAppStore()
    {
        Application.OpenURL(APP_STORE_URL);
    }
}
