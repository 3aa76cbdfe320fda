/*
 * Runs the timed play phase of a round as a state object that GameRoot drives through Enter,
 * Execute and Exit. Enter loads the level for GamePlayer.main.gainLevel, reuses or creates the
 * shoot mode, and starts music, animation and combo tracking. It also subscribes to the goal and
 * revive events; Exit undoes those steps and resets the per-round player and prop values. Execute
 * dispatches on an inner Play/Revive state: Play steps shooting and combos until the clock stops,
 * then Revive hands control to the Account state once. Goal events add score from the current
 * combo, and a prop timer can spawn prop prefabs at random intervals.
 */
using UnityEngine;
using System.Collections.Generic;
using KxTool;

public class GamePlayState : GameState
{
    public enum State
    {
        Play,
        Revive
    }

    protected GameShoot mShoot;

    /// <summary>
    /// Seconds elapsed toward the next prop spawn, compared in UpdateBrushProp with mBrushTimeCell,
    /// the randomly chosen interval.
    /// </summary>
    protected float mBrushTime;
    protected float mBrushTimeCell;
    /// <summary>
    /// Used both as a GameData prop ID and as an index into root.mPropPres.
    /// </summary>
    protected int mBrushId;

    /// <summary>
    /// Lets OnGoalin send the level-goal event only once per entry into this state; Enter sets it
    /// back to true.
    /// </summary>
    protected bool mIsFirstSuccess;

    /// <summary>
    /// One-shot flag for the inner state. ChangeState re-arms it only on a real change, so setting
    /// the same state again does not re-arm OnStateRevive.
    /// </summary>
    protected bool mIsFirst = true;
    protected State mState;
    protected void ChangeState(State state)
    {
        if(mState != state)
        {
            mState = state;
            mIsFirst = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Registers this object as the handler for GameRoot's Play state, but only when the
        // GameRoot singleton already exists.
        if (GameRoot.gInstance)
        {
            GameRoot.gInstance.Add(GameRoot.State.Play, this);
        }
    }

    public override void Enter(GameRoot root)
    {
        LevelData level = GameData.gInstance.GetLevel(GamePlayer.main.gainLevel);
        // Without level data nothing is set up or subscribed, and the round goes straight to the
        // Account state.
        if(level == null)
        {
            GameRoot.gInstance.ChangeState(GameRoot.State.Account);
            return;
        }

        // The shoot mode is built once, from GameCommon.gCurrentLevel at first entry, and later
        // entries reuse that same object. A level type outside Arcade, Survival and the Fancy01 to
        // Fancy05 range creates none.
        if (mShoot != null)
        {
            mShoot.Enter();
        }
        else
        {
            if (GameCommon.gCurrentLevel == GameLevelType.Arcade)
            {
                mShoot = new GameShootArcade(root.mHandle);
                mShoot.Enter();
            }
            else if (GameCommon.gCurrentLevel == GameLevelType.Survival)
            {
                mShoot = new GameShootSurvival(root.mHandle);
                mShoot.Enter();
            }
            else if (GameCommon.gCurrentLevel >= GameLevelType.Fancy01
                  && GameCommon.gCurrentLevel <= GameLevelType.Fancy05)
            {
                mShoot = new GameShootFancy(root.mHandle);
                mShoot.Enter();
            }
        }

        if (root.mSounds.MusicGame)
        {
            root.mSounds.MusicGame.Playing(0.5f);
        }

        // A level whose animationSpeed is zero or negative leaves the animation untouched.
        if(root.mAnimation && level.animationSpeed > 0)
        {
            root.mAnimation[level.animation].speed = level.animationSpeed;

            if(!root.mAnimation.isPlaying)
            {
                root.mAnimation.Play();
            }
        }

        KxMath.ToActive(root.mButtonPause, true);

        KxEventManager.Instance.Send(UserEventId.Game_Arcade_Start);
        // Exit removes these same two handlers, so each Enter has to be matched by an Exit before
        // the next Enter.
        KxEventManager.Instance.Add(UserEventId.Goalin, OnGoalin);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_Revive, OnRevive);

        GamePlugin.gInstance.CollectStartLevel(Application.loadedLevelName);

        GameComb.gInstance.Play();

        GamePlayer.main.targetScore = level.target;
        mIsFirstSuccess = true;

        // On the first Enter mState already holds its default, Play, so this leaves mIsFirst at
        // its initial true.
        ChangeState(State.Play);
    }

    public override void Execute(GameRoot root)
    {
        switch (mState)
        {
            case State.Play:
                {
                    OnStatePlay(root);
                }
                break;
            case State.Revive:
                {
                    OnStateRevive(root);
                }
                break;
        }
    }

    public override void Exit(GameRoot root)
    {
        if (mShoot != null)
        {
            mShoot.Exit();
        }
        GameComb.gInstance.Stop();

        KxMath.ToActive(root.mButtonPause, false);

        // Switches off each prop effect and the ball-reward effect by sending its event with
        // false.
        KxEventManager.Instance.Send(UserEventId.Prop_Magnet, false);
        KxEventManager.Instance.Send(UserEventId.Prop_Large, false);
        KxEventManager.Instance.Send(UserEventId.Prop_Rainbow, false);
        KxEventManager.Instance.Send(UserEventId.Prop_AddBall, false);

        KxEventManager.Instance.Send(UserEventId.Effect_Ball_Reward, false);

        KxEventManager.Instance.Remove(UserEventId.Goalin, OnGoalin);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Revive, OnRevive);

        GamePlugin.gInstance.CollectFinishLevel(Application.loadedLevelName);

        GamePlayer.main.gainComb = 0;
        GamePlayer.main.gainPower = 0;
        GamePlayer.main.targetScore = 0;

        if(root.mAnimation)
        {
            // Rewinds level 0's animation clip to its first frame. Enabling the state, sampling
            // and disabling it again applies that pose once without leaving the clip playing.
            LevelData level = GameData.gInstance.GetLevel(0);
            root.mAnimation[level.animation].time = 0;
            root.mAnimation[level.animation].enabled = true;
            root.mAnimation.Sample();
            root.mAnimation[level.animation].enabled = false;
        }

        // Clears the prop flags and counts for enum values from Magnet up to, but not including,
        // 4.
        for (GamePropType t = GamePropType.Magnet; (int)t < 4; t++)
        {
            GameCommon.gIsProping[t] = false;
        }

        for (GamePropType t = GamePropType.Magnet; (int)t < 4; t++)
        {
            GameCommon.gPropCounts[t] = 0;
        }
    }

    public virtual bool OnStatePlay(GameRoot root)
    {
        // UpdateTime returning false ends the round. It is a win when gainScore has reached
        // targetScore (e.g. 120 against 100) and a loss otherwise, and the combo is zeroed either
        // way.
        if (!root.mUIClock.UpdateTime())
        {
            if (GamePlayer.main.targetScore <= GamePlayer.main.gainScore)
            {
                KxEventManager.Instance.Send(UserEventId.Game_Arcade_Win);
                GameCommon.gIsSuccess = true;
                GamePlayer.main.gainComb = 0;
            }
            else
            {
                GameCommon.gIsSuccess = false;
                GamePlayer.main.gainComb = 0;
            }

            KxMath.ToActive(root.mButtonPause, false);

            ChangeState(State.Revive);
            return false;
        }

        mShoot.Execute();
        GameComb.gInstance.Execute();
        // Power follows the combo at half rate, capped at 30: a combo of 10 gives 5, and any combo
        // of 60 or more gives 30.
        GamePlayer.main.gainPower = Mathf.Min(GamePlayer.main.gainComb * 0.5f, 30);
        return true;
    }

    public virtual bool OnStateRevive(GameRoot root)
    {
        // Only the first tick after entering Revive acts, switching GameRoot to Account; later
        // ticks do nothing and return true.
        if(mIsFirst)
        {
            mIsFirst = false;
            root.ChangeState(GameRoot.State.Account);
            return false;
        }
        return true;
    }

    public virtual void OnGoalin(params object[] args)
    {
        // GameComb updates first, so the combo used for scoring already counts this goal.
        GameComb.gInstance.Goalin();
        // A combo under 3 scores 1 before scaling; from 3 up the combo itself is the multiplier,
        // so combo 5 with gScoreScale 2 adds 10.
        int addscore = (GamePlayer.main.gainComb < 3 ? 1 : GamePlayer.main.gainComb) * GameCommon.gScoreScale;
        GamePlayer.main.gainScore += addscore;
        // args must hold at least two values; the first two go to the goal effect along with the
        // points added.
        KxEventManager.Instance.Send(UserEventId.Effect_Goalin, args[0], args[1], addscore);
        // Shows the remaining score, clamped at zero: a target of 100 with 120 scored shows 0.
        GameRoot.gInstance.SetScore(Mathf.Clamp(GamePlayer.main.targetScore - GamePlayer.main.gainScore, 0, int.MaxValue));
        GameRoot.gInstance.SetScoreAll(GamePlayer.main.gainScore);

        if(GamePlayer.main.gainScore >= GamePlayer.main.targetScore
            && mIsFirstSuccess)
        {
            KxEventManager.Instance.Send(UserEventId.Game_Arcade_Achieve_Level_Goal);
            mIsFirstSuccess = false;
        }
    }

    public virtual void OnRevive(params object[] args)
    {

    }

    public virtual void BrushProp()
    {
        mBrushId = GameData.gInstance.GetRandomProp();
        BrushProp(mBrushId);
    }

    public virtual void BrushProp(int ID)
    {
        mBrushId = ID;

        PropData data = GameData.gInstance.GetProp(mBrushId);
        // If no prop data exists for the ID, mBrushId still changes, but the timer keeps its
        // previous interval and elapsed time.
        if (data != null)
        {
            mBrushTimeCell = Random.Range(data.minTime, data.maxTime);
            mBrushTime = 0;
        }
    }

    public virtual void UpdateBrushProp(GameRoot root)
    {
        // The timer is frozen while the Reward prop is active.
        if(!GameCommon.gIsProping[GamePropType.Reward])
        {
            // Both timer fields start at zero, so unless BrushProp has set an interval, the first
            // update goes straight to spawning.
            if (mBrushTime < mBrushTimeCell)
            {
                mBrushTime += Time.deltaTime;
            }
            else
            {
                // An ID outside root.mPropPres spawns nothing, but a new prop and interval are
                // still chosen.
                if (mBrushId >= 0 & mBrushId < root.mPropPres.Count)
                {
                    Object.Instantiate(root.mPropPres[mBrushId]);
                }

                BrushProp();
            }
        }
    }
}
