// Plain stand-in for the Kongregate portal's sign-in and statistics service, written for this project: nobody is signed in and stats are only recorded and logged.
using System.Collections.Generic;

public static class Kongregate
{
    /// <summary>Name of the signed-in player; "Guest" because nobody signs in outside the portal.</summary>
    public static string username = "Guest";

    /// <summary>Every SubmitStat call in order (name, value), for the host and tests to read.</summary>
    public static readonly List<KeyValuePair<string, int>> Submitted = new List<KeyValuePair<string, int>>();

    /// <summary>Records the stat and logs "Kongregate stat: NAME = VALUE".</summary>
    public static void SubmitStat(string statName, int value)
    {
        lock (Submitted)
        {
            Submitted.Add(new KeyValuePair<string, int>(statName, value));
        }
        UnityEngine.Debug.Log("Kongregate stat: " + statName + " = " + value);
    }
}
