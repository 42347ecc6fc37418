using System.Collections.Generic;

/// <summary>
/// 恒星系. A solar system of the star map, with its planets, the crafts staying in it and the camp
/// holding it.
/// </summary>
public class Solar : Star
{
	/// <summary>
	/// Neighbours, linked by Galaxy from its star routes; null until a route links this solar.
	/// </summary>
	public List<Solar> solarList;

	/// <summary>
	/// Set by the StellarServlet when the player's craft is in this solar.
	/// </summary>
	public bool hostPlayerStay;

	public Solar()
	{
	}

	public string name { get; set; }

	public Camp camp { get; set; }

	public int congestionLevel { get; set; }

	public int outputMulti { get; set; }

	public bool isHomeStar { get; set; }

	public Star[] planetList { get; set; }

	public SpaceCraft[] spaceCraftList { get; set; }

	/// <summary>
	/// Seen from the solar the player's craft is in: HOST for that solar itself, CAN_JUMP for a
	/// neighbour held by the player's camp, CAN_ATTACK for any other neighbour, FAR for the rest.
	/// NONE while the player has no craft in the war.
	/// </summary>
	public SolarJumpStatus getJumpStatus()
	{
		SpaceCraft craft = DataStore.currentPlayer.spaceCraft;
		if (craft == null)
		{
			return SolarJumpStatus.NONE;
		}
		if (craft.solarId == getId())
		{
			return SolarJumpStatus.HOST;
		}
		if (solarList != null)
		{
			foreach (Solar s in solarList)
			{
				if (s.getId() == craft.solarId)
				{
					if (camp != null && craft.camp != null && camp.side == craft.camp.side)
					{
						return SolarJumpStatus.CAN_JUMP;
					}
					return SolarJumpStatus.CAN_ATTACK;
				}
			}
		}
		return SolarJumpStatus.FAR;
	}
}
