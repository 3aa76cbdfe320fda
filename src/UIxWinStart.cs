/*
 * Fills the level-start window with the player's level number and target score and spawns a copy
 * of the entry effect. On OK it moves whichever of GameRoot and GameWarRoot exist into their Play
 * state.
 */
using UnityEngine;

public class UIxWinStart : UIxWindow
{
    public ParticleSystem mEffectPre;
    public UILabel mUILevel;
    public UILabel mUIScore;

    protected override void OnUIEnable()
    {
        // When no level data matches gainLevel, nothing is shown or spawned.
        LevelData level = GameData.gInstance.GetLevel(GamePlayer.main.gainLevel);
        if (level != null)
        {
            if (mUILevel)
            {
                // One is added to the id for display, so id 0 is shown as 1.
                mUILevel.text = (level.id + 1).ToString();
            }
            if (mUIScore)
            {
                mUIScore.text = GamePlayer.main.targetScore.ToString();
            }
            if (mEffectPre)
            {
                Instantiate(mEffectPre);
            }
        }
    }

    protected override void OnUIEvent(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            if (GameRoot.gInstance)
            {
                GameRoot.gInstance.ChangeState(GameRoot.State.Play);
            }
            if (GameWarRoot.gInstance)
            {
                GameWarRoot.gInstance.ChangeState(GameWarRoot.State.Play);
            }
        }
    }
}
