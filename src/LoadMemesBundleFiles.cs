/*
 * Downloads an Android asset bundle through Unity's version-keyed cache, shows its progress as a
 * percentage on a label, and dispatches an event carrying the bundle's main GameObject. Both
 * public entry points append the platform suffix and start the same coroutine; the sounds variant
 * also puts the name and texture in the payload and uses its own event. A download error
 * dispatches the failure event instead, and no payload is sent.
 */
using UnityEngine;
using Festi.Event;
using System.Collections;

public class LoadMemesBundleFiles : Festi.SceneComponent
{
	public const string EVENT_ON_LOAD_BUNDLE = "on_load_bunble";
	public const string EVENT_ON_LOAD_SOUNDS_BUNDLE = "on_load_sounds_bunble";
	public const string EVENT_ON_LOAD_FAILED = "on_load_bundle_failed";
	[SerializeField]
	private UILabel _progressLabel;

	private WWW _www;
	public void StartToLoadFromUrl(string url, int version)
	{
		url += ".android.unity3d";
		StartCoroutine(_LoadAssetBundle(url, version));
	}

	void Update()
	{
		// Only the most recently started download is tracked, so overlapping loads show the latest
		// one's progress.
		if (_www == null)
			return;
		var progress = (int)(_www.progress * 100);
		_progressLabel.text = progress.ToString() + "%";
	}

	public void LoadSoundsBundles(string url, int version, string name, Texture memTexture)
	{
		url += ".android.unity3d";
		StartCoroutine(_LoadAssetBundle(url, version, true, name, memTexture));
	}

	private IEnumerator _LoadAssetBundle(string url, int version, bool isSoundsLoad = false, string name = "", Texture memTexture = null)
	{
		while (!Caching.ready)
			yield return null;

		var www = WWW.LoadFromCacheOrDownload(url, version);
		_www = www;
		yield return www;

		if (www.error != null) {
			Dispatch(EVENT_ON_LOAD_FAILED, new GameEvent());
			Debug.Log("WWW download had an error: " + www.error);
			yield break;
		}

		var assetBundle = www.assetBundle;

		var memsObject = (GameObject)assetBundle.mainAsset;

		// Passing false frees the bundle's data but keeps objects already loaded from it, such as
		// memsObject, usable.
		assetBundle.Unload(false);

		if (isSoundsLoad) {
			object[] parametersForSounds = new object[3];
			parametersForSounds[0] = memsObject;
			parametersForSounds[1] = name;
			parametersForSounds[2] = memTexture;
			Dispatch(EVENT_ON_LOAD_SOUNDS_BUNDLE, new GameEvent(parametersForSounds));
			yield break;
		}

		object[] parameters = new object[1];
		parameters[0] = memsObject;
		Dispatch(EVENT_ON_LOAD_BUNDLE, new GameEvent(parameters));
	}
}
