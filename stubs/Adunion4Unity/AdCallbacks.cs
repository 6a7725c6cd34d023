// Stand-in for the Adunion4Unity SDK's callback holders: each keeps the callback it is given. The
// SDK would fire it after a watched video or a real payment; here only a test's own call does.
using System;

public class AdVedioCallBack
{
	public static readonly AdVedioCallBack Instance = new AdVedioCallBack();

	public Action callback { get; private set; }

	public void SetCallback(Action action)
	{
		callback = action;
	}
}

public class AdPayCallback
{
	public static readonly AdPayCallback Instance = new AdPayCallback();

	public Action<int> callback { get; private set; }

	public void SetCallback(Action<int> action)
	{
		callback = action;
	}
}
