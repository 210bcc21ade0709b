/*
 * Menu button whose type, chosen in the Inspector, selects one of nine actions on click. Each
 * action drives the same shared singletons (game state, UI manager, and the game start, game end,
 * GPS and field managers) in an order of its own. Free and level modes differ in the end-manager
 * game mode, whether the GPS arrow is shown, and whether all field weeds are reset or a random
 * field is picked.
 */
using UnityEngine;

public class BtnMenu : MonoBehaviour 
{
    public enum Type
    {
        HOME,
        START,
        START_FREE,
        START_LEVEL,
        REPLAY,
        RESUME,
        PAUSE,
        RATE,
        NEXT
    }

    /// <summary>
    /// Set in the Inspector. OnClick switches on it, and a value outside the enum does nothing.
    /// </summary>
    public Type type;

    void OnClick()
    {
        switch (type) 
        {
            case Type.HOME: doHome();
                break;
            case Type.START: doStart();
                break;
            case Type.START_FREE: doStartFree();
                break;
            case Type.START_LEVEL: doStartLevel();
                break;
            case Type.REPLAY: doReplay();
                break;
            case Type.RESUME: doResume();
                break;
            case Type.PAUSE: doPause();
                break;
            case Type.RATE: doRate();
                break;
            case Type.NEXT: doNext();
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// The current run goes through gameEndedByUser before the home menu is shown, which is the
    /// same end path that replay uses.
    /// </summary>
    void doHome()
    {
        GameStateManager.Instance.setGameState(GameStateManager.GameStates.HOME);

        Managers.Instance.gameEndManager.gameEndedByUser();

        UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_HOME, true);
    }

    /// <summary>
    /// Unlike doStartFree and doStartLevel, this leaves the game mode, the GPS arrow and the fields
    /// as they are.
    /// </summary>
    void doStart()
    {
        Managers.Instance.gameStartManager.restartGame();
        GameStateManager.Instance.setGameState(GameStateManager.GameStates.RUNNING);

        UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, true);
    }

    /// <summary>
    /// The mode is assigned before restartGame runs, so the restart happens with free mode already
    /// set. No target field is chosen, unlike level mode, and all field weeds are reset instead.
    /// </summary>
    void doStartFree()
    {
        Managers.Instance.gameEndManager.gameMode = GameEndManager.GameMode.FREE_MODE;

        Managers.Instance.gameStartManager.restartGame();
        Managers.Instance.gpsManager.setActiveArrow(false);

        Managers.Instance.arableFieldManager.resetAllFieldWeeds(false);

        GameStateManager.Instance.setGameState(GameStateManager.GameStates.RUNNING);

        UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, true);
    }

    /// <summary>
    /// Level mode first shows the gameplay UI and sets RUNNING, then shows the GPS arrow and picks
    /// a random field. Only then does it restart the game, which is the reverse of the order used
    /// in doStartFree.
    /// </summary>
    void doStartLevel()
    {
        Managers.Instance.gameEndManager.gameMode = GameEndManager.GameMode.LEVEL_MODE;

        UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, true);
    

        GameStateManager.Instance.setGameState(GameStateManager.GameStates.RUNNING);

        Managers.Instance.gpsManager.setActiveArrow(true);

        // select field
        Managers.Instance.arableFieldManager.setRandomField();

        Managers.Instance.gameStartManager.restartGame();
    }

    /// <summary>
    /// Replays in the mode of the last run. Both branches end the current run and then restart it.
    /// Level mode then shows the arrow and picks a new random field, while free mode hides the
    /// arrow and resets all field weeds.
    /// </summary>
    void doReplay()
    {
        if (Managers.Instance.gameEndManager.gameMode == GameEndManager.GameMode.LEVEL_MODE)
        {
            Managers.Instance.gameEndManager.gameEndedByUser();

            Managers.Instance.gameStartManager.restartGame();
            GameStateManager.Instance.setGameState(GameStateManager.GameStates.RUNNING);
            UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, true);

            Managers.Instance.gpsManager.setActiveArrow(true);

            // select field
            Managers.Instance.arableFieldManager.setRandomField();
        }
        else
        {
            Managers.Instance.gameEndManager.gameEndedByUser();

            Managers.Instance.gameStartManager.restartGame();
            GameStateManager.Instance.setGameState(GameStateManager.GameStates.RUNNING);

            UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, true);

            Managers.Instance.gpsManager.setActiveArrow(false);

            Managers.Instance.arableFieldManager.resetAllFieldWeeds(false);

        }
    }

    /// <summary>
    /// Only the state and the UI change here; no restart is made, so the paused session carries on.
    /// </summary>
    void doResume()
    {
        GameStateManager.Instance.setGameState(GameStateManager.GameStates.RUNNING);

        UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, true);
    }

    void doPause()
    {
        GameStateManager.Instance.setGameState(GameStateManager.GameStates.PAUSED);

        UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_PAUSE, true);
    }

    void doRate()
    {
        App.openAppStore();
    }

    /// <summary>
    /// Restarts in the same way as doStart and does not itself change the game mode, the field or
    /// the GPS arrow.
    /// </summary>
    void doNext()
    {
        Managers.Instance.gameStartManager.restartGame();
        GameStateManager.Instance.setGameState(GameStateManager.GameStates.RUNNING);

        UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, true);

    }
}
