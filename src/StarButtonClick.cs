/*
 * Relays a click on this object to the scene controller, passing its parent game object.
 */
using UnityEngine;
using Festi;

public class StarButtonClick : MonoBehaviour {
	SceneController _sceneController;

	void Start () {
		_sceneController = SceneController.GetInstance ();
	}
	
	void OnClick () 
	{
		_sceneController.SendMessage ("OnClickStarButton", transform.parent.gameObject);
	}
}
