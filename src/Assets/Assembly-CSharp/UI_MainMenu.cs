/*
 * Holds the five main-menu pages and shows one of them for a given menu type. setMenu hides every
 * page with resetAllMenus and then activates the chosen page together with this container.
 * Non-menu types such as GAME_PLAY or NONE change nothing.
 */
using UnityEngine;

public class UI_MainMenu : MonoBehaviour 
{
    public UIWidget UI_Home;
    public UIWidget UI_Levels;
    public UIWidget UI_GameOver;
    public UIWidget UI_GameWin;
    public UIWidget UI_Pause;

    public void setMenu(UIManager.UIType type)
    {       
        switch (type) 
        {
            case UIManager.UIType.MAIN_MENU_HOME:   resetAllMenus(); setMenuWithAnimation(UI_Home); 
                break;
            case UIManager.UIType.MAIN_MENU_LEVELS: resetAllMenus(); setMenuWithAnimation(UI_Levels); 
                break;
            case UIManager.UIType.MAIN_MENU_PAUSE:  resetAllMenus(); setMenuWithAnimation(UI_Pause); 
                break;
            case UIManager.UIType.MAIN_MENU_GAME_OVER: resetAllMenus(); setMenuWithAnimation(UI_GameOver); 
                break;
            case UIManager.UIType.MAIN_MENU_GAME_WIN: resetAllMenus(); setMenuWithAnimation(UI_GameWin); 
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Hiding every page first means that switching never leaves two pages visible at once.
    /// </summary>
    private void resetAllMenus()
    {
        NGUITools.SetActiveSelf(UI_Home.gameObject, false);
        NGUITools.SetActiveSelf(UI_Pause.gameObject, false); 
        NGUITools.SetActiveSelf(UI_Levels.gameObject, false);
        NGUITools.SetActiveSelf(UI_GameOver.gameObject, false);
        NGUITools.SetActiveSelf(UI_GameWin.gameObject, false);
    }

    private void setMenuWithAnimation(UIWidget newMenu)
    {
        // The container is activated as well, so the page becomes visible even if the container
        // was hidden.
        NGUITools.SetActiveSelf(gameObject, true);

        NGUITools.SetActiveSelf(newMenu.gameObject, true);
    }
}
