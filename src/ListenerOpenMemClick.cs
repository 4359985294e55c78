/*
 * Forwards clicks to the controller's buy-and-open handler.
 */
using UnityEngine;

public class ListenerOpenMemClick : ListenerButtonClick {
	protected override void OnClickButton(){
		sceneController.OnClickOpenMemButton();
	}
}
