/*
 * Level-select button that looks dimmed while its level is locked, and on click starts that level
 * and switches to gameplay.
 */
using UnityEngine;

public class BtnLevel : MonoBehaviour 
{
    public int levelNumber = 1;

    /// <summary>
    /// Recomputed on every enable, so the lock state follows progress made since the menu was last
    /// shown.
    /// </summary>
    private bool isLevelUncloked = false;
    private UIButton uiButton;
    private UISprite uiSprite;

    void Awake()
    {
        uiButton = gameObject.GetComponent<UIButton>();
        uiSprite = gameObject.GetComponent<UISprite>();
    }

    void OnEnable()
    {
        Debug.Log("ENABLING>>> LEVEL BUTTON " + levelNumber);

        // A level is unlocked once the last achieved level reaches its number. For example, a last
        // achieved level of 3 unlocks buttons 1 to 3 and dims button 4 and above to half alpha.
        if (GameDataManager.Instance.gameData.playerLastAcheivedLevel >= levelNumber)
        {
            isLevelUncloked = true;
            uiSprite.alpha = 1f;
        }
        else
        {
            isLevelUncloked = false;
            uiSprite.alpha = 0.5f;
        }
    }

    void OnClick()
    {
        if (isLevelUncloked)
        {
            Managers.Instance.levelManager.startLevel(levelNumber);

            Managers.Instance.gameStartManager.restartGame();
            GameStateManager.Instance.setGameState(GameStateManager.GameStates.RUNNING);
            UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, true);
        }
        else {
            // A locked button only reapplies the dimmed alpha, and nothing is started.
            uiSprite.alpha = 0.5f;
        }
    }
}
