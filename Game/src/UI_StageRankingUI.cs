/*
 * Builds a ranking of 50 entries and shows each one as a row cloned from the item prefab under
 * itemRoot. Names come from the "Nick" text resource split on '=', and scores count down from 60.
 * BattleStageManager turns each score into a stage and a star count before the row is filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_StageRankingUI : MonoBehaviour
{

		public class RankingData
		{
				public string playerName;
				public int rank;
				public int score;
		}
		public BattleStageManager battleStageManager;
		public UI_StageRanking_ItemUI itemUI;
		public Transform itemRoot;
		private TextAsset _allNick;
		private string[] _allTextNick;
		private List<UI_StageRanking_ItemUI> itemUIs = new List<UI_StageRanking_ItemUI> ();

		void Awake ()
		{
				_allNick = Resources.Load ("Nick") as TextAsset;
				// Awake has to run before Start, which reads the first 50 pieces, so the resource
				// needs at least 50 names separated by '='.
				_allTextNick = _allNick.text.Split ('=');
		}

		// Use this for initialization
		void Start ()
		{
				RankingData[] ds = new RankingData[50];
				for (int i = 0; i < ds.Length; i++) {
						RankingData rd = new RankingData ();
						rd.rank = i;
						rd.playerName = _allTextNick [i];
						rd.score = 60 - i;
						ds [i] = rd;
				}
				ShowRanking (ds);
		}

		private void ShowRanking (RankingData[] rankingDatas)
		{
				// Rows are kept between calls. The loop runs over the larger of the row count and
				// the data length, creates rows only when the data is longer, and hides rows past
				// the data. For example, 50 rows with 30 entries leave rows 30–49 inactive.
				int length = itemUIs.Count > rankingDatas.Length ? itemUIs.Count : rankingDatas.Length;
				for (int i = 0; i < length; i++) {
						if (i >= itemUIs.Count) {
								GameObject go = GameObject.Instantiate (itemUI.gameObject, itemRoot);
								UI_StageRanking_ItemUI curUI = go.GetComponent<UI_StageRanking_ItemUI> ();
								itemUIs.Add (curUI);
						}
						if (i >= rankingDatas.Length) {
								itemUIs [i].gameObject.SetActive (false);
						} else {
								int starCount = 0;
								BattleStage.Stage curStage = battleStageManager.GetStage (rankingDatas [i].score, ref starCount);
								itemUIs [i].gameObject.SetActive (true);
								// The loop index i, not rankingDatas[i].rank, is what the row
								// shows as the rank.
								itemUIs [i].SetStage (curStage, rankingDatas [i].playerName, i, starCount);
						}
				}
		}
}
