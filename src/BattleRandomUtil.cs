/*
 * Replays 100 integers parsed from a comma-separated string, starting from a chosen index and
 * wrapping around, so equal inputs give equal draws. initRandom must run first, and its string
 * needs at least 100 entries.
 */
using UnityEngine;

public class BattleRandomUtil
{
	private static readonly int RANDOM_SERIE_COUNT = 100;

	private static int[] randomIntArray;
	private static int randomIntIndex;

	public BattleRandomUtil()
	{
	}

	public static void initRandom(string ranStr, int startIndex)
	{
		randomIntIndex=startIndex;
		string[] splitString = ranStr.Split(new char[] {','});
		randomIntArray = new int[RANDOM_SERIE_COUNT];
		for(int i=0;i<RANDOM_SERIE_COUNT;i++)
		{
			randomIntArray[i] = int.Parse(splitString[i]);
		}
	}

	public static int getRandomValue()
	{
		int index = (randomIntIndex++) % RANDOM_SERIE_COUNT;
		return randomIntArray[index];
	}
}
