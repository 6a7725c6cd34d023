using UnityEngine;

/// <summary>
/// 属性状态控件
/// </summary>
public class PropertyTextures : MonoBehaviour {
	/// <summary>
	/// 打开状态的资源
	/// </summary>
	public Texture textureOn;
	/// <summary>
	/// 关闭状态的资源
	/// </summary>
	public Texture textureOff;
	/// <summary>
	/// 状态显示控件
	/// </summary>
	public GUITexture[] guiTextures;
	
	/// <summary>
	/// 设置状态
	/// </summary>
	/// <param name="count">状态 - 大于0，则从左到右，小于状态控件长度</param>
	/// <returns>设置成功，则返回true,否则返回false</returns>
	public bool setProperty (int count) {
		// count may run from 0 to Length inclusive. Out-of-range values return false and leave
		// every texture unchanged.
		if (count > this.guiTextures.Length || count < 0)
			return false;
		for ( int i = 0 ; i < guiTextures.Length ; ++i) {
			// Example: with 5 textures and count 3, the first three are on and the last two are
			// off.
			if (i < count) {
				guiTextures[i].texture = this.textureOn;
			} else {
				guiTextures[i].texture = this.textureOff;
			}
		}
		return true;
	}
}
