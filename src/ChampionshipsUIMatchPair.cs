using UnityEngine;

public class ChampionshipsUIMatchPair : MonoBehaviour {
	public GUIText team1Txt;
	public GUIText team2Txt;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any position other than Forward maps to team2Txt.
	/// </summary>
	public GUIText getTeamTxtPos(PairPositionType type){
		if(type == PairPositionType.Forward)
			return team1Txt;
		else
			return team2Txt;
	}

}
