/*
 * Drives the look of child UI objects from a MyButton's state. Start fills the child list from
 * this transform's direct children when none are assigned, then hands three callbacks to btMain.
 * On normal or active, per activedType, each child is either scaled (zero, or the button's
 * activedScale on x and y) or recolored through its GUITexture. The disable callback always
 * recolors. isClick reads and writes btMain's flag.
 */
using UnityEngine;

/// <summary>
/// 基于可实现现实的按钮组件的容器
/// </summary>
public class MyButtonContainer : MonoBehaviour {
	/// <summary>
	/// 按钮
	/// </summary>
	public MyButton btMain;

	/// <summary>
	/// 用于作动画的子UI资源
	/// </summary>
	public UnityEngine.GameObject[] childrenObject;

	/// <summary>
	/// 动画类型
	/// </summary>
	public ButtonActivedType activedType = ButtonActivedType.ChangeScale;

    public bool isClick
    {
        get
        {
            return this.btMain.isClick;
        }
        set
        {
            this.btMain.isClick = value;
        }
    }

	/// <summary>
	/// 属性注册
	/// </summary>
	void Start () {
		// Auto-fill runs only for an empty array; an assigned array is kept. Only direct children
		// are taken, e.g. three child transforms give three entries in transform order.
		if (childrenObject.Length == 0) {
			//子UI元素为空，设置子所有的子元素
			childrenObject = new UnityEngine.GameObject[this.transform.GetChildCount()];
			for (int i = 0 ; i < childrenObject.Length ; ++i) {
				childrenObject[i] = this.transform.GetChild(i).gameObject;
			}
		}

        // The callbacks are attached in Start, so this container sets no handlers on btMain before
        // Start runs.
        this.btMain.normalMethod = new MyButton.NormalMethod(this.setNormal);
        this.btMain.activedMethod = new MyButton.ActivedMethod(this.setActived);
        this.btMain.disableMethod = new MyButton.DisableMethod(this.setDisable);
		
	}

    /// <summary>
    /// 显示自己
    /// </summary>
	public void show()
	{
		gameObject.SetActiveRecursively(true);
	}

    /// <summary>
    /// 隐藏自己
    /// </summary>
	public void hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	//=======================================================================================================
	//属性回调函数
	//=======================================================================================================
	private void setNormal (int btID) {
		// A zero scale hides the children in the normal state. An activedType other than these two
		// leaves the children unchanged.
		if ( this.activedType == ButtonActivedType.ChangeScale) {
			for (int i = 0 ; i < this.childrenObject.Length ; ++i) {
                this.childrenObject[i].transform.localScale = UnityEngine.Vector3.zero;
			}
		} else if ( this.activedType == ButtonActivedType.ChangeColor) {
			for (int i = 0 ; i < this.childrenObject.Length ; ++i) {
                this.childrenObject[i].guiTexture.color = this.btMain.normalColor;
			}
		}
	}

	private void setActived (int btID) {
		if ( this.activedType == ButtonActivedType.ChangeScale) {
			for (int i = 0 ; i < this.childrenObject.Length ; ++i) {
                // Only x and y come from activedScale; z keeps the child's current value.
                this.childrenObject[i].transform.localScale = new UnityEngine.Vector3(this.btMain.activedScale.x, this.btMain.activedScale.y, this.childrenObject[i].transform.localScale.z);
			}
		} else if ( this.activedType == ButtonActivedType.ChangeColor) {
			for (int i = 0 ; i < this.childrenObject.Length ; ++i) {
                this.childrenObject[i].guiTexture.color = this.btMain.activedColor;
			}
		}
	}

	/// <summary>
	/// This ignores activedType and always writes a GUITexture color, so each child needs a
	/// GUITexture.
	/// </summary>
	private void setDisable (int id) {
		for ( int i = 0 ; i < this.childrenObject.Length ; ++i) {
            this.childrenObject[i].guiTexture.color = this.btMain.activedColor;
		}
	}
}
