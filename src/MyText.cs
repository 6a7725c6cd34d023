using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class MyText : MonoBehaviour {
	//all font sizes -- font
	//最大字体数
	public const int MAX_FONTS_COUNT = 5;

	/// <summary>
	/// 字体大小
	/// </summary>
	public Font[] fonts = new Font[MAX_FONTS_COUNT];
	/// <summary>
	/// mini号字体大小
	/// </summary>
	public const int FONT_MINI	= 0;
	/// <summary>
	/// 小号字体大小
	/// </summary>
	public const int FONT_SMALL	= 1;
	/// <summary>
	/// 中号字体大小
	/// </summary>
	public const int FONT_MIDDLE	= 2;
	/// <summary>
	/// 大号字体大小
	/// </summary>
	public const int FONT_LARGE		= 3;
	/// <summary>
	/// 超大号字体大小
	/// </summary>
	public const int FONT_VERY_LARGE = 4;
	
	//shadow
	/// <summary>
	/// 阴影文字
	/// </summary>
	public GUIText txtShadow;
	/// <summary>
	/// 阴影
	/// </summary>
	public Material[] shadowMats;
	//color
	/// <summary>
	/// 字体颜色
	/// </summary>
	public Color fontColor = Color.white;
	/// <summary>
	/// 是否设置字体颜色
	/// </summary>
	public bool isSetColor = false;

	/// <summary>
	/// 字体大小
	/// </summary>
	private int textSize;
	/// <summary>
	/// 是否在动画中
	/// </summary>
	public bool isInAnimation = false;
	/// <summary>
	/// 是否可扩展
	/// </summary>
	public bool isExtend = false;
	
	/// <summary>
	/// 高度数组
	/// </summary>
	public int[] heightList;
	
	public void Awake(){
		//init font
		if( !isExtend)
			setFontSize();
		else
			setFontSizeExtend();
		//once
		this.textSize = Mathf.Clamp(this.textSize, 0, this.fonts.Length - 1);
		// The clamp keeps the index inside fonts even when the chosen size is larger than the
		// number of fonts set up.
		this.guiText.font = this.fonts[this.textSize];
		
		//if has shadow text to show shadow
		if( this.txtShadow != null){
			if( this.shadowMats.Length != this.fonts.Length && GameController.isDebugLog)
				Debug.LogError(gameObject.name + "'s shadow count should be fonts.Length");
			this.txtShadow.font = this.guiText.font;
			// shadowMats is indexed with the same textSize, so it needs at least as many entries
			// as that index reaches. The mismatch is only logged when debug logging is on.
			this.txtShadow.material = this.shadowMats[this.textSize];
			this.txtShadow.alignment = this.guiText.alignment;
			this.txtShadow.anchor = this.guiText.anchor;
			this.txtShadow.lineSpacing = this.guiText.lineSpacing;
		}
		if( this.isSetColor){
			// Copying the font material lets this text change colour without recolouring every
			// other text that shares the font's material.
			Material color = new Material(this.guiText.font.material);
			color.color = this.fontColor;
			this.guiText.material = color;
		}
	}
	
	/// <summary>
	/// 根据运行时屏幕高度自动调整字体大小
	/// </summary>
	private void setFontSize () {
		// Example: a height of 480 gives FONT_MIDDLE. A height of exactly 1100 still gives
		// FONT_LARGE, because VERY_LARGE needs more than 1100.
		if ( Screen.height < 300){
			this.textSize = 0;//FONT_MINI
		} else if ( Screen.height < 400){
			this.textSize = 1;//FONT_SMALL
		} else if ( Screen.height < 500){
			this.textSize = 2;//FONT_MIDDLE
		} else if ( Screen.height > 1100) {
			this.textSize = 4;//VERY_LARGE
		} else {
			this.textSize = 3;//FONT_LARGE
		}
	}
	
	void Update () {
		// While animating, fontColor is pushed to the material every frame, so a change to the
		// field shows without calling setColor.
		if (this.isInAnimation) {
			this.setColor(fontColor);
		}
	}

    /// <summary>
    /// 开始动画
    /// </summary>
	public void startAnimation () {
		this.isInAnimation = true;
	}
	
	/// <summary>
	/// 停止动画
	/// </summary>
	public void endAnimation () {
		this.isInAnimation = false;
	}
	
	/// <summary>
	/// 设置是否活动
	/// </summary>
	/// <param name="newActivity">是否活动</param>
	public void setActive (bool newActivity) {
		this.gameObject.SetActiveRecursively(newActivity);
	}
	
	/// <summary>
	/// 设置是否可用
	/// </summary>
	/// <param name="isEnable">是否可用</param>
	public void setEnable (bool isEnable) {
		this.guiText.enabled = isEnable;
		if( this.txtShadow != null)
			this.txtShadow.enabled = isEnable;
	}
	
	/// <summary>
	/// 设置文字
	/// </summary>
	public void setText (string text) {
        if (this.txtShadow != null)
        {
            this.guiText.text = text;
            this.txtShadow.text = text;
        }
        else
        {
            this.guiText.text = text;
        }
	}
	
	/// <summary>
	/// 设置字体颜色
	/// </summary>
	public void setColor(Color newColor) {
		// Only a text with its own material copy, made in Awake when isSetColor is set, can be
		// recoloured. Otherwise nothing changes.
		if( this.isSetColor){
			this.fontColor = newColor;
			this.guiText.material.color = newColor;
		} else if (GameController.isDebugLog) {
			Debug.LogWarning("please set "+this.name+"'s isSetColor var to true");
		}
	}
	
	/// <summary>
	/// 扩展 - 设置字体大小
	/// </summary>
	private void setFontSizeExtend (){
		if (this.fonts.Length < this.heightList.Length + 1) {
			Debug.LogWarning("!!!!!!!!!!!!! fonts size can't mathc heightList");
		}
		// The index is the first entry of heightList that is above the screen height, or
		// heightList.Length if none is. Example: heightList {320, 640} with height 480 gives 1,
		// and height 800 gives 2. heightList is expected to be ascending.
		this.textSize = this.heightList.Length;
		for ( int i = 0 ; i < heightList.Length ; ++i) {
			if ( Screen.height < this.heightList[i]) {
				this.textSize = i;
				break;
			}
		}
	}
}
