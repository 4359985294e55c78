/*
 * Keeps per-mem flags in PlayerPrefs, keyed by the mem object's name plus a suffix; only a key's
 * presence counts, and the stored value is always empty. "Opened" marks a bought mem and also
 * swaps its menu visuals. "DontShow" marks a mem whose sounds the controller skips at startup, and
 * is toggled together with its star sprite.
 */
using UnityEngine;
using Festi;

public class OpenMemManager : SceneComponent {
	public OpenMemManager()
	{
		
	}

	public bool IsSelectedMemOpened(string selectedMemName)
	{
		if(PlayerPrefs.HasKey(selectedMemName + "Opened"))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool IsMemHidden(string selectedMemName)
	{
		if(PlayerPrefs.HasKey(selectedMemName + "DontShow"))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void MakeMemOpened(GameObject selectedMem)
	{
		PlayerPrefs.SetString(selectedMem.name + "Opened", "");
		Transform selectedMemTransform = selectedMem.transform;
		selectedMemTransform.FindChild("UnknownTexture").gameObject.SetActive(false);
		selectedMemTransform.FindChild("Shadow").gameObject.SetActive(true);
		selectedMemTransform.FindChild("MemeTexture").gameObject.SetActive(true);
	}

	public void HideMemFromSounds(GameObject selectedMem)
	{
		UISprite starNeededToUpper = selectedMem.transform.FindChild("StarButton").GetComponent<UISprite>();
		if(IsMemHidden(selectedMem.name))
		{
			// Toggling off restores the normal star; the skip applies the next time menu mems
			// load.
			PlayerPrefs.DeleteKey(selectedMem.name + "DontShow");			 
			starNeededToUpper.spriteName = "staricon";
		}
		else
		{
			PlayerPrefs.SetString(selectedMem.name + "DontShow", "");	
			starNeededToUpper.spriteName = "stariconGrey";
		}
	}
}
