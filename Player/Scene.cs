/*
 * Builds level 0's object tree. Under a UI root it places the menu and sounds screens, a top bar,
 * hidden message windows, a viewport camera and one object for each service component. Last, it
 * puts a scene controller on the root, with fields that point at these objects. Object creates and
 * places each object, and Add attaches a component and fills its fields by name. Nothing runs
 * until the host's next frame wakes the behaviours.
 */
using UnityEngine;

/// <summary>NGUI's button message: a tap sends functionName to target.</summary>
public class ButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	/// <summary>
	/// A tap arrives as the OnClick message, and the named method is then called on each component
	/// of target that declares it; a name that no component has does nothing, so a misspelt
	/// functionName fails silently.
	/// </summary>
	void OnClick() => target.SendMessage(functionName);
}

/// <summary>
/// Level 0 as the Unity editor holds it: the objects that the serialized fields of the scene
/// controller and its components name, set as Unity's loader sets them.
/// </summary>
public static class Scene
{
	/// <summary>
	/// The level number is not read, so every index builds this same tree.
	/// </summary>
	public static void Build(int level)
	{
		var root = Object("UI Root", null);
		var ui = root.transform;
		// NGUI's UIRoot: the screen's height in pixels is 2 world units.
		ui.localScale = new Vector3(2f / Screen.height, 2f / Screen.height, 2f / Screen.height);
		Add<Camera>(Object("Main Camera", ui));

		var container = Object("MainContainer", ui);
		var menu = Object("MenuScreen", container.transform);
		var memes = Object("MemesGrid", menu.transform);
		Add<UIGrid>(memes);
		Button("RightButton", menu, root, "OnClickRightButton", 250, -550);
		// Placed one screen width right of MenuScreen (x 720 at the default width), while
		// LeftContainerPosition sits one width to the left.
		var sounds = Object("SoundsScreen", container.transform, Screen.width);
		Button("LeftButton", sounds, root, "OnClickLeftButton", -250, -550);
		var noMemes = Label("YouDontLoadAnyMemLabel", sounds.transform, "Загрузи мемы в меню").gameObject;
		var panel = Object("SoundsPanel", sounds.transform, 0, 400);
		var grid = Object("MainGrid", panel.transform);
		Add<UIGrid>(grid);
		var topLeft = Object("TopLeft", panel.transform, -340, 100);
		var bottomRight = Object("BottomRight", panel.transform, 340, -900);
		var leftPosition = Object("LeftContainerPosition", ui, -Screen.width);

		var bar = Object("TopBar", ui, 0, 580);
		var money = Label("MoneyLabel", bar.transform);
		var load = Object("LoadThisMemButton", bar.transform, 0, 0, false);
		Add<ListenerLoadMemSoundsClick>(load);
		var open = Object("OpenThisMemButton", bar.transform, 0, 0, false);
		Add<ListenerOpenMemClick>(open);
		var video = Button("VideoButton", bar, root, "OnClickGetMoneyForVideo", 150);
		Button("LikeButton", bar, root, "OnClickLikeButton", 250);
		Button("ShareButton", bar, root, "OnClickShareButton", 320);

		var loading = Object("LoadingWindow", ui);
		var progress = Label("ProgressLabel", loading.transform);
		var info = Window("InfoWindow", root, "OnClickOkButton");
		var noMoney = Window("NoMoneyWindow", root, "OnClickOkButton");
		var error = Window("ErrorWindow", root, "OnClickCloseErrorWindowButton");
		Button("ReloadButton", error, root, "OnClicReloadButton", 0, -100);
		var rateUs = Window("RateUsDialog", root, "OnClickOkInRateDialogButton");
		rateUs.GetComponent<UILabel>().text = "Нравится? Оцени нас";
		Button("LaterButton", rateUs, root, "OnClickLaterButton", 0, -100);

		var viewport = Object("Viewport Camera", ui);
		Add<Camera>(viewport);
		Add<UIViewport>(viewport, "topLeft", topLeft.transform, "bottomRight", bottomRight.transform);

		Add<LoadMemesBundleFiles>(Object("LoadMemesBundleFiles", ui), "_progressLabel", progress);
		Add<SoundsPlayerComponent>(Object("SoundsPlayerComponent", ui));
		Add<OpenMemManager>(Object("OpenMemManager", ui));
		Add<PlayerMoneyComponent>(Object("PlayerMoneyComponent", ui), "moneyLabel", money);
		Add<MoneyForTimeSceneComponent>(Object("MoneyForTimeSceneComponent", ui), "moneyLabel", money);
		Add<UnityAdsComponent>(Object("UnityAdsComponent", ui), "_androidGameId", "1000001", "_iosGameId", "1000002");

		// Font and atlas sit on a detached object: once it is out of roots, it is never stepped or
		// shown, yet the controller can still reference its components.
		var assets = Object("Assets", null);
		Engine.roots.Remove(assets);
		// Each name must be a member of SoundBoardSceneController or one of its bases, or SetField
		// throws MissingMemberException; on the root, this is the first behaviour that the next
		// frame finds, so its Awake runs before the children's.
		Add<SoundBoardSceneController>(root,
			"_mainGrid", grid, "_memesSelectionScrollViewGrid", memes, "_loadThisMemButton", load,
			"_openThisMemButton", open, "_mainContainer", container, "_leftContainerPosition", leftPosition.transform,
			"_loadingWindow", loading, "_youDontLoadAnyMemLabel", noMemes, "_videoAvailable", video,
			"_infoWindow", info, "_infoWindowLabel", info.GetComponent<UILabel>(),
			"_noMoneyWindow", noMoney, "_infoNoMoneyWindowLabel", noMoney.GetComponent<UILabel>(),
			"_infoErrorInternetWindow", error, "_infoErrorInternetWindowLabel", error.GetComponent<UILabel>(),
			"_rateUsDialog", rateUs, "_uiPanel", Add<UIPanel>(panel),
			"_fontForLabels", Add<UIFont>(assets), "_mainUIAtlas", Add<UIAtlas>(assets),
			"_lolTetxture", new Texture { name = "lol" }, "_playTexture", new Texture { name = "play" },
			"_unknownTexture", new Texture { name = "unknown" });
	}

	/// <summary>
	/// A new object first registers as a root, and giving it a parent takes it out of roots again;
	/// z is always 0.
	/// </summary>
	static GameObject Object(string name, Transform parent, float x = 0, float y = 0, bool active = true)
	{
		var gameObject = new GameObject(name);
		if (parent != null)
			gameObject.transform.parent = parent;
		gameObject.transform.localPosition = new Vector3(x, y, 0);
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// fields holds name, value pairs, so an odd count reads past the end, and each name must be a
	/// string.
	/// </summary>
	static T Add<T>(GameObject gameObject, params object[] fields) where T : Component
	{
		var component = gameObject.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
			Engine.SetField(component, (string)fields[i], fields[i + 1]);
		return component;
	}

	static UILabel Label(string name, Transform parent, string text = "") => Add<UILabel>(Object(name, parent), "text", text);

	static GameObject Button(string name, GameObject parent, GameObject target, string method, float x = 0, float y = 0)
	{
		var button = Object(name, parent.transform, x, y);
		Add<ButtonMessage>(button, "target", target, "functionName", method);
		return button;
	}

	// A hidden window with its text and an OK button.
	static GameObject Window(string name, GameObject root, string okMethod)
	{
		// The label sits on the window itself, so the controller's label fields reach it through
		// GetComponent.
		var window = Object(name, root.transform, 0, 0, false);
		Add<UILabel>(window, "text", "");
		Button("OkButton", window, root, okMethod, 0, -200);
		return window;
	}
}
