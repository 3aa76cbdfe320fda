/*
 * Shows the result of a two-player match: each player's score, a sound, and win, lose or draw
 * effects, with buttons to return to the title or play again.
 */
using KxTool;
using UnityEngine;

public class UIxWinWarAccount : UIxWindow
{
    public KxSound mSound;
    public GameObject mEffectEqual1;
    public GameObject mEffectEqual2;
    public GameObject mEffectFail1;
    public GameObject mEffectFail2;
    public GameObject mEffectSuccess1;
    public GameObject mEffectSuccess2;
    public KxUINumber mScore1;
    public KxUINumber mScore2;

    protected override void OnUIEvent(UIxEvent uiEvent)
    {
        // Buttons are told apart by their message text, not by event id. Game_Again reloads the
        // current level by its index.
        if (uiEvent.message == "Game_Back")
        {
            KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
        }
        else if (uiEvent.message == "Game_Again")
        {
            KxEventManager.Instance.Send(UserEventId.Loading, Application.loadedLevel);
        }
    }

    /// <summary>
    /// Runs once, from UIxWindow.Start, so the scores shown are read when the window first starts
    /// and not on later re-enables.
    /// </summary>
    protected override void OnUIStart()
    {
        if (this.mScore1)
        {
            this.mScore1.SetNumber(GamePlayer.Get(0).gainScore);
        }
        if (this.mScore2)
        {
            this.mScore2.SetNumber(GamePlayer.Get(1).gainScore);
        }
        if (this.mSound)
        {
            this.mSound.Play();
        }
        // Player 0 is compared with player 1. For example, 120 against 80 lights success on side 1
        // and failure on side 2, the reverse result lights the opposite pair, and equal scores
        // light both draw effects.
        if (GamePlayer.Get(0).gainScore > GamePlayer.Get(1).gainScore)
        {
            KxMath.ToActive(this.mEffectSuccess1, true);
            KxMath.ToActive(this.mEffectFail2, true);
        }
        else if (GamePlayer.Get(0).gainScore < GamePlayer.Get(1).gainScore)
        {
            KxMath.ToActive(this.mEffectSuccess2, true);
            KxMath.ToActive(this.mEffectFail1, true);
        }
        else
        {
            KxMath.ToActive(this.mEffectEqual1, true);
            KxMath.ToActive(this.mEffectEqual2, true);
        }
    }
}
