// Stand-in for the Unity engine: a component that can be enabled or disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		/// <summary>Changing it calls OnEnable/OnDisable on a script of an active object.</summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Host.Refresh(this);
			}
		}
	}
}
