using UnityEngine;

/// <summary>
/// Header bar that slides between normalHeight and outHeight in screen coordinates; buttons stay
/// disabled while it moves.
/// </summary>
public class UIHeadBase : MonoBehaviour {

	
	protected UIHeadState state;
	
	protected float normalHeight;
	protected float moveHeight;

	protected float moveTime;
	protected float outHeight = 0.15f;


	protected void Start(){
		// Subclasses that change the heights must compute this again themselves, as UIHeadVS does.
		moveHeight = outHeight - normalHeight;
	}
	
		
	protected void Update () {
		if(state == UIHeadState.MOVE_IN)
		{
			float currentHeight = this.transform.position.y;
			if(currentHeight > normalHeight)
			{
				//运动速度取决于 运动时间设定   
				currentHeight -= Time.deltaTime * moveHeight / moveTime;
				transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
			}
			else
			{
				transform.position = new Vector3(transform.position.x, normalHeight, transform.position.z);
				state = UIHeadState.NORMAL;
				enableButtons();
			}
		}
		else if(state == UIHeadState.MOVE_OUT)
		{
			float currentHeight = this.transform.position.y;
			if(currentHeight < outHeight)
			{
				//运动速度取决于 运动时间设定   
				currentHeight += Time.deltaTime * moveHeight / moveTime;
				transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
			}
			else
			{
				transform.position = new Vector3(transform.position.x, outHeight, transform.position.z);
				state = UIHeadState.NORMAL;
				enableButtons();
			}
		}
	}
	
	
	public virtual void show()
	{
		this.gameObject.SetActiveRecursively(true);
		
		state = UIHeadState.NORMAL;
		
		enableButtons();
	}
	
	public virtual void hide()
	{
		this.gameObject.SetActiveRecursively(false);
		state = UIHeadState.NORMAL;
	}
	
	public void startMoveOut(float _moveTime)
	{
		state = UIHeadState.MOVE_OUT;
		transform.position = new Vector3(transform.position.x, normalHeight, transform.position.z);
		// Only half the given time is used, so the bar finishes in half a screen transition.
		moveTime =  _moveTime * 0.5f;
		
		disableButtons();
	}
	
	public void startMoveIn(float _moveTime)
	{
		state = UIHeadState.MOVE_IN;
		transform.position = new Vector3(transform.position.x, outHeight, transform.position.z);
		moveTime = _moveTime * 0.5f;
		
		disableButtons();
	}
	
	public virtual void enableButtons(){}
	
	public virtual void disableButtons(){}
}
