/*
 * Shows the battle rank as three stars and animates the stars that change whenever BattleManager's
 * rank differs from the shown rank. init builds the stars and resets the shown rank to 0. Update
 * depends on the list that init creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleRankWidget : MonoBehaviour {
	public UIWidget rankWidget;

	private List<UISprite> rankStarList;
	private int showRank;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		int rank = BattleManager.getInstance ().rank;
		// A rank rise pops stars showRank through rank-1 from scale 0.1 up to 1 over 0.16 seconds.
		// For example, going from 1 to 3 animates stars 1 and 2.
		if (rank > showRank) {
			for(int i = showRank; i < rank; i++) {
				UISprite star = rankStarList [i];
				star.spriteName = "bui_btn_star_full";
				star.transform.localScale = new Vector3 (0.1f, 0.1f, 1);
				TweenScale tween = TweenScale.Begin (star.gameObject, 0.16f, new Vector3 (1, 1, 1));
				tween.method = UITweener.Method.EaseIn;
			}
			showRank = rank;
		} else if (rank < showRank) {
			for(int i = rank; i < showRank; i++) {
				UISprite star = rankStarList [i];
				star.spriteName = "bui_btn_star_full";
				star.transform.localScale = new Vector3(1,1,1);
				TweenScale tween = TweenScale.Begin (star.gameObject, 0.16f, new Vector3 (0.1f, 0.1f, 0.1f));
				tween.method = UITweener.Method.EaseIn;
			}
			showRank = rank;
		}
	}
	
	void init() {
		rankWidget.gameObject.SetActive (true);

		rankStarList = new List<UISprite> ();
		showRank = 0;
		
		GameObject rankStarPrefab = ResourceManager.getPrefab ("RankStarSprite");
		// The three 30x30 stars sit at x = -75, -40 and -5, which is 35 units apart.
		for(int i = 0; i < 3; i++) {
			GameObject rankStar = GameObject.Instantiate(rankStarPrefab) as GameObject;
			UISprite rankStarSprite = rankStar.GetComponent<UISprite>();
			rankStarSprite.height = 30;
			rankStarSprite.width = 30;
			rankStarSprite.spriteName = "bui_btn_star_empty";
			rankStarSprite.transform.parent = rankWidget.transform;
			rankStarSprite.transform.localScale = new Vector3(1, 1, 1);
			rankStarSprite.transform.localPosition = new Vector3(-75 + i * 35, 0, 0);
			rankStarList.Add(rankStarSprite);
		}
	}
}
