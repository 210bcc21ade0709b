/*
 * Singleton that switches between the gameplay HUD and the main-menu container, and leaves the
 * choice of menu page to UI_MainMenu. Instance finds an existing UIManager in the scene, or
 * creates one that survives scene loads. Awake keeps the first instance and destroys later
 * duplicates. setUI hides one root, sets the other to the requested active flag, and records the
 * type in currentUI.
 */
using UnityEngine;

public class UIManager : MonoBehaviour 
{
    public enum UIType
    {
        NONE,
        GAME_PLAY,
        MAIN_MENU_HOME,
        MAIN_MENU_LEVELS,
        MAIN_MENU_PAUSE,
        MAIN_MENU_GAME_OVER,
        MAIN_MENU_GAME_WIN
    }

    /// <summary>
    /// Last type passed to setUI. It is recorded even for NONE, which changes nothing on screen.
    /// </summary>
    public UIType currentUI;

    public UI_GamePlay uiGamePlay;
    public UI_MainMenu uiManinMenu;

    private static UIManager mInstance;

    void Start()
    {
        resetAllUIs();
        setUI(UIType.MAIN_MENU_HOME, true);
    }

    public void resetAllUIs()
    {
        NGUITools.SetActiveSelf(uiGamePlay.gameObject, false);
        NGUITools.SetActiveSelf(uiManinMenu.gameObject, false);
    }

    /// <summary>
    /// True once an instance has been assigned. Unlike Instance, it does no lookup and creates
    /// nothing.
    /// </summary>
    public static bool isActive
    {
        get
        {
            return mInstance != null;
        }
    }

    public static UIManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                // The lookup also finds a UIManager in the scene whose Awake has not yet run.
                mInstance = FindObjectOfType(typeof(UIManager)) as UIManager;

                if (mInstance == null)
                {
                    GameObject instanceObject = new GameObject("UIManager");
                    DontDestroyOnLoad(instanceObject);
                    mInstance = instanceObject.AddComponent<UIManager>();
                }
            }

            return mInstance;
        }
    }


    void Awake()
    {
        // The first instance to reach Awake takes the slot; any later one destroys its whole
        // GameObject.
        if (mInstance == null) 
        {
            mInstance = this;
            DontDestroyOnLoad(this.gameObject);
        } 
        else 
        {
            Destroy(this.gameObject);
        }
    }

    public void setUI(UIType type, bool active)
    {
        switch (type) 
        {
            // The menu root is hidden before the HUD is set, and the HUD gets a short 0.4 s scale
            // punch.
            case UIType.GAME_PLAY:
                NGUITools.SetActiveSelf(uiManinMenu.gameObject, false);
                NGUITools.SetActiveSelf(uiGamePlay.gameObject, active);

                iTween.PunchScale(uiGamePlay.gameObject, new Vector3(1.005f, 1.005f, 1.005f), 0.4f);
                break;
            case UIType.MAIN_MENU_HOME:
                NGUITools.SetActiveSelf(uiGamePlay.gameObject, false);
                // For menu types, the active flag applies to the menu root, and
                // UI_MainMenu.setMenu then picks the page.
                NGUITools.SetActiveSelf(uiManinMenu.gameObject, active);
                uiManinMenu.setMenu(UIType.MAIN_MENU_HOME);
                break;
            case UIType.MAIN_MENU_PAUSE:
                NGUITools.SetActiveSelf(uiGamePlay.gameObject, false);
                NGUITools.SetActiveSelf(uiManinMenu.gameObject, active);
                uiManinMenu.setMenu(UIType.MAIN_MENU_PAUSE);
                break;
            case UIType.MAIN_MENU_LEVELS:
                NGUITools.SetActiveSelf(uiGamePlay.gameObject, false);
                NGUITools.SetActiveSelf(uiManinMenu.gameObject, active);
                uiManinMenu.setMenu(UIType.MAIN_MENU_LEVELS);
                break;
            case UIType.MAIN_MENU_GAME_OVER:
                NGUITools.SetActiveSelf(uiGamePlay.gameObject, false);
                NGUITools.SetActiveSelf(uiManinMenu.gameObject, active);
                uiManinMenu.setMenu(UIType.MAIN_MENU_GAME_OVER);
                break;
            case UIType.MAIN_MENU_GAME_WIN:
                NGUITools.SetActiveSelf(uiGamePlay.gameObject, false);
                NGUITools.SetActiveSelf(uiManinMenu.gameObject, active);
                uiManinMenu.setMenu(UIType.MAIN_MENU_GAME_WIN);
                break;
            default:
                break;
        }

        currentUI = type;
    }
}
