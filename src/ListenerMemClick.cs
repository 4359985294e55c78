/*
 * Toggles one sound container's list open or closed. The object's name, which the controller sets
 * to the container's list index, is sent with the requested state, and the flag records which
 * state the next click asks for.
 */
using UnityEngine;

public class ListenerMemClick : MonoBehaviour {
    private SoundBoardSceneController _sceneController;
    public bool _isActiveSoundsList = false;

    void Start() {         
        _sceneController = (SoundBoardSceneController)SoundBoardSceneController.GetInstance();
    }

    void OnClick() {
        if(!_isActiveSoundsList)
        {
    		_sceneController.OnClickMemButton(gameObject.name, true);
    		_isActiveSoundsList = true;
        }
        else
        {
            _sceneController.OnClickMemButton(gameObject.name, false);
            _isActiveSoundsList = false;
        }
    }

    /// <summary>
    /// Lets the controller clear the flag after it collapses the list itself, so the next click
    /// expands again.
    /// </summary>
    public void SetActivateSoundListToDefault()
    {
        _isActiveSoundsList = false;
    }

    public bool IsActivSoundList()
    {
        return _isActiveSoundsList;
    }
}
