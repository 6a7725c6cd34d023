/*
 * Lazily created singleton state for TackleRole whose update override is empty, so as a global
 * state it adds no per-frame behaviour.
 */
using UnityEngine;
/// <summary>
/// 全局agent状态
/// 用来直接抢球(CMS2007的大招)
/// 
/// 目前不使用
/// </summary>
public class GlobalTackleState : State<TackleRole>
{
		private static GlobalTackleState instance;

		private GlobalTackleState ()
		{
		}

		public static GlobalTackleState getInstance ()
		{
				if (instance == null) {
						instance = new GlobalTackleState ();
				}

				return instance;
		}

		public override void update (TackleRole owner, float deltaTime)
		{
		}
}
