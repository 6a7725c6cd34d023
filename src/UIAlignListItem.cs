/*
 * Adapts a list entry for UIAlignList: a BUTTON entry forwards enable and disable to its MyButton
 * and reports whether it is Actived, while a TEXTURE_ONLY entry ignores those calls and reports
 * false. Both expose their GUITexture pixel size.
 */
using UnityEngine;

public class UIAlignListItem : MonoBehaviour
{
	public enum ListItemType
	{
		TEXTURE_ONLY,
		BUTTON
	}

	private MyButton button;

	public UIAlignListItem.ListItemType type;

	private void Awake()
	{
		// Only BUTTON entries look up a MyButton, so the field stays unset otherwise.
		if (this.type == UIAlignListItem.ListItemType.BUTTON)
		{
			this.button = base.GetComponent<MyButton>();
			if (this.button == null && GameController.isDebugLog)
			{
				Debug.LogError("forget add button to item: " + base.name);
			}
		}
	}

	private void Update()
	{
	}

	public void enableButton()
	{
		if (this.type == UIAlignListItem.ListItemType.BUTTON)
		{
			this.button.setState(ButtonState.Normal);
		}
	}

	public void disableButton()
	{
		if (this.type == UIAlignListItem.ListItemType.BUTTON)
		{
			this.button.setState(ButtonState.Disable);
		}
	}

	public bool isButtonActived()
	{
		return this.type == UIAlignListItem.ListItemType.BUTTON && this.button.state == ButtonState.Actived;
	}

	public float getTextureWeight()
	{
		return (float)base.guiTexture.pixelInset.width;
	}

	public float getTextureHeight()
	{
		return (float)base.guiTexture.pixelInset.height;
	}
}
