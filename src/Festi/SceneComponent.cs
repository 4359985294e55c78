using UnityEngine;
using Festi.Event;

namespace Festi
{
	/// <summary>
	/// A part of the scene that its SceneController initializes and starts, and that other parts
	/// listen to.
	/// </summary>
	public class SceneComponent : MonoBehaviour
	{
		private readonly EventDispatcher _dispatcher = new EventDispatcher();

		public virtual void OnInit() {}

		public virtual void OnStart() {}

		public void AddListener(string type, EventCallback callback)
		{
			_dispatcher.AddListener(type, callback);
		}

		public void Dispatch(string type, GameEvent evnt)
		{
			_dispatcher.Dispatch(type, evnt);
		}
	}
}
