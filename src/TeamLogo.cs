using UnityEngine;

/// <summary>
/// 球队Logo
/// </summary>
public class TeamLogo : MonoInstance <TeamLogo>{
	/// <summary>
	/// 大logo图片集合
	/// </summary>
	public Texture[] logoList;

	/// <summary>
	/// 队名logo图片集合
	/// </summary>
	public Texture[] teamNameList;

	/// <summary>
	/// 小logo图片集合
	/// </summary>
	public Texture[] smallLogoList;

	/// <summary>
	/// 空logo图片
	/// </summary>
	public Texture nullLogo;

	/// <summary>
	/// 大logo图片路径
	/// </summary>
	/// <see cref="loadTexture"/>
	public string largeLogoPath;

	/// <summary>
	/// 小logo图片路径
	/// </summary>
	/// <see cref="loadTexture"/>
	public string smallLogoPath;

	/// <summary>
	/// 队名logo图片路径
	/// </summary>
	/// <see cref="loadTexture"/>
	public string nameLogoPath;

	/// <summary>
	/// 大logo图片名集合
	/// </summary>
	/// <see cref="loadTexture"/>
	public string[] largeLogoNameList;

	/// <summary>
	/// 小logo图片名集合
	/// </summary>
	/// <see cref="loadTexture"/>
	public string[] smallLogoNameList;

	/// <summary>
	/// 队名logo图片名集合
	/// </summary>
	public string[] nameLogoNameList;

    /// <summary>
    /// 获取大logo
    /// </summary>
    /// <param name="team">球队</param>
	public Texture getLogo(TeamName team) {
		// The team's enum value is the index into both the texture cache and the name list, so
		// both arrays must be ordered by TeamName and cover every value.
		if (this.logoList[(int)team] == null) {
			//如果不存在，则进行加载
			logoList[(int)team] = loadTexture(this.largeLogoPath, this.largeLogoNameList[(int)team]);
		}
		return logoList[(int)team];
	}

    /// <summary>
    /// 获取小logo
    /// </summary>
    /// <param name="team">球队</param>
	public Texture getSmallLogo (TeamName team) {
		if ( this.smallLogoList[(int)team] == null) {
			this.smallLogoList[(int)team] = loadTexture(this.smallLogoPath, this.smallLogoNameList[(int)team]);
		}
		return this.smallLogoList[(int)team];		
	}

    /// <summary>
    /// 获取队名logo
    /// </summary>
    /// <param name="team">球队</param>
	public Texture getName (TeamName team) {
		if ( this.teamNameList[(int)team] == null) {
			this.teamNameList[(int)team] = loadTexture(this.nameLogoPath, this.nameLogoNameList[(int)team]);
		}
		return this.teamNameList[(int)team];
	}

    /// <summary>
    /// 获取空logo
    /// </summary>
	public Texture getNullLogo () {
		return this.nullLogo;
	}

    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="path">路径</param>
    /// <param name="name">名称</param>
    /// <returns>Texture</returns>
	private Texture loadTexture(string path, string name) {
		// Builds the Resources path as path + "/" + name. For example, path "Logos" and name "A"
		// load "Logos/A".
		return (Resources.Load(path + "/" + name) as Texture);
	}
}
