using UnityEngine;
using Festi;

public class StarButtonClick : MonoBehaviour {
	SceneController _sceneController;

	void Start () {
		// This cast throws InvalidCastException unless the instance is a
		// SoundBoardSceneController.
		_sceneController = (SoundBoardSceneController) SceneController.GetInstance ();
	}
	
	void OnClick () 
	{
		_sceneController.SendMessage ("OnClickStarButton", transform.parent.gameObject);
	}
}
