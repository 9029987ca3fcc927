/*
 * Runs the home screen's main menu. Each button plays a click tone and pushes its own context, the
 * sign-in and first-purchase buttons are hidden based on PlayerPrefs keys, and a red point marks
 * the lineup button. On enter it builds a display-only player model from the Player prefab,
 * skinned from the profile's weapon and equip ids, then may push another context chosen by
 * HomeSceneManager.enterHomeSceneMode and a rate-us context. Pause and resume switch
 * isStopRaycast, and resume rebuilds the model when the equipped ids differ from those read in
 * Init. Event listeners live between OnEnable and OnDisable, and Instance points to the live view
 * between Awake and OnDestroy.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using Spine;
using Spine.Unity;

public class HomeSceneMainMenuView : ZendaRa.BaseView {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no menu view exists.
    /// </summary>
    public static HomeSceneMainMenuView Instance;

    /// <summary>
    /// 当前可选择的角色
    /// </summary>
    private List<CharacterData> characterDataList;

    private Button settingBtn;
    private Button diamond1Btn;
	private Button signinBtn;
    
    private Button playBtn;
    private Button acitivityBtn;
    private Button firstPurchaseBtn;

    private Button fightCharacterSelectBtn;

    private string currentWeaponId;
    private string currentEquipId;
    /// <summary>
    /// These are captured once in Init and not changed anywhere in this class; OnResume compares
    /// the profile's current ids against them.
    /// </summary>
    private string originalWeaponId;
    private string originalEquipId;
    private GameObject playerObj;
    private GameObject redPointObj;

    private Text diamond1Text;
    private Text playText;
    private Text acitivityText;
    private Text fightCharacterSelectText;

    [HideInInspector]
    public bool isStopRaycast;

    private void OnEnable()
    {
        // Each listener added here is removed in OnDisable, so a disabled menu receives neither
        // event.
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.DAILYGIFT_END, OnDaliyGiftEnd);
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.UNLOCK_REDPOINT,OnUnlockCharacterDisplayRedPoint);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.DAILYGIFT_END, OnDaliyGiftEnd);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.UNLOCK_REDPOINT, OnUnlockCharacterDisplayRedPoint);
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public override void InitOnce()
    {
        // Init must come first because Register adds listeners to the buttons that Init looks up.
        Init();

        Register();
       
    }

    private void Init()
    {
        settingBtn = transform.Find("btn_setting").GetComponent<Button>();
        diamond1Btn = transform.Find("shop").GetComponent<Button>();
        
		signinBtn = transform.Find("signin").GetComponent<Button>();

       playBtn = transform.Find("play").GetComponent<Button>();

        firstPurchaseBtn = transform.Find("FirstBuy").GetComponent<Button>();

        acitivityBtn = transform.Find("activity").GetComponent<Button>();

        fightCharacterSelectBtn = transform.Find("embattle").GetComponent<Button>();

        diamond1Text = transform.Find("shop/Text").GetComponent<Text>();
        playText = transform.Find("play/Text").GetComponent<Text>();
        acitivityText = transform.Find("activity/Text").GetComponent<Text>();
        fightCharacterSelectText = transform.Find("embattle/Text").GetComponent<Text>();
        redPointObj = transform.Find("embattle/redpoint").gameObject;
        
        // GeneratePlayer builds the model's skins from these two fields.
        currentWeaponId = ZendaRa.StrategyGameKit.StrategyGameData.Instance.profile.WeaponId;
        currentEquipId = ZendaRa.StrategyGameKit.StrategyGameData.Instance.profile.EquipId;
        originalWeaponId = currentWeaponId;
        originalEquipId = currentEquipId;

        diamond1Text.text = ZendaRa.LTLocalization.GetText("1");
        acitivityText.text = ZendaRa.LTLocalization.GetText("2");
        fightCharacterSelectText.text = ZendaRa.LTLocalization.GetText("3");
        playText.text = ZendaRa.LTLocalization.GetText("4");

        // The sign-in button is hidden only when "dailygiftend" is stored as 1; any other value
        // leaves it visible. OnDaliyGiftEnd hides it while the menu is open.
        if (PlayerPrefs.HasKey("dailygiftend")&&PlayerPrefs.GetInt("dailygiftend") == 1) {
            signinBtn.gameObject.SetActive (false);
        }

        // Only the presence of the key is checked, not its value. The same check is repeated in
        // OnResume, so a purchase made on a pushed screen hides the button once the menu is shown
        // again.
        if (PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
        {
            firstPurchaseBtn.gameObject.SetActive(false);
        }
    }
    
    private void Register()
    {        
        settingBtn.onClick.AddListener(OnClickSetting);
        diamond1Btn.onClick.AddListener(OnClickDiamond);
        signinBtn.onClick.AddListener (OnClickSignin);
        playBtn.onClick.AddListener (OnClickPlay);
        acitivityBtn.onClick.AddListener(OnClickActivity);
        firstPurchaseBtn.onClick.AddListener(OnClickFirstPurchase);
        fightCharacterSelectBtn.onClick.AddListener(OnClickFightCharacterSelect);
    }
	
	private void OnClickSetting()
	{
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Push(new SettingContext());
	}

    private void OnClickDiamond()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
    }

    private void OnClickActivity()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Push(new AcitivityContext());

    }
    
    private void OnClickSignin()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);

        Singleton<ContextManager>.Instance.Push(new SignContext());
    }

    private void OnClickPlay()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);

        Singleton<ContextManager>.Instance.Push(new ChooseContext());
    }

    private void OnClickFirstPurchase()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Push(new FirstPurchaseContext());
    }


    private void OnClickFightCharacterSelect()
    {
        AudioManager.Instance.PlayTone(ToneType.UI_Click);
        Singleton<ContextManager>.Instance.Push(new FightCharacterSelectContext());
    }

    public override void OnEnter(ZendaRa.BaseContext context)
    {
        base.OnEnter(context);
        isStopRaycast = false;
        GeneratePlayer();
        // ChooseModeView and HomeView_Map both push ChooseContext, HomeView_Character opens player
        // information, and HomeView or any unlisted mode pushes nothing.
        switch (HomeSceneManager.enterHomeSceneMode) {
            case EnterHomeSceneMode.ChooseModeView:
                Singleton<ContextManager>.Instance.Push (new ChooseContext ());
                break;
            case EnterHomeSceneMode.HomeView_Character:
                Singleton<ContextManager>.Instance.Push (new PlayerInformationContext ());
                break;
            case EnterHomeSceneMode.HomeView:
                break;
            case EnterHomeSceneMode.HomeView_Map:
                Singleton<ContextManager>.Instance.Push (new ChooseContext());
                break;
        }

        //用户是否允许弹出评分框
        if (ZendaRa.ZendaRaFramework.Instance.AllowRateusPopup) {
            Singleton<ContextManager>.Instance.Push (new RateUsContext ());

        }
    }
    
    public override void OnExit(ZendaRa.BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(ZendaRa.BaseContext context)
    {
        base.OnPause(context);
        isStopRaycast = true;

        // 点进其他界面后 红点消失
        if (redPointObj.activeSelf)
        {
            redPointObj.SetActive(false);
        }
    }

    public override void OnResume(ZendaRa.BaseContext context)
    {
        base.OnResume(context);
        isStopRaycast = false;
        currentWeaponId = ZendaRa.StrategyGameKit.StrategyGameData.Instance.profile.WeaponId;
        currentEquipId = ZendaRa.StrategyGameKit.StrategyGameData.Instance.profile.EquipId;
        
        // When either id differs, the old model is destroyed and a new one is built from the
        // current ids.
        if (originalWeaponId != currentWeaponId || originalEquipId != currentEquipId) {
            Destroy(playerObj);
            GeneratePlayer();
        }

        if (PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
        {
            firstPurchaseBtn.gameObject.SetActive(false);
        }
    }

	public void OnDaliyGiftEnd(System.Object sender, System.EventArgs args)
	{
		signinBtn.gameObject.SetActive (false);
	}

    /// <summary>
    /// 开启新角色的红点提示
    /// </summary>
    public void OnUnlockCharacterDisplayRedPoint(object sender, System.EventArgs args)
    {
        redPointObj.SetActive(true);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AudioManager.Instance.PlayTone(ToneType.UI_Click);
            // A non-null QuitGameView.Instance means the quit dialog is already open, so Escape
            // still plays the tone but does not push a second one.
            if (QuitGameView.Instance == null) //dont打开两个
            {
                Singleton<ContextManager>.Instance.Push(new QuitGameContext());
            }
        }
    }

    private void GeneratePlayer()
    {
        string path = "Prefab/Character/Player";
        GameObject playerPrefab = Resources.Load(path) as GameObject;
        // This takes the id's last character, parses it as an int, adds one and pads to three
        // digits, so an id ending in "4" gives "005". int.Parse throws if that character is not a
        // digit.
        string weaponIdEnd7 = ((int.Parse(currentWeaponId.Substring(currentWeaponId.Length - 1)) + 1)).ToString("D3");
        // The dictionary indexer throws KeyNotFoundException when the profile's weapon id has no
        // entry.
        string weaponSkinName = ZendaRa.StrategyGameKit.StrategyGameData.Instance.weaponConfig.weaponDataDictionary[currentWeaponId].weaponSpriteName;
        
        // Skin names are written to the loaded prefab before Instantiate, so the new instance
        // starts with these skins.
        playerPrefab.transform.Find("Leg/Body/Bow").GetComponent<SkeletonAnimation>().initialSkinName = weaponSkinName;
        string equipIdEnd7 = ((int.Parse(currentEquipId.Substring(currentEquipId.Length - 1)) + 1)).ToString("D3");
        string equipSkinName = ZendaRa.StrategyGameKit.StrategyGameData.Instance.equipConfig.equipDataDictionary[currentEquipId].equipSpriteName;
        playerPrefab.transform.Find("Leg").GetComponent<SkeletonAnimation>().initialSkinName = equipSkinName;
        playerPrefab.transform.Find("Leg/Body").GetComponent<SkeletonAnimation>().initialSkinName = equipSkinName;
        playerPrefab.transform.Find("Leg/Body/Cloak").GetComponent<SkeletonAnimation>().initialSkinName = equipSkinName;
        playerObj = Instantiate(playerPrefab);
        playerObj.transform.position = new Vector3(-4.2f, 1.5f, 0);
        playerObj.transform.localScale = Vector3.one * 1.2f;
        playerObj.transform.Find("Leg").GetComponent<SkeletonAnimation>().AnimationName = "IDLE";
        // Every part sorts in the BackGround layer with cloak at 0, leg and body at 1, and bow at
        // 3, so the cloak is drawn behind the body and the bow in front.
        playerObj.transform.Find("Leg").GetComponent<MeshRenderer>().sortingLayerName = "BackGround";
        playerObj.transform.Find("Leg").GetComponent<MeshRenderer>().sortingOrder = 1;
        playerObj.transform.Find("Leg/Body").GetComponent<SkeletonAnimation>().AnimationName = "IDLE";
        playerObj.transform.Find("Leg/Body").GetComponent<MeshRenderer>().sortingLayerName = "BackGround";
        playerObj.transform.Find("Leg/Body").GetComponent<MeshRenderer>().sortingOrder = 1;
        playerObj.transform.Find("Leg/Body/Bow").GetComponent<MeshRenderer>().sortingLayerName = "BackGround";
        playerObj.transform.Find("Leg/Body/Bow").GetComponent<MeshRenderer>().sortingOrder = 3;

        var cloakGO = playerObj.transform.Find("Leg/Body/Cloak").gameObject;

        var cloakSA = cloakGO.GetComponent<SkeletonAnimation>();
        cloakSA.AnimationName = "IDLE";
        var cloakMR = cloakGO.GetComponent<MeshRenderer>();
        cloakMR.sortingLayerName = "BackGround";
        cloakMR.sortingOrder = 0;

        playerObj.transform.Find("Leg/Shadow").gameObject.SetActive(false);      
    
            // Gameplay components and colliders are removed so the model only plays its idle
            // animation. Unity's Destroy takes effect after the current frame's update, so the
            // Character fetched below is the one queued for removal here.
            Destroy(playerObj.GetComponent<ZendaRa.StrategyGameKit.AttackMovement>());
            Destroy(playerObj.GetComponent<ZendaRa.StrategyGameKit.Character>());
            Destroy(playerObj.transform.Find("Leg").GetComponent<ZendaRa.StrategyGameKit.CharacterHurtBox>());
            Destroy(playerObj.transform.Find("Leg").GetComponent<ZendaRa.StrategyGameKit.AnimationBridge>());
            Destroy(playerObj.transform.Find("Leg").GetComponent<Spine.Unity.SkeletonUtility>());
            Destroy(playerObj.transform.Find("Leg").GetComponent<CapsuleCollider2D>());
            Destroy(playerObj.transform.Find("Leg/Body").GetComponent<CapsuleCollider2D>());
            
            Destroy(playerObj.transform.Find("Leg/Body/SkeletonUtility-Root/root/bone/shenti/shenti2/tou").GetComponent<CircleCollider2D>());
            Destroy(playerObj.transform.GetComponent<ArmController>());
            Destroy(playerObj.transform.GetComponent<PlayerController>());
            
        CharacterSelectItem selectItem = playerObj.AddComponent<CharacterSelectItem>();
        selectItem.Init(SelectItemType.Player, 0, 0, string.Empty, false);

        Character player = playerObj.GetComponent<Character>();
        // PlayerShootHelper is given the Character found on the model and false as its second
        // argument.
        PlayerShootHelper playerShootHelper = playerObj.AddComponent<PlayerShootHelper>();
        playerShootHelper.Init(player, false);
    }
}
