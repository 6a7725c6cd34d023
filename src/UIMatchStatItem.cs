/*
 * Match statistics row; setFace destroys children the layout doesn't use: logos and score for
 * season rows, the season label otherwise.
 */
using UnityEngine;

public class UIMatchStatItem : MonoBehaviour {

	
	public GUITexture imgBack;
	public GUITexture userTeamLogo;
	public GUITexture opponentTeamLogo;
	public MyText score;
	public MyText season;
	
	public void setFace(bool isSeason)
	{		
		if(isSeason)
		{
			Destroy(userTeamLogo.gameObject);
			Destroy(opponentTeamLogo.gameObject);
			Destroy(score.gameObject);
		}else
		{
			Destroy(season.gameObject);
		}	
	}
}
