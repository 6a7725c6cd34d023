using UnityEngine;

/// <summary>
/// Debug helper: setFunction(name) starts timing a function, setFunction() ends it and logs the
/// time. Used only when GameController.isSampleProfiler is set.
/// </summary>
public class SampleProfiler : MonoInstance<SampleProfiler>
{
	private string functionName;
	private float startTime;

	public void setFunction (string name)
	{
		functionName = name;
		startTime = Time.realtimeSinceStartup;
		UnityEngine.Profiling.Profiler.BeginSample (name);
	}

	public void setFunction ()
	{
		UnityEngine.Profiling.Profiler.EndSample ();
		Debug.Log (functionName + ": " + ((Time.realtimeSinceStartup - startTime) * 1000f) + " ms");
	}
}
