using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Orders units by ascending wave, then by ascending sortIndex within a wave.
/// </summary>
public class UnitWaveComparer : IComparer<BattleUnit> {
	public int Compare(BattleUnit x, BattleUnit y)
	{
		int xWave = x.wave - y.wave;
		if(xWave != 0)
		{
			return xWave;
		}
		else
		{
			return x.sortIndex - y.sortIndex;
		}
	}
}
