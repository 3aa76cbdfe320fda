/*
 * Stores every supported value as a PlayerPrefs string and parses it back on read. Numbers, bool,
 * DateTime and enums go through ToString and then TryParse or Enum.Parse. Vectors and quaternions
 * are written as parenthesised, comma-separated text and split apart again. Typed getters such as
 * GetInt return a fixed default for a missing key, while Get(Type, key) returns a boxed value or
 * null. Every value shares the one string slot, so a key must be read with the getter that matches
 * the type it was saved with.
 */
using UnityEngine;
using System;

public class KxPlayerPrefs {

    /// <summary>
    /// Returns true for a key written by any Set overload, since each one stores a string.
    /// </summary>
    public static bool HasKey(string key){
        return PlayerPrefs.HasKey(key);
    }

    //****************** 数据保存 ***********************
    public static void Set(String key, int value){
        // The value is stored as text, so it is read back with GetInt here and not with
        // PlayerPrefs.GetInt.
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Set(String key, float value){
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Set(String key, short value){
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Set(String key, long value){
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Set(String key, bool value){
        // The stored text is "True" or "False"; bool.TryParse in GetBool accepts either,
        // regardless of case.
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Set(String key, double value){
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Set(String key, uint value){
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Set(String key, ushort value){
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Set(String key, ulong value){
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Set(String key, DateTime value){
        // Written in the current culture's general date format, which holds whole seconds, so the
        // value read back has no fraction of a second.
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Set(String key, Vector2 value){
        // Vector ToString() gives text such as "(1.0, 2.0)" rounded to one decimal; the "R" format
        // keeps every digit, so 1.25 reads back as 1.25.
        PlayerPrefs.SetString(key, value.ToString("R"));
    }

    public static void Set(String key, Vector3 value){
        PlayerPrefs.SetString(key, value.ToString("R"));
    }

    public static void Set(String key, Vector4 value){
        PlayerPrefs.SetString(key, value.ToString("R"));
    }

    public static void Set(String key, Quaternion value){
        PlayerPrefs.SetString(key, value.ToString("R"));
    }

    public static void Set(String key, Enum value){
        // Stores the enum member's name rather than its number.
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void Set(String key, String value){
        // Stored unchanged; Get(typeof(String), key) returns the same text.
        PlayerPrefs.SetString(key, value);
    }

    //****************** 数据读取 ***********************
    public static int GetInt(String key){
        // A missing key and unparsable text both give 0, because TryParse sets value to 0 when it
        // fails. A number saved with Set(key, long) above int.MaxValue, such as 3000000000, also
        // reads back as 0.
        if(PlayerPrefs.HasKey(key)){
            int value;
            int.TryParse(PlayerPrefs.GetString(key), out value);
            return value;
        }
        return 0;
    }

    public static uint GetUInt(String key){
        // Text with a minus sign, such as "-5" saved through Set(key, int), fails to parse here
        // and gives 0.
        if(PlayerPrefs.HasKey(key)){
            uint value;
            uint.TryParse(PlayerPrefs.GetString(key), out value);
            return value;
        }
        return 0;
    }

    public static float GetFloat(String key){
        if(PlayerPrefs.HasKey(key)){
            float value;
            // Any float text is read; a value saved as an int, such as "7", parses as 7.0.
            float.TryParse(PlayerPrefs.GetString(key), out value);
            return value;
        }
        return 0.0f;
    }

    public static double GetDouble(String key){
        if(PlayerPrefs.HasKey(key)){
            double value;
            double.TryParse(PlayerPrefs.GetString(key), out value);
            return value;
        }
        return 0.0d;
    }

    public static short GetShort(String key){
        if(PlayerPrefs.HasKey(key)){
            short value;
            short.TryParse(PlayerPrefs.GetString(key), out value);
            return value;
        }
        return 0;
    }

    public static ushort GetUShort(String key){
        if(PlayerPrefs.HasKey(key)){
            ushort value;
            ushort.TryParse(PlayerPrefs.GetString(key), out value);
            return value;
        }
        return 0;
    }

    public static bool GetBool(String key){
        if(PlayerPrefs.HasKey(key)){
            bool value;
            // Anything other than "true" or "false" in some casing, including "1", gives false.
            bool.TryParse(PlayerPrefs.GetString(key), out value);
            return value;
        }
        return false;
    }

    public static DateTime GetDateTime(String key){
        if(PlayerPrefs.HasKey(key)){
            DateTime value;
            DateTime.TryParse(PlayerPrefs.GetString(key), out value);
            return value;
        }
        // A missing key returns the current time, whereas text that fails to parse returns
        // DateTime.MinValue, the default TryParse leaves in value.
        return DateTime.Now;
    }

    public static Vector2 GetVector2(String key){
        if(PlayerPrefs.HasKey(key)){
            String value = PlayerPrefs.GetString(key);
            // Drops the first and last characters, the parentheses, and splits on commas, so
            // "(1.5, 2.25)" gives "1.5" and " 2.25". Unlike the TryParse getters, float.Parse
            // throws on malformed text, and too few parts throw IndexOutOfRangeException.
            String[] temp = value.Substring(1, value.Length - 2).Split(',');
            float x = float.Parse(temp[0]);
            float y = float.Parse(temp[1]);
            return new Vector2(x, y);
        }
        return Vector2.zero;
    }

    public static Vector3 GetVector3(String key){
        if(PlayerPrefs.HasKey(key)){
            String value = PlayerPrefs.GetString(key);
            // Parsed the same way as GetVector2, taking three parts.
            String[] temp = value.Substring(1, value.Length - 2).Split(',');
            float x = float.Parse(temp[0]);
            float y = float.Parse(temp[1]);
            float z = float.Parse(temp[2]);
            return new Vector3(x, y, z);
        }
        return Vector3.zero;
    }

    public static Vector4 GetVector4(String key){
        if(PlayerPrefs.HasKey(key)){
            String value = PlayerPrefs.GetString(key);
            // Takes four parts, in the x, y, z, w order in which Vector4 writes them.
            String[] temp = value.Substring(1, value.Length - 2).Split(',');
            float x = float.Parse(temp[0]);
            float y = float.Parse(temp[1]);
            float z = float.Parse(temp[2]);
            float w = float.Parse(temp[3]);
            return new Vector4(x, y, z, w);
        }
        return Vector4.zero;
    }

    public static Quaternion GetQuaternion(String key){
        if(PlayerPrefs.HasKey(key)){
            String value = PlayerPrefs.GetString(key);
            String[] temp = value.Substring(1, value.Length - 2).Split(',');
            float x = float.Parse(temp[0]);
            float y = float.Parse(temp[1]);
            float z = float.Parse(temp[2]);
            float w = float.Parse(temp[3]);
            return new Quaternion(x, y, z, w);
        }
        // A missing key gives the identity rotation rather than an all-zero quaternion.
        return Quaternion.identity;
    }

    public static T GetEnum<T>(String key){
        if(PlayerPrefs.HasKey(key)){
            // Enum.Parse matches by member name and throws for text that names no member of T; T
            // must be an enum type.
            return (T)Enum.Parse(typeof(T), PlayerPrefs.GetString(key));
        }
        // default(T) is the enum's zero value, whether or not T declares a member with that value.
        return default(T);
    }

    /// <summary>
    /// Returns the value boxed as object, so the caller casts it, for example (int)Get(typeof(int),
    /// key). Null means either a missing key or a type not handled below, such as byte.
    /// </summary>
    public static object Get(Type type, String key){
        if(!PlayerPrefs.HasKey(key)){
            return null;
        }
        String value = PlayerPrefs.GetString(key);
        // Types are matched exactly, and each numeric branch falls back to 0 on unparsable text,
        // as the typed getters do.
        if(type == typeof(int)){
            int valueInt;
            int.TryParse(value, out valueInt);
            return valueInt;
        }else if(type == typeof(uint)){
            uint valueUint;
            uint.TryParse(value, out valueUint);
            return valueUint;
        }else if(type == typeof(short)){
            short valueShort;
            short.TryParse(value, out valueShort);
            return valueShort;
        }else if(type == typeof(ushort)){
            ushort valueUShort;
            ushort.TryParse(value, out valueUShort);
            return valueUShort;
        }else if(type == typeof(bool)){
            bool valueBool;
            bool.TryParse(value, out valueBool);
            return valueBool;
        }else if(type == typeof(long)){
            long valueLong;
            long.TryParse(value, out valueLong);
            return valueLong;
        }else if(type == typeof(String)){
            return value;
        }else if(type == typeof(float)){
            float valueFloat;
            float.TryParse(value, out valueFloat);
            return valueFloat;
        }else if(type == typeof(double)){
            double valueDouble;
            double.TryParse(value, out valueDouble);
            return valueDouble;
        }else if(type == typeof(DateTime)){
            DateTime valueDateTime;
            DateTime.TryParse(value, out valueDateTime);
            return valueDateTime;
        }else if(type == typeof(Vector2)){
            // Reads again the same string already held in value; parsing matches GetVector2 and
            // throws on malformed text.
            String valueV2 = PlayerPrefs.GetString(key);
            String[] tempV2 = valueV2.Substring(1, valueV2.Length - 2).Split(',');
            float xV2 = float.Parse(tempV2[0]);
            float yV2 = float.Parse(tempV2[1]);
            return new Vector2(xV2, yV2);
        }else if(type == typeof(Vector3)){
            String valueV3 = PlayerPrefs.GetString(key);
            String[] tempV3 = valueV3.Substring(1, valueV3.Length - 2).Split(',');
            float xV3 = float.Parse(tempV3[0]);
            float yV3 = float.Parse(tempV3[1]);
            float zV3 = float.Parse(tempV3[2]);
            return new Vector3(xV3, yV3, zV3);
        }else if(type == typeof(Vector4)){
            String valueV4 = PlayerPrefs.GetString(key);
            String[] tempV4 = valueV4.Substring(1, valueV4.Length - 2).Split(',');
            float xV4 = float.Parse(tempV4[0]);
            float yV4 = float.Parse(tempV4[1]);
            float zV4 = float.Parse(tempV4[2]);
            float wV4 = float.Parse(tempV4[3]);
            return new Vector4(xV4, yV4, zV4, wV4);
        }else if(type == typeof(Quaternion)){
            String valueQ = PlayerPrefs.GetString(key);
            String[] tempQ = valueQ.Substring(1, valueQ.Length - 2).Split(',');
            float xQ = float.Parse(tempQ[0]);
            float yQ = float.Parse(tempQ[1]);
            float zQ = float.Parse(tempQ[2]);
            float wQ = float.Parse(tempQ[3]);
            return new Quaternion(xQ, yQ, zQ, wQ);
        }else if(type.IsEnum){
            return Enum.Parse(type, value);
        }
        return null;
    }
}
