/*
 * Sets up the in-game HUD by finding each child panel by name or path and calling its Init in a
 * fixed order, then hides the whole UI until TurnOnUI is called. instance is set first, so it is
 * already available while those Init calls run.
 */
using UnityEngine;

public class InGameUI : MonoBehaviour
{

    public static InGameUI instance;

    public void Init()
    {
        instance = this;
        // transform.Find searches only direct children unless given a path, as with
        // "HudList/HudQuestList" below. A missing name returns null, and the next line then
        // throws.
        Transform invManager = transform.Find("InventoryManager");
        invManager.gameObject.GetComponent<InventoryManager>().Init();
        invManager.gameObject.GetComponent<ItemCombinationMaster>().Init();

        // GameStats sits under InventoryManager, so it is found from invManager rather than from
        // the root.
        Transform gameStats = invManager.Find("GameStats");
        gameStats.gameObject.GetComponent<GameStats>().Init();

        Transform dialogPanel = transform.Find("DialogManager");
        dialogPanel.gameObject.GetComponent<DialogManager>().Init();

        Transform choicePanel = transform.Find("ChoiceBox");
        choicePanel.gameObject.GetComponent<ChoiceBox>().Init();

        Transform optionsScreen = transform.Find("OptionsScreen");
        optionsScreen.gameObject.GetComponent<StatusScreenManager>().Init();

        Transform questScreen = transform.Find("QuestScreen");
        questScreen.gameObject.GetComponent<QuestScreen>().Init();

        Transform quitGameScreen= transform.Find("QuitGameScreen");
        quitGameScreen.gameObject.GetComponent<QuitGameScreen>().Init();

        Transform controlsScreen = transform.Find("ControlsScreen");
        controlsScreen.gameObject.GetComponent<ControlsScreen>().Init();

        Transform questList = transform.Find("HudList/HudQuestList");
        questList.gameObject.GetComponent<HudQuestList>().Init();

        Transform autosave = transform.Find("Autosave/AutosaveList");
        autosave.gameObject.GetComponent<AutosaveList>().Init();

        Transform playerTips = transform.Find("PlayerTips/PlayerTipsList");
        playerTips.gameObject.GetComponent<PlayerTipsList>().Init();

        Transform miniGameInfo = transform.Find("MiniGameInfo/MiniGameInfoList");
        miniGameInfo.gameObject.GetComponent<MiniGameInfoList>().Init();

        Transform textMessages = transform.Find("TextMessages");
        textMessages.gameObject.GetComponent<TextMessages>().Init();

        // Runs last, so every child's Init happens while the objects are still active. QuestScreen
        // and QuitGameScreen also hide themselves in their own Init.
        TurnOffUI();
    }

    public void TurnOnUI()
    {
        gameObject.SetActive(true);
    }
    public void TurnOffUI()
    {
        gameObject.SetActive(false);
    }
}
