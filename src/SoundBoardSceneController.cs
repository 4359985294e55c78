/*
 * Drives the soundboard scene. At init it downloads a JSON list, falling back to a locally stored
 * copy, then loads the "menu" bundles one by one, each load callback adding a menu mem and
 * starting the next. Mems loaded before and not hidden also have their sounds bundles requested;
 * sounds arrive through an event, wait in paired queues and are placed one per frame by Update.
 * Listener clicks buy mems, load sounds, expand and collapse lists, slide between the two screens
 * and drive the ad and dialog windows, while PlayerPrefs keys named after each mem persist bought,
 * loaded and hidden states.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Festi;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Demo;

public class SoundBoardSceneController : SceneController {
	private const string URL = "http://soundboard-data.example/content/list.txt";
    [SerializeField]
    private GameObject _mainGrid;
    [SerializeField]
    private GameObject _memesSelectionScrollViewGrid;
    [SerializeField]
    private GameObject _loadThisMemButton;
    [SerializeField]
    private GameObject _openThisMemButton;
    [SerializeField]
    private GameObject _mainContainer;
    [SerializeField]
    private Transform _leftContainerPosition;
    [SerializeField]
    private GameObject _loadingWindow;
    [SerializeField]
    private GameObject _youDontLoadAnyMemLabel;
    [SerializeField]
    private GameObject _infoWindow;
    [SerializeField]
    private UILabel _infoWindowLabel;
    [SerializeField]
    private GameObject _videoAvailable;
    [SerializeField]
    private GameObject _noMoneyWindow;
    [SerializeField]
    private UILabel _infoNoMoneyWindowLabel;
    [SerializeField]
    private UILabel _infoErrorInternetWindowLabel;
    [SerializeField]
    private GameObject _infoErrorInternetWindow;
    [SerializeField]
    private UIFont _fontForLabels;
    [SerializeField]
    private UIAtlas _mainUIAtlas;
    [SerializeField]
    private Texture _lolTetxture;
    [SerializeField]
    private Texture _playTexture;
    [SerializeField]
    private Texture _unknownTexture;
    [SerializeField]
    private GameObject _rateUsDialog;
    [SerializeField]
    private UIPanel _uiPanel;

    private UIGrid _uiGridOfMainGridGameObject;
    /// <summary>
    /// Raw JSON text from the network or the local store, parsed by StartedToLoadBundlesFromJson.
    /// </summary>
    private string _jsonMemesContent;    
    private ReadWriteContent _readerWriter;
    private LoadMemesBundleFiles _assedBundlesLoadedComponent;
    /// <summary>
    /// Number of sound containers placed so far; each new container is named after it, so names
    /// match positions in _memesGameObjectsList.
    /// </summary>
    private int _memesIndex;
    /// <summary>
    /// Menu mem last clicked in OnClickMemOnMenu; OnClickOpenMemButton and OnClickLoadThisMemButton
    /// act on it.
    /// </summary>
    private GameObject _selectedMem;
    /// <summary>
    /// URL, version and name are captured with _selectedMem only when it is opened but not yet
    /// loaded.
    /// </summary>
    private string _selectedMemFromMainMenuUrl;
    private int _selectedMemVersion;
    private string _selectedMemName;
    private SoundsPlayerComponent _soundsPlayer;
    private OpenMemManager _openMemManager;
    private PlayerMoneyComponent _playerMoneyComponent;
    private UnityAdsComponent _unityAdsComponent;
    /// <summary>
    /// True while the sounds screen is shown; Escape then returns to the menu instead of quitting.
    /// </summary>
    private bool _isSecondScreen;
    /// <summary>
    /// Set by the ad poll; gates OnClickGetMoneyForVideo.
    /// </summary>
    private bool _isNeedToPlayUnityAds;

    /// <summary>
    /// Placed sound containers in placement order; index i holds the object named i.
    /// </summary>
    public List<GameObject> _memesGameObjectsList = new List<GameObject>();
    /// <summary>
    /// Position in both the menu and mems dictionaries, whose keys are "0", "1" and so on; the same
    /// index pairs a menu bundle with its mems entry.
    /// </summary>
    private int counter = 0;
    private Dictionary<string, object> _receivedMemsInfo = new Dictionary<string, object>();
    private Dictionary<string, object> _menuMems = new Dictionary<string, object>();
    /// <summary>
    /// Selects index-based placement in Update; OnClickMemButton clears it and nothing here sets it
    /// back.
    /// </summary>
    private bool _isAllowToInstantiateMem = true;
    /// <summary>
    /// Containers and textures are enqueued and dequeued in pairs, so the two queues must stay the
    /// same length.
    /// </summary>
    private Queue<GameObject> _soundsToInstantiateQueue = new Queue<GameObject>();
    private Queue<Texture> _soundsTextures = new Queue<Texture>();
    /// <summary>
    /// Set one second after the first list toggle; from then on containers are placed below the
    /// previous one instead of by index.
    /// </summary>
    private bool _isAllowToInstantiateSoundWithDelay = false;
	
    protected override void OnInit(){	
    	_readerWriter = new ReadWriteContent();
		_readerWriter.AddListener("on_fail_read_local", new Festi.Event.EventCallback(_OnFailedReadLocalMemesContent));
    	_assedBundlesLoadedComponent = (LoadMemesBundleFiles)GetSceneComponent("LoadMemesBundleFiles");
    	_assedBundlesLoadedComponent.AddListener("on_load_bunble", new Festi.Event.EventCallback(_OnLoadAssetBundleMem));
		_assedBundlesLoadedComponent.AddListener("on_load_sounds_bunble", new Festi.Event.EventCallback(_OnLoadSoundsBundle));
		_assedBundlesLoadedComponent.AddListener("on_load_bundle_failed", new Festi.Event.EventCallback(_OnLoadAssetBundleFailed));  	
    	_uiGridOfMainGridGameObject = _mainGrid.GetComponent<UIGrid>(); 
		// The coroutine runs only to its first yield here, so the component lookups below finish
		// before any JSON or bundle callback needs them.
		_DownloadMemsJsonContent();
    	_soundsPlayer = (SoundsPlayerComponent)GetSceneComponent("SoundsPlayerComponent");
    	_openMemManager =(OpenMemManager)GetSceneComponent("OpenMemManager");
    	_playerMoneyComponent = (PlayerMoneyComponent)GetSceneComponent ("PlayerMoneyComponent"); 
    }

    protected override void OnStart(){
		_unityAdsComponent = GetComponentInChildren<UnityAdsComponent>();
		_unityAdsComponent.AddListener("onAdsFailed", new Festi.Event.EventCallback(_OnAdsFailed));
		_unityAdsComponent.AddListener("onAdsSkipped", new Festi.Event.EventCallback(_OnAdsSkipped));
		_unityAdsComponent.AddListener("onAdsSuccess", new Festi.Event.EventCallback(_OnAdsFinishedSuccess));

		_videoAvailable.SetActive(false);
		// Polls ad readiness at once and then every 10 seconds.
		InvokeRepeating("_CheckIfAdColonyVideoAvailable", 0.0f, 10.0f);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }     

 	void LateUpdate()
    {
		//Back = Escape
        if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape, which is also the Android back key, slides back to the menu from the sounds
			// screen and quits from the menu.
			if(_isSecondScreen)
			{
				OnClickLeftButton();
			}
			else
			{	
            	Application.Quit();  
			}
        }
    }

	void Update () 
	{		
		// Once the delay flag is set, this path places the next queued container below the
		// previous one. At most one container is placed per frame: the flag is only set after
		// _isAllowToInstantiateMem was cleared, so the return below follows.
		if(_isAllowToInstantiateSoundWithDelay && _soundsToInstantiateQueue.Count != 0)
		{
			GameObject sound = _soundsToInstantiateQueue.Dequeue();
			Texture soundTexture = _soundsTextures.Dequeue(); 
			InstantiateFromBundleWithDelay(sound, soundTexture);
		}

		// In the one-second gap after the first list toggle neither path runs and the queue waits.
		if(!_isAllowToInstantiateMem)
		{
			return;
		}

		// Before any list toggle, containers are placed by index.
		if(_soundsToInstantiateQueue.Count != 0)
		{
			GameObject sound = _soundsToInstantiateQueue.Dequeue();
			Texture soundTexture = _soundsTextures.Dequeue();
			InstantiateSoundFromBandle(sound, soundTexture);
		}
	}

	private void _DownloadMemsJsonContent(){
		StartCoroutine("_GetMemesJsonFromUrl");		
	}

	private IEnumerator _GetMemesJsonFromUrl(){
		WWW www = new WWW(URL);
		yield return www;
		// On a network error or a reply lacking "mems" and "menu", the stored copy is used; if
		// none can be read, loading stops here.
		if(!_IsMemesContentLoadedSuccess(www)){
			Debug.LogWarning("SoundBoardSceneController::_GetMemesJsonFromUrl [Something went wrong JSON data not loaded]");
			string jsonData;
			if(_readerWriter.ReadData(out jsonData))
			{
				_jsonMemesContent = jsonData;				
				StartedToLoadBundlesFromJson();	
				Debug.Log("JSON DATA FROM LOCAL STORE " + _jsonMemesContent);
			}						
			yield break;
		}
		_jsonMemesContent = www.text;
		// Stores the valid reply so a later offline start can use it.
		_readerWriter.WriteData(_jsonMemesContent);
		StartedToLoadBundlesFromJson();		
	}

	/// <summary>
	/// True only if the request had no error and the text parses to an object with both "mems" and
	/// "menu" keys.
	/// </summary>
	private bool _IsMemesContentLoadedSuccess(WWW www){
		bool result = true;
		if(www.error != null){
			result = false;
		}
		else{
			Dictionary<string, object> parsedData = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
			result = parsedData != null && parsedData.ContainsKey("mems") && parsedData.ContainsKey("menu");
		}
		return result;
	}

	private void StartedToLoadBundlesFromJson()
	{	
		string jsonData;
		// Whatever ReadData returns replaces the text in memory; if the read fails, the text
		// already held is parsed.
		if(_readerWriter.ReadData(out jsonData))
		{
			_jsonMemesContent = jsonData;				
		}
		
		// The casts expect the top-level JSON and its "mems" and "menu" values to be objects.
		Dictionary<string, object> parsedData =  (Dictionary<string, object>)MiniJSON.Json.Deserialize(_jsonMemesContent);
		_receivedMemsInfo = (Dictionary<string, object>)parsedData["mems"];
		_menuMems = (Dictionary<string, object>)parsedData["menu"];
		BeginLoadMenuMem();	
	}

	private void BeginLoadMenuMem()
	{		
		// Stops once counter passes the last menu entry: with 3 entries, indexes 0 to 2 load, and
		// at 3 the loading window closes.
		if(counter > _menuMems.Count - 1)
		{
			_loadingWindow.SetActive(false);
			return;
		}
		Dictionary<string, object> tempDic = (Dictionary<string, object>) _menuMems[counter.ToString()];	
		// The load event calls back into _OnLoadAssetBundleMem, which advances counter and calls
		// here again, so bundles load one at a time. Convert.ToInt16 throws for versions outside
		// the short range.
		_assedBundlesLoadedComponent.StartToLoadFromUrl(tempDic["url"].ToString(), System.Convert.ToInt16(tempDic["version"]));
	}

	private void _OnFailedReadLocalMemesContent(Festi.Event.GameEvent evnt)
	{
		_infoErrorInternetWindowLabel.text = "Загрузка не удалась\n Проверь интернет а мы посмотрим у себя что не так";
		_infoErrorInternetWindow.SetActive(true);
	}

	public void OnClickMemButton(string memesName, bool isNeedToShowSounds)
	{
		// The first toggle switches placement to the delayed, relative mode for good; see Update.
		_isAllowToInstantiateMem = false;
		Invoke("InstantiateSoundFromBundleDelay", 1.0f);
		// Clears the player's repeat memory unless a sound is still playing.
		SoundsPlayerComponent.ResetAudioSource();
		// The container's name is its list index, so name "2" addresses _memesGameObjectsList[2].
		int memesIndex = System.Convert.ToInt16(memesName);
		Transform memesListedSoundsTransform = _memesGameObjectsList[memesIndex].transform.FindChild("SoundsGrid");

		// Containers without a SoundsGrid child are left as they are, though the placement mode
		// has already switched.
		if(memesListedSoundsTransform == null)
		{
			return;
		}

		// Includes inactive objects and the SoundsGrid itself, hence the minus one below: with 4
		// descendants, every later container moves by 4 * 14 = 56 units.
		Transform[] childTransforms = memesListedSoundsTransform.GetComponentsInChildren<Transform>(true);
		if(isNeedToShowSounds)
		{			
			if(memesIndex < _memesGameObjectsList.Count - 1)
			{
				for (int i = memesIndex + 1; i < _memesGameObjectsList.Count; i++)
				{
					_memesGameObjectsList[i].transform.localPosition += Vector3.down * (childTransforms.Length - 1) * 14f;
				}
			}			

			// Activates the grid and every descendant.
			foreach (Transform transf in childTransforms)
			{
				transf.gameObject.SetActive(true);
			}
		}
		else
		{	
			// Collapsing moves later containers back up by the same amount, which matches only if
			// the descendant count is unchanged since expanding.
			for (int i = memesIndex + 1; i < _memesGameObjectsList.Count; i++)
			{
				_memesGameObjectsList[i].transform.localPosition += Vector3.up * (childTransforms.Length - 1) * 14f;
			}
			
			foreach (Transform transf in childTransforms)
			{
				transf.gameObject.SetActive(false);
			}		
		}
	}

	private void InstantiateSoundFromBundleDelay()
	{
		// Invoked by name one second after OnClickMemButton; nothing here clears it again.
		_isAllowToInstantiateSoundWithDelay = true;
	}

	/// <summary>
	/// Collapses every expanded list and resets its listener's flag, restoring the unshifted
	/// layout.
	/// </summary>
	private void _DefaultPositionForMemSoundsGameObjects()
	{
		for (int i = 0; i < _memesGameObjectsList.Count; i++)
		{
			ListenerMemClick listenerMemClickOfGameObject = _memesGameObjectsList[i].GetComponent<ListenerMemClick>();		
			if(listenerMemClickOfGameObject.IsActivSoundList())
			{
				OnClickMemButton(i.ToString(), false);
				listenerMemClickOfGameObject.SetActivateSoundListToDefault();
			}
		}
	}
    public void OnClickPlaySoundButton(GameObject soundGameObject)
    {
        // Goes through the static player, so only one sound plays at a time and a repeat tap stops
        // it.
        AudioSource audioSource = soundGameObject.GetComponent<AudioSource>();
        SoundsPlayerComponent.PlayAudioClip(audioSource);
    }

    public void OnClickLoadThisMemButton(GameObject parentSounds)
    {
    	// Needs OnClickMemOnMenu to have selected an opened, not yet loaded mem, which fills the
    	// URL, version and name used below; the result returns through _OnLoadSoundsBundle. All
    	// lists are collapsed before the new container arrives.
    	if(_memesGameObjectsList.Count > 0)
    	{
    		_DefaultPositionForMemSoundsGameObjects();
    	}
		_loadThisMemButton.SetActive(false);
		_loadingWindow.SetActive(true);
    	_playerMoneyComponent.GetPlayerMoneyLabel().SetActive(true);
		Texture selectedMemTexture = _selectedMem.gameObject.transform.FindChild("MemeTexture").GetComponent<UITexture>().mainTexture;	
    	_assedBundlesLoadedComponent.LoadSoundsBundles(_selectedMemFromMainMenuUrl, _selectedMemVersion, _selectedMemName, selectedMemTexture);
    	// Adds the star toggle to the menu mem now that its sounds are being loaded.
    	InstantiateStarButton(_selectedMem);
    }

	private void _OnLoadAssetBundleMem(Festi.Event.GameEvent evnt)
	{	
		// The event target is an object array whose first item is the loaded menu mem template.
		object[] attributes = (object[]) evnt.Target;
		GameObject loadedMem = (GameObject) attributes[0];
		// Adds a copy under the selection grid, keeping the template's local position.
		GameObject instantiatedMenuMem = NGUITools.AddChild(_memesSelectionScrollViewGrid, loadedMem);
		instantiatedMenuMem.transform.localPosition = loadedMem.transform.localPosition;
		_InitializeMenuMemGraficAndFont(instantiatedMenuMem);
		BoxCollider boxCollider = instantiatedMenuMem.GetComponent<BoxCollider>();
		boxCollider.size = new Vector3(125f, 125f, 1f);
		_memesSelectionScrollViewGrid.GetComponent<UIGrid>().repositionNow = true;
		//Add info component		
		MemesInfoComponent memesInfoComp = instantiatedMenuMem.AddComponent<MemesInfoComponent>();	
		// The mems entry with the same index as the menu entry supplies the sounds URL, version
		// and name.
		Dictionary<string, object> tempDic = (Dictionary<string, object>)_receivedMemsInfo[counter.ToString()];									
		memesInfoComp.SoundsUrl = tempDic["url"].ToString();
		memesInfoComp.SoundsVersion = System.Convert.ToInt16(tempDic["version_sounds"]);
		memesInfoComp.Name = tempDic["name"].ToString();
		MemCost memCost = instantiatedMenuMem.GetComponent<MemCost>();
		memesInfoComp.Cost = memCost.cost;
		// After renaming, the object's name is the key for PlayerPrefs and for OnClickMemOnMenu.
		instantiatedMenuMem.name = memesInfoComp.Name;

		bool isMemOpened = memCost.opened;		
		// Opened either by the template's own flag or by a stored "Opened" key.
		if(isMemOpened || _openMemManager.IsSelectedMemOpened(memesInfoComp.Name))
		{
			_openMemManager.MakeMemOpened(instantiatedMenuMem);
		}
		
		//If needed to load	
		if(PlayerPrefs.HasKey(memesInfoComp.Name)){
			// The plain name key exists once this mem's sounds were loaded before; such mems get
			// their star and, unless hidden, have their sounds loaded again.
			instantiatedMenuMem.transform.Find("Shadow").gameObject.SetActive(false);
			Texture selectedMemTexture = instantiatedMenuMem.transform.FindChild("MemeTexture").GetComponent<UITexture>().mainTexture;			
			InstantiateStarButton(instantiatedMenuMem);
			// A hidden mem keeps a grey star and skips its sounds; this branch returns early, so
			// it must advance the chain itself.
			if(_openMemManager.IsMemHidden(memesInfoComp.name))
			{
				instantiatedMenuMem.transform.FindChild("StarButton").GetComponent<UISprite>().spriteName = "stariconGrey";
				counter++;
				BeginLoadMenuMem();	
				return;
			}
			_assedBundlesLoadedComponent.LoadSoundsBundles(memesInfoComp.SoundsUrl, memesInfoComp.SoundsVersion, memesInfoComp.Name, selectedMemTexture);
		}
		
		counter++;
		BeginLoadMenuMem();		
	}

	private void InstantiateStarButton(GameObject parent)
	{
		var star = (GameObject)Resources.Load("StarSprite");
		GameObject instantiatedStarButton = NGUITools.AddChild(parent, star);
		instantiatedStarButton.transform.localPosition = new Vector3(41.75f, -41.1f, 0f);
		// The fixed name lets HideMemFromSounds and the hidden-mem branch find it.
		instantiatedStarButton.name = "StarButton";
	}
	// This callback for loading sounds for specific mem
	//Mem container in SoundBoardSceneController then waitin instantiating in update cycle 
	private void _OnLoadSoundsBundle(Festi.Event.GameEvent evnt)
	{	
		_loadingWindow.SetActive(false);
		_youDontLoadAnyMemLabel.SetActive(false);
		if(_selectedMem != null)
		{
			_selectedMem.transform.FindChild("Shadow").gameObject.SetActive(false);
		}
		// Target items are the sounds container, the mem name and its texture, in that order.
		object[] attributes = (object[]) evnt.Target;
		GameObject loadedMemesSoundsContainer = (GameObject) attributes[0];
		string selectedMemName = attributes[1].ToString();
		Texture memTexture = (Texture) attributes[2];
		// Marks the mem as loaded so the next start loads its sounds automatically.
		PlayerPrefs.SetString(selectedMemName, "");
		// Placement is left to Update, one container per frame.
		_soundsToInstantiateQueue.Enqueue(loadedMemesSoundsContainer);
		_soundsTextures.Enqueue(memTexture);
	}

	private void InstantiateSoundFromBandle(GameObject soundsObject, Texture memTexture)
	{		
		GameObject instantiatedMemsSoundContainer = NGUITools.AddChild(_mainGrid, soundsObject);
		instantiatedMemsSoundContainer.name = _memesIndex.ToString();
		_InitializeSoundsGraficAndFont(instantiatedMemsSoundContainer, memTexture);
		_memesGameObjectsList.Add(instantiatedMemsSoundContainer);		
		// Stacks by index: the third container, index 2, sits 2 * 87.87 = 175.74 units below its
		// template's position.
		instantiatedMemsSoundContainer.transform.localPosition += new Vector3(0.0f, _memesIndex * -87.87f, 0.0f);			
		_memesIndex++;
	}

	private void InstantiateFromBundleWithDelay(GameObject soundsObject, Texture memTexture)
	{
		// Requires at least one placed container, since it reads the one at _memesIndex - 1.
		GameObject instantiatedMemsSoundContainer = NGUITools.AddChild(_mainGrid, soundsObject);
		instantiatedMemsSoundContainer.name = _memesIndex.ToString();
		_InitializeSoundsGraficAndFont(instantiatedMemsSoundContainer, memTexture);
		_memesGameObjectsList.Add(instantiatedMemsSoundContainer);
		ListenerMemClick listenerMemClickOfGameObject = _memesGameObjectsList[_memesIndex - 1].GetComponent<ListenerMemClick>();
		// If the previous container's list is expanded, the new one also drops by that list's
		// height, 14 units per descendant of its SoundsGrid.
		if(listenerMemClickOfGameObject._isActiveSoundsList)
		{
			Transform memesListedSoundsTransform = _memesGameObjectsList[_memesIndex - 1].transform.FindChild("SoundsGrid");
			Transform[] childTransforms = memesListedSoundsTransform.GetComponentsInChildren<Transform>(true);
			instantiatedMemsSoundContainer.transform.localPosition = _memesGameObjectsList[_memesIndex - 1].transform.localPosition;
			instantiatedMemsSoundContainer.transform.localPosition += new Vector3(0.0f, -87.87f , 0.0f);
			instantiatedMemsSoundContainer.transform.localPosition += Vector3.down * (childTransforms.Length - 1) * 14f;
			_memesIndex++;
		}
		else
		{
			// Otherwise it sits 87.87 units directly below the previous one.
			instantiatedMemsSoundContainer.transform.localPosition = _memesGameObjectsList[_memesIndex - 1].transform.localPosition;									
			instantiatedMemsSoundContainer.transform.localPosition += new Vector3(0.0f, -87.87f, 0.0f);			
			_memesIndex++;
		}
	}

	private void _InitializeMenuMemGraficAndFont(GameObject instantiatedMenuMem)
	{
		// Every label and sprite, inactive ones included, is pointed at the scene's font and
		// atlas.
		UILabel[] labels = instantiatedMenuMem.GetComponentsInChildren<UILabel>(true);
		UISprite[] sprites = instantiatedMenuMem.GetComponentsInChildren<UISprite>(true);
		foreach (UILabel label in labels)
		{
			label.bitmapFont = _fontForLabels;
		}
		foreach (UISprite sprite in sprites)
		{
			sprite.atlas = _mainUIAtlas;
		}
		instantiatedMenuMem.transform.Find("UnknownTexture").GetComponent<UITexture>().mainTexture = _unknownTexture;		
	}

	private void _InitializeSoundsGraficAndFont(GameObject instantiatedSound, Texture memTexture)
	{
		UILabel[] labels = instantiatedSound.GetComponentsInChildren<UILabel>(true);
		UISprite[] sprites = instantiatedSound.GetComponentsInChildren<UISprite>(true);
		foreach (UILabel label in labels)
		{
			label.bitmapFont = _fontForLabels;
		}
		foreach (UISprite sprite in sprites)
		{
			sprite.atlas = _mainUIAtlas;
		}
		// UITextures named LolTexture and PlayTexture get the fixed icons; every other one shows
		// the mem's texture.
		UITexture[] textures = instantiatedSound.GetComponentsInChildren<UITexture>(true);
		foreach (UITexture tex in textures)
		{
			if(tex.gameObject.name == "LolTexture")
			{
				tex.mainTexture = _lolTetxture;				
			}
			else if(tex.gameObject.name == "PlayTexture")
			{
				tex.mainTexture = _playTexture;
			}
			else
			{
				tex.mainTexture = memTexture;
			} 
		}	
	}

	//on click ListenerClickMemOnMenu
	public void OnClickMemOnMenu(GameObject selectedMem)
	{
		// A closed mem shows the buy button; an opened mem that was loaded before slides to the
		// sounds screen; an opened one not yet loaded shows the load button and remembers its URL,
		// version and name.
		if(!_openMemManager.IsSelectedMemOpened(selectedMem.name)){
			Debug.Log(selectedMem.name);
			Debug.Log("ThisMemIsClosed");
			_openThisMemButton.SetActive(true);
			_loadThisMemButton.SetActive(false);
			_playerMoneyComponent.GetPlayerMoneyLabel().SetActive(false);
			_selectedMem = selectedMem;
		}else{
			if(PlayerPrefs.HasKey(selectedMem.name)){
				OnClickRightButton();
			}else{
				MemesInfoComponent memesInfoComp = selectedMem.GetComponent<MemesInfoComponent>();
				_loadThisMemButton.SetActive(true);
				_openThisMemButton.SetActive(false);
				_playerMoneyComponent.GetPlayerMoneyLabel().SetActive(false);
				_selectedMem = selectedMem;			
				_selectedMemFromMainMenuUrl = memesInfoComp.SoundsUrl;
				_selectedMemVersion = memesInfoComp.SoundsVersion;
				_selectedMemName = memesInfoComp.Name;
				Debug.Log(memesInfoComp.Name);
			}		
		}		
	}

	public void OnClickStarButton(GameObject clickedMem)
	{
		_openMemManager.HideMemFromSounds(clickedMem);	
	}

	public void OnClickOpenMemButton(){
		MemesInfoComponent memesInfoComp = _selectedMem.GetComponent<MemesInfoComponent>();
				
		// Needs _selectedMem from OnClickMemOnMenu. With 300 and a cost of 100, the balance drops
		// to 200 and the mem opens; below the cost the no-money window shows. Either way the buy
		// button hides and the balance label returns.
		if(_playerMoneyComponent.GetPlayerMoney() >= memesInfoComp.Cost)
		{
			_playerMoneyComponent.UseUpMoney(memesInfoComp.Cost);
			_openMemManager.MakeMemOpened(_selectedMem);
			_openThisMemButton.SetActive(false);	
			_playerMoneyComponent.GetPlayerMoneyLabel().SetActive(true);		
		}
		else
		{
			_infoNoMoneyWindowLabel.text = "У Вас закончилось лавэ.\n Лавэ можно получить за просмотр видеорекламы когда появится кнопка в этом окне. Также лавэ капает каждые 10 секунд в приложении но не больше 50 в день";
			_noMoneyWindow.SetActive(true);
			_openThisMemButton.SetActive(false);	
			_playerMoneyComponent.GetPlayerMoneyLabel().SetActive(true);
		}
	}

	public void OnClickRightButton(){
		_isSecondScreen = true;
		_loadThisMemButton.SetActive(false);
		_openThisMemButton.SetActive(false);
		_playerMoneyComponent.GetPlayerMoneyLabel().SetActive(true);
		// Slides the main container to the left anchor over half a second; OnClickLeftButton
		// slides it back to the origin.
		iTween.MoveTo(_mainContainer, iTween.Hash("position",  _leftContainerPosition, "time", 0.5f, "easetype", iTween.EaseType.spring));
	}

	public void OnClickLeftButton(){
		_isSecondScreen = false;
		iTween.MoveTo(_mainContainer, iTween.Hash("position",  new Vector3(0.0f, 0.0f, 0.0f), "time", 0.5f, "easetype", iTween.EaseType.spring));
	}

	/// <summary>
	/// Leaves counter as it is and does not call BeginLoadMenuMem, so menu loading ends at the
	/// failed entry.
	/// </summary>
	private void _OnLoadAssetBundleFailed(Festi.Event.GameEvent evnt){
		_infoErrorInternetWindowLabel.text = "Загрузка не удалась\n Проверь интернет а мы посмотрим у себя что не так";
		_infoErrorInternetWindow.SetActive(true);
		_loadingWindow.SetActive(false);
	}

	/***************Unity ads**************/
	public void OnClickGetMoneyForVideo(){
		// Runs only while the last poll found a rewarded video ready.
		if(_isNeedToPlayUnityAds){
			_unityAdsComponent.ShowRewardedVideo();
		}	
	}

	private void _CheckIfAdColonyVideoAvailable(){
		// Checks the rewardedVideo placement and shows or hides the video button to match.
		if(!UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")){
			_isNeedToPlayUnityAds = false;
			_videoAvailable.SetActive(false);
		}
		else{
			_isNeedToPlayUnityAds = true;
			_videoAvailable.SetActive(true);
		}
	}

	private void _OnAdsNotAvailable(Festi.Event.GameEvent evnt){
		_infoWindowLabel.text = "Видео недоступно\n Попробуй немного позже";
		_infoWindow.SetActive(true);
	}

	private void _OnAdsSkipped(Festi.Event.GameEvent evnt){
		_infoWindowLabel.text = "Чтобы получить лавэ\n Досмотрите видео до конца, пожалуйста";
		_infoWindow.SetActive(true);
	}

	private void _OnAdsFailed(Festi.Event.GameEvent evnt){
		_infoWindowLabel.text = "Извини что то поломалось\n Попробуй еще раз пожалуйста";
		_infoWindow.SetActive(true);
	}

	private void _OnAdsFinishedSuccess(Festi.Event.GameEvent evnt){
		// Hides the video button until the next poll, up to 10 seconds later, then adds the
		// default 25.
		_videoAvailable.SetActive(false);
		_playerMoneyComponent.AddMoney();
	}

	public void OnClickOkButton(){
		_infoWindow.SetActive(false);
		_noMoneyWindow.SetActive(false);
	}

	public void OnClickLikeButton(){
		_rateUsDialog.SetActive(true);
	}

	public void OnClickLaterButton(){
		_rateUsDialog.SetActive(false);
	}

	public void  OnClickOkInRateDialogButton(){
		_rateUsDialog.SetActive(false);		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.tellavex.MemesSoundBoard2");
	}

	public void OnClickShareButton()
	{
		SharingDemo sharingDemoObj = new SharingDemo(); 
		sharingDemoObj.ShareURLUsingShareSheet("Коллекция звуков интернет мемов в вашем устройстве. Легендарные фразы самых известных мемов.", "http://soundboard-share.example/index.html");
	}

	public void OnClicReloadButton(){
		// Reloads the current scene, so all state here starts over, counter included.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void OnClickCloseErrorWindowButton(){
		_infoErrorInternetWindow.SetActive(false);
	}
	/***************Unity ads**************/
}
