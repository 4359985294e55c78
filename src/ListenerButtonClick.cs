/*
 * Base for click listeners: caches the scene controller in Start and forwards each OnClick message
 * to a subclass's OnClickButton.
 */
using UnityEngine;
using Festi;

public abstract class ListenerButtonClick : SceneComponent {
	protected SoundBoardSceneController sceneController;

	private void Start(){
		sceneController = (SoundBoardSceneController)SoundBoardSceneController.GetInstance();
	}
	private void OnClick()
	{
		OnClickButton();
	}
	protected abstract void OnClickButton();
}
