/*
 * Keeps a string key-value store in memory and saves it as one PlayerPrefs string under
 * "MasterString", with entries written as key:value and joined by semicolons. The table loads
 * lazily on the first read, write, delete or key check. Every change rebuilds the whole string and
 * writes it back, so the cached string, the table and the saved pref stay in step. Typed getters
 * and setters go through strings. A boolean is stored as the value 1 or as an absent key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class Database : MonoBehaviour
{
    /// <summary>
    /// The serialised form of MasterTable. Null until the first write, SetMasterString or
    /// GetMasterString call fills it.
    /// </summary>
    static string MasterString;
    static Dictionary<string, string> MasterTable;

    /// <summary>
    /// Returns the stored value, or v when the key is absent. The first call of any accessor loads
    /// the table from PlayerPrefs.
    /// </summary>
    public static string GetString(string key, string v = "")
    {
        if(MasterTable == null)
        {
            MasterTable = GetTable();
        }
        
        if(MasterTable.ContainsKey(key))
            return MasterTable[key];
        return v;
    }

    public static long GetLong(string key, long i = 0)
    {
        string str = GetString(key, string.Empty);
        if(string.IsNullOrEmpty(str)) 
            return i;
        
        // TryParse writes 0 into i when parsing fails, so a stored value that is not a number
        // yields 0, not the caller's default.
        long.TryParse(str, out i);
        
        return i;
    }

    public static float GetFloat(string key, float f = 0)
    {
        string str = GetString(key, string.Empty);
        if(string.IsNullOrEmpty(str)) 
            return f;
        
        // As in GetLong, a value that does not parse gives 0, not f.
        float.TryParse(str, out f);
        
        return f;
    }

    /// <summary>
    /// Adds or overwrites the entry, then serialises the whole table again and saves it. Each write
    /// therefore costs one pass over every entry.
    /// </summary>
    public static void Set(string k, string v)
    {
        if(MasterTable == null)
        {
            MasterTable = GetTable();
        }

        if(MasterTable.ContainsKey(k))
        {
            MasterTable[k] = v;
        }
        else
        {
            MasterTable.Add(k ,
                            v);
        }
        MasterString = GetMasterString(MasterTable);
        PlayerPrefs.SetString("MasterString",
                              MasterString);
    }

    public static void SetString(string k, string v)
    {
        Set(k, v);
    }

    public static void SetLong(string k, long v)
    {
        Set(k, v.ToString());
    }

    public static void SetFloat(string k, float v)
    {
        Set(k, v.ToString());
    }

    /// <summary>
    /// Parses a serialised string into a new dictionary. An empty argument means the saved pref is
    /// read instead. For example, "a:1;b:2" gives a→1 and b→2, and an empty string gives an empty
    /// table.
    /// </summary>
    public static Dictionary<string, string> GetTable(string master_string = "")
    {
        if(master_string == string.Empty) 
            master_string = PlayerPrefs.GetString("MasterString");
        
        var arr = master_string.Split(';');
        
        var res = new Dictionary<string, string>();
        
        if(string.IsNullOrEmpty(master_string))
        {
            return res;
        }

        foreach(var item in arr)
        {
            var d = item.Split(':');
            
            // Each entry is split on ':' and only the first two pieces are kept as key and value.
            // A repeated key makes Add throw.
            res.Add(d[0], d[1]);
        }

        return res;
    }

    /// <summary>
    /// With no table, it returns the cached string, or the saved pref when there is no cached
    /// string. With a table, it builds "k1:v1;k2:v2" in key enumeration order.
    /// </summary>
    public static string GetMasterString(Dictionary<string, string> table
                                     = null)
    {
        if(table == null)
        {
            if(!string.IsNullOrEmpty(MasterString))
            {
                return MasterString;
            }
            
            return PlayerPrefs.GetString("MasterString");
        }

        var res = string.Empty;
        var keys = new List<string>(table.Keys);

        for(var i = 0; i < table.Count; i++)
        {
            res += keys[i] + ":" + table[keys[i]];
            
            // Stopping here after the last entry leaves no trailing ';'. An extra empty entry
            // would fail the split in GetTable.
            if(i == table.Count - 1)
                break;

            res += ";";
        }

        return res;
    }

    /// <summary>
    /// Replaces the whole store at once: it caches the string, saves it and parses it again into
    /// the table.
    /// </summary>
    public static void SetMasterString(string s)
    {
        MasterString = s;
        PlayerPrefs.SetString("MasterString",
                              s);
        MasterTable = GetTable(s);
    }

    /// <summary>
    /// Drops both caches and the pref. The next access reloads and finds an empty table.
    /// </summary>
    public static void Reset()
    {
        MasterString = null;
        MasterTable = null;
        PlayerPrefs.DeleteKey("MasterString");
    }

    /// <summary>
    /// An absent key leaves everything unchanged and writes nothing to PlayerPrefs.
    /// </summary>
    public static void Delete(string k)
    {
        if(MasterTable == null)
        {
            MasterTable = GetTable();
        }

        if(MasterTable.ContainsKey(k))
        {
            MasterTable.Remove(k);
            MasterString = GetMasterString(MasterTable);
            PlayerPrefs.SetString("MasterString",
                                  MasterString);
        }
    }

    public static bool HasKey(string key)
    {
        if(MasterTable == null)
        {
            MasterTable = GetTable();
        }

        return MasterTable.ContainsKey(key);
    }

    /// <summary>
    /// True only when the value parses to exactly 1. An absent key, 0 or any other text gives
    /// false.
    /// </summary>
    public static bool Is(string key)
    {
        long i = GetLong(key , 0);
        if(i == 1)
            return true;
        return false;
    }
    /// <summary>
    /// True stores 1. False removes the key, so Is and HasKey both report false afterwards.
    /// </summary>
    public static void Set(string key, bool val = true)
    {
        if(val) SetLong(key, 1);
        else Delete(key);
    }
}
