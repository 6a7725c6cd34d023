using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 根据预设创建球员
/// </summary>
public class PlayerFactory {
	//使用将已经创建好的对象缓存
	private static List<Player> playerList=new List<Player>();
	/// <summary>
	/// 根据预设创建球员，优先使用缓存中的球员
	/// </summary>
	/// <returns>
	/// The create.
	/// </returns>
	/// <param name='playerPrefab'>
	/// Player prefab.
	/// </param>
	public static Player create(GameObject playerPrefab){
		// Pooled players destroyed since recycling compare equal to null and are dropped; the
		// first live one is shown and returned without being reset.
		while(playerList.Count!=0){
			if(playerList[0]==null){
				playerList.RemoveAt(0);
				continue;
			}
			Player temp=playerList[0] as Player;
			playerList.RemoveAt(0);
			temp.showPlayer();
			return temp;
		}
		return ((GameObject)(GameObject.Instantiate(playerPrefab))).GetComponent<Player>();
	}
	public static void recycle(Player player){
		playerList.Add(player);
		player.hidePlayer();
	}
	/// <summary>
	/// Only forgets pooled players; their hidden objects are not destroyed.
	/// </summary>
	public static void clear(){
		playerList.Clear();
	}
}
