/*
 * Forwards clicks to the controller's load-sounds handler with this object.
 */
using UnityEngine;

public class ListenerLoadMemSoundsClick : ListenerButtonClick {
	protected override void OnClickButton() {
		sceneController.OnClickLoadThisMemButton(gameObject);
	}
}
