using System.Collections.Generic;
using UnityEngine;

namespace Festi
{
	/// <summary>
	/// The controller of the loaded scene: registers the SceneComponents in its children by class
	/// name, initializes them on Awake and starts them on Start, each before itself.
	/// </summary>
	public class SceneController : MonoBehaviour
	{
		private static SceneController _instance;
		private readonly Dictionary<string, SceneComponent> _components = new Dictionary<string, SceneComponent>();
		private SceneComponent[] _children;

		public static SceneController GetInstance()
		{
			return _instance;
		}

		public SceneComponent GetSceneComponent(string typeName)
		{
			SceneComponent component;
			_components.TryGetValue(typeName, out component);
			return component;
		}

		protected virtual void OnInit() {}

		protected virtual void OnStart() {}

		private void Awake()
		{
			_instance = this;
			_children = GetComponentsInChildren<SceneComponent>(true);
			foreach (SceneComponent component in _children)
			{
				if (!_components.ContainsKey(component.GetType().Name))
					_components[component.GetType().Name] = component;
			}
			foreach (SceneComponent component in _children)
				component.OnInit();
			OnInit();
		}

		private void Start()
		{
			foreach (SceneComponent component in _children)
				component.OnStart();
			OnStart();
		}
	}
}
