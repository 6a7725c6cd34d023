using UnityEngine;

public class ChampionshipsUIGroup : MonoBehaviour {
	public GUIText[] teamsTxt;
	public GroupType type;


	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Rank is 1-based. An out-of-range rank returns null instead of throwing.
	/// </summary>
	public GUIText getTeamTxtByRank(int rank){
		if(rank < 1 || rank > teamsTxt.Length)
			return null;
		return teamsTxt[rank - 1];
	}
}
