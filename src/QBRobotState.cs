/*
 * On entry, sets the QB running along its current facing at speed 5 with the run animation. The
 * message and update handlers are empty, so this state never changes those values afterwards.
 */
using UnityEngine;

/// <summary>
/// 电脑控制QB的状态
/// </summary>
public class QBRobotState : State<QBRole>
{
	static QBRobotState instance ;
	
	QBRobotState ()
	{}
	
	public static QBRobotState getInstance ()
	{
		if (instance == null) {
			instance = new QBRobotState ();
		}
		
		return instance;
	}
	
	public override void enter (QBRole owner)
	{
		owner.direction = MathHelper.vector3To2(owner.transform.forward).normalized;
		owner.speed = 5f;
		owner.animationCtrl.blendRun ();
	}
	
	public override void onMessage (QBRole owner, Telegram telegram)
	{
	
	}
	
	public override void update (QBRole owner, float deltaTime)
	{
	}
}
