/*
 * Listeners register callbacks under a type string, and Dispatch calls those of one type with a
 * GameEvent that carries an optional Target; a callback added twice is called twice.
 */
using System.Collections.Generic;

namespace Festi.Event
{
	public class GameEvent
	{
		public GameEvent() {}

		public GameEvent(object target)
		{
			Target = target;
		}

		public object Target { get; private set; }
	}

	public delegate void EventCallback(GameEvent evnt);

	/// <summary>
	/// Calls each listener of an event type, in the order they were added.
	/// </summary>
	public class EventDispatcher
	{
		private readonly Dictionary<string, List<EventCallback>> _listeners = new Dictionary<string, List<EventCallback>>();

		public void AddListener(string type, EventCallback callback)
		{
			if (!_listeners.ContainsKey(type))
				_listeners[type] = new List<EventCallback>();
			_listeners[type].Add(callback);
		}

		public void Dispatch(string type, GameEvent evnt)
		{
			List<EventCallback> callbacks;
			if (!_listeners.TryGetValue(type, out callbacks))
				return;
			// Iterating a copy lets a callback add listeners without breaking the loop; new ones
			// run from the next dispatch.
			foreach (EventCallback callback in callbacks.ToArray())
				callback(evnt);
		}
	}
}
