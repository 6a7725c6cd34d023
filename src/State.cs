/*
 * Base for every state: all four hooks are empty virtuals, so subclasses override only the ones
 * they need.
 */
using UnityEngine;

/// <summary>
/// 状态标识
/// </summary>
public abstract class State<T>
{
		protected State ()
		{
    
		}

		public virtual void enter (T owner)
		{
    
		}

		public virtual void exit (T owner)
		{
    
		}

		public virtual void update (T owner, float deltaTime)
		{
    
		}

		public virtual void onMessage (T owner, Telegram telegram)
		{
    
		}
}
