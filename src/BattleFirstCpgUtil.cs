/*
 * Declares the first-campaign battle statuses and an order record with private fields, and reports
 * whether the shared static status is NORMAL.
 */
using UnityEngine;

public class BattleFirstCpgUtil {

	public enum FirstCPGStatus {
		NORMAL, WAIT, CLICK_ANY, CLICK_TARGET
	}

	public struct FirstCpgBattleOrder {
		private int frame;
		private float clickPosX;
		private float clickPosY;
		private FirstCPGStatus enterStatus;
		private float delayTime;
	}

	private static FirstCPGStatus status;

	private static void initForFirstBattle () {}
	
	public static bool isWaitForBattleOrder () {
		return status == FirstCPGStatus.NORMAL;
	}
}
