/*
 * Forwards clicks on a menu mem to the controller, passing this object.
 */
using UnityEngine;

public class ListenerClickMemOnMenu : ListenerButtonClick {
	protected override void OnClickButton(){
		sceneController.OnClickMemOnMenu(gameObject);
	}
}
