/*
 * Holds a player's gameplay values, each stored through a KxEncryption wrapper that the properties
 * read and write through Get and Set. Coin and jewel balances use player-keyed wrappers built with
 * a name and a number. The gain fields and targetScore are per-round values that GamePlayState
 * sets and resets. Players live in a static list that Get grows on demand, with main as index 0.
 * Static helpers store best scores and bomb counts in KxPlayerPrefs under a prefix plus a key the
 * caller supplies.
 */
using UnityEngine;
using System.Collections.Generic;
using KxTool;

public class GamePlayer
{
    #region -----------------Persistent Object Param------------------------------
    /// <summary>
    /// Shared by all callers for the life of the process; entries are only ever added, never
    /// removed.
    /// </summary>
    private static List<GamePlayer> gList = new List<GamePlayer>();

    private KxEncryptionPlayerInt coin = new KxEncryptionPlayerInt("gCoin", 40000);
    public int userCoin
    {
        get
        {
            return coin.Get();
        }
        set
        {
            coin.Set(value);
        }
    }

    private KxEncryptionPlayerInt jewel = new KxEncryptionPlayerInt("gJewel", 20);
    public int userJewel
    {
        get
        {
            return jewel.Get();
        }
        set
        {
            jewel.Set(value);
        }
    }
    #endregion
    private KxEncryptionInt _gainCombMax = new KxEncryptionInt();
    private KxEncryptionInt _gainComb = new KxEncryptionInt();
    private KxEncryptionFloat _gainPower = new KxEncryptionFloat();
    private KxEncryptionInt _gainLevel = new KxEncryptionInt();
    private KxEncryptionInt _gainScore = new KxEncryptionInt();
    private KxEncryptionInt _gainCoin = new KxEncryptionInt();
    private KxEncryptionInt _gainBomb = new KxEncryptionInt();
    private KxEncryptionInt _gainBombMax = new KxEncryptionInt();
    private KxEncryptionInt _gainLife = new KxEncryptionInt();
    private KxEncryptionInt _targetScore = new KxEncryptionInt();

    public int gainCombMax
    {
        get
        {
            return _gainCombMax.Get();
        }
        set
        {
            _gainCombMax.Set(value);
        }
    }

    public int gainComb
    {
        get
        {
            return _gainComb.Get();
        }
        set
        {
            _gainComb.Set(value);
        }
    }

    public float gainPower
    {
        get
        {
            return _gainPower.Get();
        }
        set
        {
            _gainPower.Set(value);
        }
    }

    public int gainLevel
    {
        get
        {
            return _gainLevel.Get();
        }
        set
        {
            _gainLevel.Set(value);
        }
    }

    public int gainScore
    {
        get
        {
            return _gainScore.Get();
        }
        set
        {
            _gainScore.Set(value);
        }
    }

    public int gainCoin
    {
        get
        {
            return _gainCoin.Get();
        }
        set
        {
            _gainCoin.Set(value);
        }
    }

    public int gainBomb
    {
        get
        {
            return _gainBomb.Get();
        }
        set
        {
            _gainBomb.Set(value);
        }
    }

    public int gainBombMax
    {
        get
        {
            return _gainBombMax.Get();
        }
        set
        {
            _gainBombMax.Set(value);
        }
    }

    public int gainLife
    {
        get
        {
            return _gainLife.Get();
        }
        set
        {
            _gainLife.Set(value);
        }
    }

    public int targetScore
    {
        get
        {
            return _targetScore.Get();
        }
        set
        {
            _targetScore.Set(value);
        }
    }

    public static GamePlayer Get(int Id)
    {
        // Grows the list so that index Id exists: asking for Id 2 on an empty list creates players
        // 0, 1 and 2. A negative Id skips this block, and the list indexer then throws.
        if (Id >= gList.Count)
        {
            for (int i = gList.Count; i <= Id; i++)
            {
                gList.Add(new GamePlayer());
            }
        }
        return gList[Id];
    }

    public static GamePlayer main
    {
        get
        {
            return Get(0);
        }
    }

    public static int GetMaxScore(string key)
    {
        // The stored key is the prefix exactly as written plus key, so the prefix has to stay
        // unchanged for saved values to be found; the same holds for the bomb helpers.
        return KxPlayerPrefs.GetInt("MaxSocre_" + key);
    }
    public static void SetMaxScore(string key,int score)
    {
        KxPlayerPrefs.Set("MaxSocre_" + key, score);
    }

    public static int GetMaxBomb(string key)
    {
        return KxPlayerPrefs.GetInt("MaxBomb_" + key);
    }
    public static void SetMaxBomb(string key, int score)
    {
        KxPlayerPrefs.Set("MaxBomb_" + key, score);
    }

    public int GetComboLevel()
    {
        // Bands are taken on double the main player's power, whichever instance this is called on.
        // gainPower 4 gives 8, which is level 1; the play state's cap of 30 gives 60, which is
        // level 4. Negative values fall through to 0.
        float power = main.gainPower * 2;
        if (power >= 0 && power < 3)
        {
            return 0;
        }
        else if (power >= 3 && power < 10)
        {
            return 1;
        }
        else if (power >= 10 && power < 25)
        {
            return 2;
        }
        else if (power >= 25 && power < 60)
        {
            return 3;
        }
        else if(power >= 60)
        {
            return 4;
        }
        return 0;
    }
}
