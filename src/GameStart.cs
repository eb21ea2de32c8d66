/*
 * Runs the boot screen. Awake sets up the SDK, version and analytics, subscribes to
 * loading-progress and downloader events, and picks a background by aspect ratio. Start loads
 * fonts, then the login atlas, and only then wires UpdateController's callbacks and starts it.
 * Update states, errors and version checks are shown through ProgressBar and two message boxes.
 * Update() polls two flags: once the update reports Finish, it downloads the CSV and text bundles
 * once. CSVTableLoadDone then initialises tables, text and IAP, and loads the opening scene.
 */
using UnityEngine;
using System;

using ResKit;
using ResManage;

using LocalGame.Event;
using GameBase;
using GameUpdate;
using GameAnalytics;
using Action = System.Action;
using SimpleEvent = GameAnalytics.SimpleEvent;

public class GameStart : MonoBehaviour, ObNPMemberBase
{
	/// <summary>
	/// Both URIs are passed to ObjCache.StartDownload and read back with ObjCache.GetObj in
	/// CSVTableLoadDone, so the two uses must stay identical.
	/// </summary>
	public const string CSVBundleURI = "b:CSV/CSVTables.unity3d/MainAsset";
	public const string TextAssetURI = "b:CSV/CSVTables.unity3d/TextAsset";

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before the first Awake and after
	/// destruction; the most recent Awake wins.
	/// </summary>
	private static GameStart instance; public static GameStart Instance { get { return instance; } }

	#region Define
	/// <summary>
	/// A dialog whose widgets are assigned in the inspector. Show fills labels and binds button
	/// callbacks, and Hide unbinds them, so a stale callback cannot fire on a later show.
	/// </summary>
	[Serializable]
	public class _MessageBox
	{
		public GameObject RootObj;	// [Optional]
		public UILabel Caption;
		public UILabel Content;
		public UILabel Suffix;
		[Serializable]
		public struct _Button
		{
			public GameObject Button;
			public UILabel Text;
			public UIButtonMessage Message;
		}
		/// <summary>
		/// Show and Hide also address index 2, but the range checks ignore indexes past the array
		/// length, so index 2 only has effect if the inspector adds a third entry.
		/// </summary>
		public _Button[] Buttons = new _Button[2];	// The 0 presents left, and 1 presents right.

		/// <summary>
		/// UIButtonMessage calls HandleButtonMessage by name on its target. This component sits on
		/// that target and holds one callback, which each SetupButton overwrites rather than adds
		/// to.
		/// </summary>
		public class MessageProxy : MonoBehaviour
		{
			public Action eventOnBtnMessage;
			public void HandleButtonMessage()
			{
				if (eventOnBtnMessage != null)
				{
					eventOnBtnMessage();
				}
			}
		}

		/// <summary>
		/// Does nothing when the array is null, the index is out of range, or no Button object is
		/// assigned.
		/// </summary>
		private void SetButtonVisible(int ix, bool visible)
		{
			if (Buttons != null)
			{
				if (ix >= 0 && ix < Buttons.Length)
				{
					if (Buttons[ix].Button != null)
					{
						Buttons[ix].Button.SetActive(visible);
					}
				}
			}
		}

		/// <summary>
		/// Points the message at its own GameObject and reuses any proxy already there, adding one
		/// only the first time. The label is filled even when Message is null; then the button gets
		/// no callback.
		/// </summary>
		private void SetupButton(int ix, string btnText, Action<object> btnCallback, object btnCallbackParam)
		{
			if (Buttons != null)
			{
				if (ix >= 0 && ix < Buttons.Length)
				{
					UISystem.UITools.FillLabel(Buttons[ix].Text, btnText);
					if (Buttons[ix].Message != null)
					{
						Buttons[ix].Message.target = Buttons[ix].Message.gameObject;
						Buttons[ix].Message.functionName = "HandleButtonMessage";
						var proxy = Buttons[ix].Message.target.GetComponent<MessageProxy>();
						if (proxy == null)
						{
							proxy = Buttons[ix].Message.target.AddComponent<MessageProxy>();
						}
						// Assigning rather than combining means the previous show's callback is
						// dropped. btnCallbackParam is captured here and passed on each click; a
						// null callback makes the click do nothing.
						proxy.eventOnBtnMessage = () => 
						{
							if (btnCallback != null)
							{
								btnCallback(btnCallbackParam);
							}
						};
					}
				}
			}
		}

		/// <summary>
		/// After this the button sends no message. The proxy component stays attached, with a null
		/// callback, for the next SetupButton to reuse.
		/// </summary>
		private void CleanButton(int ix)
		{
			if (Buttons != null)
			{
				if (ix >= 0 && ix < Buttons.Length)
				{
					if (Buttons[ix].Message != null)
					{
						if (Buttons[ix].Message.target != null)
						{
							var proxy = Buttons[ix].Message.target.GetComponent<MessageProxy>();
							if (proxy != null)
							{
								proxy.eventOnBtnMessage = null;
							}
						}
						Buttons[ix].Message.target = null;
						Buttons[ix].Message.functionName = string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Single-button form: button 0 is bound, and slots 1 and 2 are hidden and cleaned so
		/// callbacks left from an earlier two-button show cannot fire.
		/// </summary>
		public void Show(string caption, string content, string suffix, string btnText, Action<object> btnCallback, object btnCallbackParam)
		{
			if (RootObj != null)
			{
				RootObj.SetActive(true);
			}
			UISystem.UITools.FillLabel(Caption, caption);
			if (!string.IsNullOrEmpty(content))
			{
				// Turns the two-character text backslash-r into a real carriage return, so a line
				// break typed as \r in the inspector or in data breaks the line on screen.
				content = content.Replace("\\r", "\r");
			}
			UISystem.UITools.FillLabel(Content, content);
			UISystem.UITools.FillLabel(Suffix, suffix);

			// Button 0.
			SetButtonVisible(0, true);
			SetupButton(0, btnText, btnCallback, btnCallbackParam);

			// Button 1.
			SetButtonVisible(1, false);
			CleanButton(1);

			// Suffix.
			SetButtonVisible(2, false);
			CleanButton(2);
		}

		/// <summary>
		/// Two-button form: button 0 is the left action and button 1 the right. Unlike the
		/// single-button form, it also resizes the content label's collider.
		/// </summary>
		public void Show(string caption, string content, string suffix, string btnTextL, Action<object> btnCallbackL, object btnCallbackParamL, string btnTextR, Action<object> btnCallbackR, object btnCallbackParamR)
		{
			if (RootObj != null)
			{
				RootObj.SetActive(true);
			}
			UISystem.UITools.FillLabel(Caption, caption);
			if (!string.IsNullOrEmpty(content))
			{
				content = content.Replace("\\r", "\r");
			}
			UISystem.UITools.FillLabel(Content, content);
			UISystem.UITools.FillLabel(Suffix, suffix);

			//根据content的长度调节BoxCollider
			if(Content.gameObject.GetComponent<BoxCollider>()!=null)
			{
				// The collider is as wide as the label and half its height, centred three quarters
				// of a height below the origin. For a 400x100 label: size (400,50,1), centre
				// (200,-75), so it spans y -100 to -50.
				Content.gameObject.GetComponent<BoxCollider>().size = new Vector3(Content.localSize.x,Content.localSize.y/2,1.0f);
				Content.gameObject.GetComponent<BoxCollider>().center = new Vector3((Content.localSize.x)/2, -Content.localSize.y/2 - Content.localSize.y/4, Content.localCenter.z);
			}

			// Button 0.
			SetButtonVisible(0, true);
			SetupButton(0, btnTextL, btnCallbackL, btnCallbackParamL);

			// Button 1.
			SetButtonVisible(1, true);
			SetupButton(1, btnTextR, btnCallbackR, btnCallbackParamR);

			// Suffix.
			SetButtonVisible(2, false);
			CleanButton(2);
		}

		public void Hide()
		{
			// All three slots are cleaned before the root is hidden. If RootObj is null, the
			// labels stay visible but every button stops responding.
			for(int i = 0; i < 3; i++)
			{
				CleanButton(i);
			}

			if (RootObj != null)
			{
				RootObj.SetActive(false);
			}
		}
	}
	public _MessageBox NormalMessageBox;
	public _MessageBox NewVerMessageBox;

	/// <summary>
	/// Drives every slider and two labels together: Labels[0] gets the caption for the current Type
	/// and Labels[1] a detail string that depends on the Type.
	/// </summary>
	[Serializable]
	public class LoadingBar
	{
		public enum Type
		{
			Installing,
			Checking,
			Updating,
			Loading,
			LoadPackage,
			/// <summary>
			/// Count is only a size for LoadingTexts, not a state passed to SetProgress.
			/// </summary>
			Count,
		}

		public UISlider[] Sliders = new UISlider[5];
		public UILabel[] Labels = new UILabel[2];

		/// <summary>
		/// Indexed by (int)type in SetProgress, so it must keep at least Count entries if it is
		/// resized in the inspector.
		/// </summary>
		public string[] LoadingTexts = new string[(int)Type.Count];
		public string[] InstallTips = new string[5];

		/// <summary>
		/// Toggles the GameObjects of all sliders and labels; null entries are skipped.
		/// </summary>
		public void SetActive(bool active)
		{
			foreach(var slider in Sliders)
			{
				if(slider != null)
				{
					slider.gameObject.SetActive(active);
				}
			}

			foreach(var label in Labels)
			{
				if(label != null)
				{
					label.gameObject.SetActive(active);
				}
			}
		}

		/// <summary>
		/// Zeroes sliders and blanks labels without changing their active state.
		/// </summary>
		public void ClearContent()
		{
			foreach (var slider in Sliders)
			{
				if (slider != null)
				{
					slider.value = 0.0f;
				}
			}

			foreach (var label in Labels)
			{
				if (label != null)
				{
					label.text = string.Empty;
				}
			}
		}

		public void SetProgress(Type type, float progress, int param1, int param2)
		{
			// Every slider gets the final progress value, which for Installing can differ from the
			// value passed in.
			progress = Mathf.Clamp01(progress);
			if (Labels[0] != null)
			{
				Labels[0].text = LoadingTexts[(int)type];
			}

			if (Labels[1] != null)
			{
				if (type == Type.Installing)
				{
					const int TimePerTip = 5;
					// Installing maps progress onto 0–200 seconds and picks a tip per minute. At
					// 0.5: 100 s, minute 1, slider 0.40. At 1.0: 200 s, minute forced to 5, slider
					// 0.20. At or below 60 s the slider keeps the real progress. A seconds
					// remainder of 0, as at 120 s, becomes 1 so the slider shows 0.01.
					int totalSeconds = (int)(progress * 200.0f);
					int playMinutes = totalSeconds / 60;
					if (totalSeconds > 60)
					{
						int playSeconds = totalSeconds % 60;
						if (playSeconds == 0)
						{
							playSeconds = 1;
						}
						progress = playSeconds / 100.0f;
					}
					if (totalSeconds == 200)
					{
						playMinutes = TimePerTip;
					}
					if (InstallTips == null || InstallTips.Length == 0)
					{
						UISystem.UITools.FillLabel(Labels[1], string.Empty);
					}
					else
					{
						// The modulo wraps the tip index; with five tips, minute 5 shows tip 0.
						UISystem.UITools.FillLabel(Labels[1], InstallTips[playMinutes % InstallTips.Length]);
					}
				}
				else if (type == Type.Loading || type == Type.Updating)
				{
					// Both values are divided by 1024 and printed as floats with default
					// formatting: 1536 and 5120 give "1.5/5".
					Labels[1].text = string.Format("{0}/{1}", param1 / 1024.0f, param2 / 1024.0f);
				}
				else
				{
					// Checking and LoadPackage show a truncated percent: 0.456 gives "45%".
					Labels[1].text = string.Format("{0}%", (int)(100.0f * progress));
				}
				
			}

			foreach(var slider in Sliders)
			{
				if(slider != null)
				{
					slider.value = progress;
				}
			}
		}
	}
	public LoadingBar ProgressBar = new LoadingBar();

	[Serializable]
	public class _StaticText
	{
		public string NewVer_Caption;
		public string Update_Caption;
		public string Update_Content;
		public string MessageNewVer_Caption;
		public string MessageNewVer_Content;
		public string PromptStorage_Caption;
		public string PromptStorage_Content;
		public string NetErr_Caption;
		public string NetErr_Content;
		public string PromptWiFi_Caption;
		public string PromptWiFi_Content;
		public string BtnText_Download;
		public string BtnText_Ignore;
		public string BtnText_Exit;
		public string BtnText_Reconn;
		public string BtnText_Set;
		public string BtnText_Continue;
		public string BtnText_Pause;
		public string RecommendUseWiFi;
	}
	/// <summary>
	/// Update_Content is used as a format string whose {0} receives whole megabytes.
	/// </summary>
	public _StaticText StaticText;

	[Serializable]
	public class _BelnoRaDownloaderUIItem
	{
		public UILabel ButtonText;
		public UIButtonMessage ButtonMsg;
	}
	/// <summary>
	/// ButtonMsg sends clicks by name to OnClickBelnoRaDownloaderButton;
	/// BelnoRaDownloaderOnSetButtonState shows or hides it.
	/// </summary>
	public _BelnoRaDownloaderUIItem DownloaderUI;
	
	public UITexture mTexture;
	/// <summary>
	/// Only x and y are used, as the texture's width and height in pixels; W is for wide screens
	/// and N for narrow ones.
	/// </summary>
	public Vector3 WTextureScale;
	public Vector3 NTextureScale;
	#endregion

	/// <summary>
	/// needLoadTables starts true and updateFinished is set by the Finish state. Update starts the
	/// table download when both are true, then clears needLoadTables so the download starts once.
	/// </summary>
	private bool needLoadTables; private bool updateFinished;
	/// <summary>
	/// Static, and assigned lazily from a static method, so one delegate instance is reused across
	/// frames and instances and holds no reference to this object.
	/// </summary>
	private static OnLoadProgressChagne loadProgressCallback;

	#region Monobehaviour
	public void Awake()
	{
		instance = this;

		SDKManager.Init();

		ClientDef.ClientVersion.SetVersion(FenbeRio.FenbeRio.Instance.GetVersion(), ClientDef.ClientVersion.DefaultVersion);
		ClientDef.SetADSubChannelId(FenbeRio.FenbeRio.Instance.GetADSubChannelId());
		AuthIP.Instance.LoadData(true);
		// Version and channel data are set before the launch analytics event is fired.
		AnalyticsTools.TriggerSimpleEvent(SimpleEvent.StartApp);

		this.needLoadTables = true;
		this.updateFinished = false;
		AudioListener.volume = 1f;

		this.ProgressBar.SetActive(false);
		this.ProgressBar.ClearContent();	

		BelnoRaDownloaderInit();
		ButtonMsgInit();

		GameBase.EventCenter eventCenter = Gameplay.GameFlow.GetEventCenter();
		// Paired with the Unregister in OnDestroy. The same method group is used in both so
		// removal matches.
		eventCenter.Register<OnLoadingProgressChanage>(OnLoadProgressChage);

		// Load texture.
		var path = string.Empty;
		var scale = Vector3.one;
		// Below 1.34 counts as narrow: 1024x768 (1.333) is narrow and 1280x720 (1.78) is wide.
		// Exactly 1.34 takes the wide texture here but the narrow scene in CSVTableLoadDone.
		var ratio = (float)Screen.width / Screen.height;
		if (ratio < 1.34f)	// Old-fashion screen proportion.
		{
			path = "Texture/OpenningBg_n";
			scale = this.NTextureScale;
		}
		else
		{
			path = "Texture/OpenningBg";
			scale = this.WTextureScale;
		}
		// Resources.Load yields null for a missing asset; the size is still applied and the error
		// below is logged.
		this.mTexture.mainTexture = Resources.Load(path) as Texture;
		this.mTexture.width = (int)scale.x;
		this.mTexture.height = (int)scale.y;
		if ( this.mTexture.mainTexture == null )
		{
			Debug.LogError("加载" + path + "失败");
		}
	}

	public void OnDestroy()
	{
		BelnoRaDownloaderUnInit();

		AudioListener.volume = 1f;
		instance = null;

		GameBase.EventCenter eventCenter = Gameplay.GameFlow.GetEventCenter();
		eventCenter.Unregister<OnLoadingProgressChanage>(OnLoadProgressChage);
	}

	/// <summary>
	/// Font loading comes first, and its completion starts the login atlas load, which then starts
	/// the update flow.
	/// </summary>
	public void Start()
	{
		FontManager.Instance.LoadFont(() => this.AtlasManager_OnDownLoadFinish());
	}

	/// <summary>
	/// This parameterless overload differs from the static float overload below. All callbacks are
	/// registered before StartWorking so no early report is missed.
	/// </summary>
	private void OnLoadLoadingProgressChanage()
	{
		this.needLoadTables = true;
		UpdateController.SetStateProcessCallback(OnUpdateProcessChage);
		UpdateController.SetCheckFinishCallback(OnUpdateCheckFinish);
		UpdateController.SetErrorCallback(OnUpdateNetErr, UpdateController.ErrorType.Conn);
		UpdateController.SetErrorCallback(OnUpdatePromptStorage, UpdateController.ErrorType.PromptStorage);
		UpdateController.SetVerErrorCallback(OnHasNewVer);
		UpdateController.StartWorking();
	}

	private void OnUpdateProcessChage(UpdateController.UpdateState state, float progress, int param1, int param2)
	{
		// Both switches read the same state; a state named in neither does nothing.
		switch(state)
		{
			case UpdateController.UpdateState.Installing:
				HideAllBelnoRaDownloaderUI();
				this.ProgressBar.SetActive(true);
				this.ProgressBar.SetProgress(LoadingBar.Type.Installing, progress, param1, param2);
				break;
			case UpdateController.UpdateState.Updating:
				HideAllBelnoRaDownloaderUI();
				this.ProgressBar.SetActive(true);
				this.ProgressBar.SetProgress(LoadingBar.Type.Updating, progress, param1, param2);
				break;
			case UpdateController.UpdateState.Checking:
				HideAllBelnoRaDownloaderUI();
				this.ProgressBar.SetActive(true);
				this.ProgressBar.SetProgress(LoadingBar.Type.Checking, progress, param1, param2);
				break;
		}

		switch(state)
		{
			case UpdateController.UpdateState.ExpansionDownload:
				{
					HideAllBelnoRaDownloaderUI();
					this.ProgressBar.SetActive(true);
					this.ProgressBar.SetProgress(LoadingBar.Type.Updating, progress, param1, param2);
				}
				break;
			case UpdateController.UpdateState.ExpansionComplete:
				{
					HideAllBelnoRaDownloaderUI();
					this.ProgressBar.SetActive(true);
				}
				break;
			case UpdateController.UpdateState.fileDischarger:
				{
					HideAllBelnoRaDownloaderUI();
					this.ProgressBar.SetActive(true);
					this.ProgressBar.SetProgress(LoadingBar.Type.Updating, progress, param1, param2);
				}
				break;
			case UpdateController.UpdateState.fileDischargerComplete:
				{
					HideAllBelnoRaDownloaderUI();
					this.ProgressBar.SetActive(true);
				}
				break;
			// Finish only shows the bar; setting updateFinished is what lets Update start loading
			// tables.
			case UpdateController.UpdateState.Finish:
				{
					HideAllBelnoRaDownloaderUI();
					this.ProgressBar.SetActive(true);
					this.updateFinished = true;
				}
				break;
		}
	}

	private void OnUpdateCheckFinish(int fileSize)
	{
		// A size of zero or less shows nothing and does not call ConfigmUpdate here. 52428800
		// bytes shows as 50, since both divisions are integer.
		if (fileSize > 0)
		{
			this.NormalMessageBox.Show
			(
				this.StaticText.Update_Caption,
				string.Format(this.StaticText.Update_Content, fileSize / 1024 / 1024),
				this.StaticText.RecommendUseWiFi,
				this.StaticText.BtnText_Download, (obj) =>	
				{
					this.NormalMessageBox.Hide();
					// Compares the raw fileSize with the disk-space value; the parameterless
					// overload shows the storage dialog.
					if (FenbeRio.FenbeRio.Instance.GetAvailableDiskSpace() < fileSize)
					{
						OnUpdatePromptStorage();
					}
					else
					{
						UpdateController.ConfigmUpdate();
					}
				},
				null,
				this.StaticText.BtnText_Exit, (obj) => 
				{
					this.NormalMessageBox.Hide(); Application.Quit();
				},
				null
			);
		}
	}

	private void OnUpdateNetErr()
	{
		// Reconnect hides the box and calls StartWorking again; Exit quits.
		this.NormalMessageBox.Show
			(
				this.StaticText.NetErr_Caption,
				this.StaticText.NetErr_Content,
				string.Empty,
				this.StaticText.BtnText_Reconn, (obj) =>	
				{
					OnReconnUpdateButtonClick(obj);
				},	
				null,
				this.StaticText.BtnText_Exit, (obj) => 
				{
					OnExitUpdateButtonClick(obj);
				},	
				null
			);
	}

	private void OnUpdatePromptStorage()
	{
		// The storage prompt has only one button, and it quits.
		this.NormalMessageBox.Show
			(
				this.StaticText.PromptStorage_Caption,
				this.StaticText.PromptStorage_Content,
				string.Empty,
				this.StaticText.BtnText_Exit, (obj) =>	
				{
					this.NormalMessageBox.Hide();	Application.Quit();
				},	
				null
			);
	}

	private void OnHasNewVer(UpdateController.UpdateParam updateParam)
	{
		// Forced: Download opens the page and then quits, and Exit quits. Blocking: either button
		// continues into LoadExpansionPackage. Otherwise: a notice is shown and loading continues
		// at once.
		if (updateParam.IsForce)
		{
			this.NewVerMessageBox.Show
				(
					this.StaticText.NewVer_Caption, 
					updateParam.Desc, 
					this.StaticText.RecommendUseWiFi,
					this.StaticText.BtnText_Download, 
					(obj) => 
					{
						this.NewVerMessageBox.Hide(); 

						// obj is updateParam.Url passed as the callback parameter, so an empty URL
						// skips opening the page.
						var url = (string)obj;
						if (!string.IsNullOrEmpty(url))
						{
							FenbeRio.FenbeRio.Instance.GoToDownloadPage(updateParam.Url);
						}
						Application.Quit();
					},
					updateParam.Url,
					this.StaticText.BtnText_Exit,
					(obj) => 
					{ 
						this.NewVerMessageBox.Hide(); 
						Application.Quit(); 
					},
					null
				);
		}
		else if (updateParam.IsBlock)
		{
			this.NewVerMessageBox.Show
				(
					this.StaticText.NewVer_Caption, 
					updateParam.Desc, 
					this.StaticText.RecommendUseWiFi,
					this.StaticText.BtnText_Download, 
					(obj) => 
					{
						this.NewVerMessageBox.Hide();

						var url = (string)obj;
						if (!string.IsNullOrEmpty(url))
						{
							FenbeRio.FenbeRio.Instance.GoToDownloadPage(updateParam.Url);
						}
						UpdateController.LoadExpansionPackage();
					},
					updateParam.Url,
					this.StaticText.BtnText_Ignore,
					(obj) => 
					{
						this.NewVerMessageBox.Hide();
						UpdateController.LoadExpansionPackage();
					},
					null
				);
		}
		else
		{
			this.NormalMessageBox.Show
				(
					this.StaticText.MessageNewVer_Caption, 
					this.StaticText.MessageNewVer_Content, 
					this.StaticText.RecommendUseWiFi,
					this.StaticText.BtnText_Download, 
					(obj) => 
					{
						this.NormalMessageBox.Hide(); 

						var url = (string)obj;
						if (!string.IsNullOrEmpty(url))
						{
							FenbeRio.FenbeRio.Instance.GoToDownloadPage(updateParam.Url);
						}
					},
					updateParam.Url
				);

			// Called straight after showing the notice, so expansion loading does not wait for a
			// click.
			UpdateController.LoadExpansionPackage();
		}
	}

	private void OnLoadProgressChage(LoadingProgressType type, float progress)
	{
		// Maps each phase into its slice of the whole bar: MemInit at 0.5 gives InstallProgress +
		// 0.5*MemInitProgress. Any other type, including LoadPackage, shows Consts.InitProgress
		// whatever the progress.
		var realProgress = Consts.InitProgress;
		if (type == LoadingProgressType.Installing)
		{
			realProgress = progress * Consts.InstallProgress;
		}
		else if (type == LoadingProgressType.MemInit)
		{
			realProgress = Consts.InstallProgress + progress * Consts.MemInitProgress;
		}
		else if (type == LoadingProgressType.LoadCsv)
		{
			realProgress = Consts.InstallProgress + Consts.MemInitProgress + progress * Consts.InitCsvProgress;
		}

		if (this.ProgressBar != null)
		{
			// LoadPackage takes SetProgress's percent branch, so the two size arguments are not
			// shown.
			this.ProgressBar.SetProgress(LoadingBar.Type.LoadPackage, realProgress, Consts.InstallSize, Consts.InstallSize);	
		}
	}

	/// <summary>
	/// The progress callback for ObjCache. It re-raises progress as a LoadPackage event, which
	/// reaches OnLoadProgressChage through the registration in Awake.
	/// </summary>
	private static void OnLoadLoadingProgressChanage(float progress)
	{
		LoadingProgressType type = LoadingProgressType.LoadPackage;
		EventCenter eventCenter = Gameplay.GameFlow.GetEventCenter();
		eventCenter.Trigger<LocalGame.Event.OnLoadingProgressChanage>(type, progress);
	}

	public void Update()
	{
		// The table download starts only after the update flow has reported Finish.
		if (this.needLoadTables)
		{
			if (this.updateFinished)
			{
				this.needLoadTables = false;
				
				var p = ResKit.ABContainer.GetABPathType(ResGroup.Static);

				ObjCache.StartDownload(
					new string[] { CSVBundleURI, TextAssetURI },
					CSVTableLoadDone,
					loadProgressCallback ?? (loadProgressCallback = OnLoadLoadingProgressChanage),
					ObjCache.CacheType.CacheFrame,
					p,
					false
					);
			}
		}

		// The tickers run every frame, whether or not tables are loading.
		GameBase.Ticker.Tick();
		UpdateController.Tick();
	}

	private void CSVTableLoadDone()
	{
        UnityEngine.Object t = ResKit.ObjCache.GetObj(CSVBundleURI);
		// A missing bundle stops the chain here: text, IAP and the scene are never loaded.
		if (t == null)
		{
			Debug.LogError("Loading TableBundle Exception!");
			return;
		}

		CSVTableBundle.Initialize(t);

		AtlasManager.Instance.LoadDynamicAtlasURL();

        UnityEngine.Object ta = ResKit.ObjCache.GetObj(TextAssetURI);
        // A null object casts to null; an object of another type throws InvalidCastException.
        TextManager.Instance.LocalTextContainer = (TextContainer)ta;

		IAP.IAP.Instance.Init();

		var sceneName = string.Empty;
		var ratio = (float)Screen.width / Screen.height;
		// Unlike Awake this test uses <=, so a ratio of exactly 1.34 selects the narrow scene.
		if (ratio <= 1.34f)	// Old-fashion screen proportion.
		{
			sceneName = SceneConfig.OpeningScene_n;
		}
		else
		{
			sceneName = SceneConfig.OpeningScene;
		}
		DynamicSceneLoader.LoadScene(SceneType.ChangeSceneAdditive, sceneName);
	}
	#endregion

	#region BelnoRa downloader.

	private void BelnoRaDownloaderInit()
	{
		// Every handler added here must be removed in BelnoRaDownloaderUnInit. The listener events
		// are static, so a missed removal keeps this object referenced after it is destroyed.
		CommonSDKListener.eventSetGlobalStatus += BelnoRaDownloaderOnSetGlobalStatus;
		CommonSDKListener.eventSetDashboardVisible += BelnoRaDownloaderOnSetDashboardVisible;
		CommonSDKListener.eventSetProgressIndeterminate += BelnoRaDownloaderOnSetProgressIndeterminate;
		CommonSDKListener.eventSetProgressValue += BelnoRaDownloaderOnSetProgressValue;
		CommonSDKListener.eventSetSpeed += BelnoRaDownloaderOnSetSpeed;
		CommonSDKListener.eventSetTimeRemaining += BelnoRaDownloaderOnSetTimeRemaining;
		CommonSDKListener.eventSetButtonState += BelnoRaDownloaderOnSetButtonState;
		CommonSDKListener.eventSetCellularDialogVisible += BelnoRaDownloaderOnSetCellularDialogVisible;

		if (DownloaderUI.ButtonMsg != null)
		{
			// Clicks are sent by name to OnClickBelnoRaDownloaderButton on this object, so renaming
			// that method breaks the button silently.
			DownloaderUI.ButtonMsg.target = this.gameObject;
			DownloaderUI.ButtonMsg.functionName = "OnClickBelnoRaDownloaderButton";
		}

		// The downloader button stays hidden until the SDK reports a button state.
		HideAllBelnoRaDownloaderUI();
	}

	/// <summary>
	/// Called from OnDestroy; it removes the same eight handlers added in BelnoRaDownloaderInit.
	/// </summary>
	private void BelnoRaDownloaderUnInit()
	{
		CommonSDKListener.eventSetGlobalStatus -= BelnoRaDownloaderOnSetGlobalStatus;
		CommonSDKListener.eventSetDashboardVisible -= BelnoRaDownloaderOnSetDashboardVisible;
		CommonSDKListener.eventSetProgressIndeterminate -= BelnoRaDownloaderOnSetProgressIndeterminate;
		CommonSDKListener.eventSetProgressValue -= BelnoRaDownloaderOnSetProgressValue;
		CommonSDKListener.eventSetSpeed -= BelnoRaDownloaderOnSetSpeed;
		CommonSDKListener.eventSetTimeRemaining -= BelnoRaDownloaderOnSetTimeRemaining;
		CommonSDKListener.eventSetButtonState -= BelnoRaDownloaderOnSetButtonState;
		CommonSDKListener.eventSetCellularDialogVisible -= BelnoRaDownloaderOnSetCellularDialogVisible;
	}

	public void HideAllBelnoRaDownloaderUI()
	{
		// Affects only the downloader button, not the progress bar.
		BelnoRaDownloaderOnSetButtonState(CommonSDKListener.BelnoRaDownloaderButtonState.Hidden);
	}

	/// <summary>
	/// Target of the by-name message set in BelnoRaDownloaderInit.
	/// </summary>
	public void OnClickBelnoRaDownloaderButton()
	{
		CommonSDKCaller.ClickBelnoRaDownloaderUIButton();
	}

	private void BelnoRaDownloaderOnSetGlobalStatus(CommonSDKListener.BelnoRaDownloaderStatus status)
	{
	}

	private void BelnoRaDownloaderOnSetDashboardVisible(bool visible)
	{
	}

	private void BelnoRaDownloaderOnSetProgressIndeterminate(bool indeterminate)
	{
	}

	private void BelnoRaDownloaderOnSetProgressValue(long progress, long total)
	{
		var percent = 0.0f;
		// A zero total shows 0 instead of dividing by zero. 25 of 100 gives 0.25, shown as "25%";
		// the sizes narrowed to int are not displayed for LoadPackage.
		if (total == 0)
		{
			percent = 0.0f;
		}
		else
		{
			percent = (float)progress / total;
		}
		this.ProgressBar.SetProgress(LoadingBar.Type.LoadPackage, percent, (int)progress, (int)total);
	}

	private void BelnoRaDownloaderOnSetSpeed(float speed)
	{
	}

	private void BelnoRaDownloaderOnSetTimeRemaining(float timeRemaining)
	{
	}

	private void BelnoRaDownloaderOnSetButtonState(CommonSDKListener.BelnoRaDownloaderButtonState buttonState)
	{
		// Hidden hides the button and any other state shows it. Only Pause and Resume change its
		// text; other states keep the previous text.
		switch(buttonState)
		{
			case CommonSDKListener.BelnoRaDownloaderButtonState.Hidden:
			{
				if (DownloaderUI.ButtonMsg != null)
				{
					DownloaderUI.ButtonMsg.gameObject.SetActive(false);
				}
			}
			break;
			default:
			{
				if (DownloaderUI.ButtonMsg != null)
				{
					DownloaderUI.ButtonMsg.gameObject.SetActive(true);
				}
				if (buttonState == CommonSDKListener.BelnoRaDownloaderButtonState.Pause)
				{
					if (DownloaderUI.ButtonText != null)
					{
						DownloaderUI.ButtonText.text = this.StaticText.BtnText_Pause;
					}
				}
				else if (buttonState == CommonSDKListener.BelnoRaDownloaderButtonState.Resume)
				{
					if (DownloaderUI.ButtonText != null)
					{
						DownloaderUI.ButtonText.text = this.StaticText.BtnText_Continue;
					}
				}
			}
			break;
		}
	}

	private void BelnoRaDownloaderOnSetCellularDialogVisible(bool visible)
	{
		// false does not hide an open dialog. Reconnect sends 1 and Exit sends 0 to
		// ClickBelnoRaDownloaderUIButton.
		if (visible)
		{
			this.NormalMessageBox.Show
				(
					this.StaticText.PromptWiFi_Caption, 
					this.StaticText.PromptWiFi_Content, 
					string.Empty,
					this.StaticText.BtnText_Reconn, 
					(obj) => { OnReconn4G(obj); },
					null,
					this.StaticText.BtnText_Exit, 
					(obj) => { OnExit4G(obj); },
					null
				);
		}
	}
	#endregion

	#region
	private void ButtonMsgInit()
	{
	}

	private void AtlasManager_OnDownLoadFinish()
	{
		// The update flow starts only after the login atlas has loaded.
		AtlasManager.Instance.LoadAtlasByType(AtlasManager.AtlasType.Login, () =>
		{
			this.OnLoadLoadingProgressChanage();
		});
	}

	// NormalMessageBox
	private void OnReconnUpdateButtonClick(object obj)
	{
		this.NormalMessageBox.Hide();
		// Starts the update again with the callbacks already registered.
		UpdateController.StartWorking();
	}
	private void OnExitUpdateButtonClick(object obj)
	{
		this.NormalMessageBox.Hide();
		Application.Quit();		
	}
	private void OnUpdatePromptStorage(object obj)
	{
		// This object overload hides and quits, while the parameterless overload shows the storage
		// dialog.
		this.NormalMessageBox.Hide();
		Application.Quit();
	}
	private void OnReconn4G(object obj)
	{
		this.NormalMessageBox.Hide();
		CommonSDKCaller.ClickBelnoRaDownloaderUIButton(1);
	}
	private void OnExit4G(object obj)
	{
		this.NormalMessageBox.Hide();
		CommonSDKCaller.ClickBelnoRaDownloaderUIButton(0);
	}
	#endregion
}
