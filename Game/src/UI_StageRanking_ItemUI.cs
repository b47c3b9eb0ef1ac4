/*
 * One ranking row. SetStage fills the rank, name, stage and star labels and turns the zero-based
 * rank into a one-based label, so 0 shows "NO.1".
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StageRanking_ItemUI : MonoBehaviour
{
		public Text rankText;
		public Text nameText;
		public Text stageText;
		public Text starCountText;

		void Start ()
		{
		
		}

		void Update ()
		{
		
		}

		public void SetStage (BattleStage.Stage setStage, string playerName, int rank, int starCount)
		{
				rankText.text = "NO." + (rank + 1);
				nameText.text = playerName;
				stageText.text = setStage.name;
				starCountText.text = "X" + starCount;
		}

}
