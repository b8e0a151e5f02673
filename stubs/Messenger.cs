// Stand-in for the string-keyed Messenger: a broadcast reaches every listener of that name and type.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);

public static class Messenger
{
	private static Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback handler)
	{
		Add(eventType, handler);
	}

	public static void Broadcast(string eventType)
	{
		Callback callback = Listeners(eventType) as Callback;
		if (callback != null)
			callback();
	}

	// Forgets every listener, for a new scene.
	public static void Cleanup()
	{
		listeners.Clear();
	}

	internal static void Add(string eventType, Delegate handler)
	{
		listeners[eventType] = Delegate.Combine(Listeners(eventType), handler);
	}

	internal static Delegate Listeners(string eventType)
	{
		Delegate d;
		listeners.TryGetValue(eventType, out d);
		return d;
	}
}

public static class Messenger<T>
{
	public static void AddListener(string eventType, Callback<T> handler)
	{
		Messenger.Add(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1)
	{
		Callback<T> callback = Messenger.Listeners(eventType) as Callback<T>;
		if (callback != null)
			callback(arg1);
	}
}
