/*
 * Plays this object's AudioSource through the controller on click.
 */
using UnityEngine;

public class ListenerSoundClick : ListenerButtonClick {
    protected override void OnClickButton() {
        sceneController.OnClickPlaySoundButton(gameObject);
    }
}
