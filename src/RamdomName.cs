/*
 * Builds random player names from two text resources, "name" and "adjective", each split into
 * lines. LoadPlayerNameText must run first: it fills the word arrays and creates a random
 * generator only for a list that has entries. getRandomName then draws one index from each list
 * and returns the adjective followed by the name. When a generator is missing, the index from the
 * previous call, or 0, is reused.
 */
using UnityEngine;
using System;

public class RamdomName {

	private static int nameIndex = 0;

	private static int adjIndex;

    private static string[] names = null;
    private static string[] adjectives = null;
    private static System.Random nameRandom = null;
    private static System.Random adjectiveRandom = null;
    private static System.Random charsRandom = null;

    private static int charIndex1 = 0;
    private static int charIndex2 = 0;
    private static int charIndex3 = 0;
	public static void LoadPlayerNameText()
	{
        TextAsset nameAsset = (TextAsset)Resources.Load("name", typeof(TextAsset));
        TextAsset adjectiveAsset = (TextAsset)Resources.Load("adjective", typeof(TextAsset));

        if ((nameAsset.text != null) && (nameAsset.text.Length > 0))
        {
            string str = nameAsset.text;
            // This splits only on CR LF and drops empty entries, so blank lines vanish, while a
            // file with LF-only line endings stays one entry.
            names = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        if ((adjectiveAsset.text != null) && (adjectiveAsset.text.Length > 0))
        {
            string str = adjectiveAsset.text;
            adjectives = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }
        if ((names != null) && (names.Length > 0))
        {
            nameRandom = new System.Random();
        }

        if ((adjectives != null) && (adjectives.Length > 0))
        {
            adjectiveRandom = new System.Random();
        }
	}

    public static string getRandomName()
    {
		
        if ((nameRandom != null))
        {
			nameIndex = nameRandom.Next(0, names.Length);
        }
        if ((adjectiveRandom != null))
        {
            adjIndex = adjectiveRandom.Next(0, adjectives.Length);
        }

		string name = string.Empty;

		if( adjIndex >= 0 && nameIndex >= 0)
		{
            name = adjectives[adjIndex] + names[nameIndex];
		}

	    return name;
    }

}
