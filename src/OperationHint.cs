/*
 * Starts and stops tutorial hint animations on match UI buttons, on a steering phone model under
 * the camera and on a pass finger model, with one flag per OperationHintType kept in playingFlags.
 * playerHint and stopHint index that array by the enum's integer value and return early when the
 * flag already matches, so a repeated call does nothing. Update polls the steering hint and stops
 * it once the phone's animation ends.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 操作提醒
/// </summary>
public class OperationHint:MonoInstance<OperationHint>{
	/// <summary>
	/// stopAll visits indices 0 to 5 as enum values, and isPlaying treats any value outside that
	/// range as not playing.
	/// </summary>
	private const int OPERATION_HINT_COUNT=6;
	/// <summary>
	/// 是否在播放提示
	/// </summary>
	public bool[] playingFlags=new bool[OPERATION_HINT_COUNT];
	/// <summary>
	/// 进攻状态按钮的操作提示
	/// </summary>
	public UIPlaying uiPlaying;
	/// <summary>
	/// 分区状态按钮的操作提示
	/// </summary>
	public UISnap uiSnap;
	/// <summary>
	/// 方向盘操作提示
	/// </summary>
	public GameObject ojPhone;
	/// <summary>
	/// 方向盘操作提示手机挂载的相机
	/// </summary>
	public Camera mainCamera;
	/// <summary>
	/// 传球指引
	/// </summary>
	public GameObject ojFinger;
	/// <summary>
	/// 操作提示的队列，用于分区的时候进攻的第一个操作提示 
	/// </summary>
	private List<OperationHintType> hintQueue=new List<OperationHintType>();
	private void Update(){
		// When the phone's animation finishes, stopHint destroys the phone and clears the flag, so
		// the next STEER hint instantiates a new one.
		if(playingFlags[(int)OperationHintType.STEER] && (!ojPhone.animation.isPlaying)){
			stopHint(OperationHintType.STEER);
		}
	} 
	/// <summary>
	/// 判断提示是否在播放
	/// </summary>
	/// <returns>
	/// <c>true</c> if is playing the specified type; otherwise, <c>false</c>.
	/// </returns>
	public bool isPlaying(OperationHintType type){
		if(((int)type<0) || ((int)type>=OPERATION_HINT_COUNT)){ 
			return false;
		}
		return playingFlags[(int)type];
	}
	/// <summary>
	/// 播放提示
	/// </summary>
	public void playerHint(OperationHintType type){
		if(isPlaying(type)){
			return ;
		}
		switch(type){
		case OperationHintType.TACKLE:
			uiPlaying.btTackle.animation.Play();
			break;
		case OperationHintType.CHANGE_FORMATION:
			uiSnap.btChangeLeft.animation.Play();
			uiSnap.btChangeRight.animation.Play();
			break;
		case OperationHintType.JUKE:
			uiPlaying.btJukeLeft.animation.Play();
			uiPlaying.btJukeRight.animation.Play();
			break;
		case OperationHintType.SPIN:
			uiPlaying.btSpinLeft.animation.Play();
			uiPlaying.btSpinRight.animation.Play();
			break;
		case OperationHintType.STEER:
			if(ojPhone==null){
				// Setting parent keeps the world position, so the prefab's own local position and
				// rotation are read first and reapplied, which places the phone at that offset
				// relative to the camera.
				ojPhone=GameObject.Instantiate(Resources.Load("phone")) as GameObject;
				Vector3 pos=ojPhone.transform.localPosition;
				Quaternion quat=ojPhone.transform.localRotation;
				ojPhone.transform.parent=this.mainCamera.transform;
				ojPhone.transform.localPosition=pos;
				ojPhone.transform.localRotation=quat;
			}else{
				ojPhone.animation.Play();
			}
			break;
		case OperationHintType.FLICK:
			if(ojFinger==null){
				ojFinger=GameObject.Instantiate(Resources.Load("finger")) as GameObject;
				Vector3 pos=ojFinger.transform.localPosition;
				// Only the position offset is restored, and the finger is parented to this object
				// rather than to the camera.
				ojFinger.transform.parent=this.transform;
				ojFinger.transform.localPosition=pos;
			} else {
				ojFinger.animation.Play();
			}
			break;
		default:
			break;
		}
		// This flag is set after the switch for every type, including types with no branch, so a
		// second playerHint for the same type returns at the isPlaying check.
		playingFlags[(int)type]=true;
	}
	/// <summary>
	/// 停止提示
	/// </summary>
	/// <param name="type">Type.</param>
	public void stopHint(OperationHintType type){
		if(!isPlaying(type)){
			return ;
		}
		switch(type){
		case OperationHintType.TACKLE:
			uiPlaying.btTackle.animation.Stop();
			break;
		case OperationHintType.CHANGE_FORMATION:
			uiSnap.btChangeLeft.animation.Stop();
			uiSnap.btChangeRight.animation.Stop();
			break;
		case OperationHintType.JUKE:
			uiPlaying.btJukeLeft.animation.Stop();
			uiPlaying.btJukeRight.animation.Stop();
			break;
		case OperationHintType.SPIN:
			uiPlaying.btSpinLeft.animation.Stop();
			uiPlaying.btSpinRight.animation.Stop();
			break;
		case OperationHintType.STEER:
			if(ojPhone!=null){
				// The model is destroyed rather than stopped, so a later playerHint loads it again
				// from Resources.
				GameObject.Destroy(ojPhone);
				ojPhone=null;
			}
			break;
		case OperationHintType.FLICK:
			if(ojFinger!=null){
				GameObject.Destroy(ojFinger);
				ojFinger=null;
			}
			break;
		default:
			break;
		}
		playingFlags[(int)type]=false;
	}
	public void stopAll(){
		for(int i=0;i<OPERATION_HINT_COUNT;i++){
			this.stopHint((OperationHintType)i);
		}
	}
}
