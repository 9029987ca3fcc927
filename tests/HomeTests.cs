/*
 * Home-scene tests: the built scene and its music, the main menu buttons, the ContextManager view
 * stack, the Escape quit dialog and the ResourceManager pool. Each test boots HomeScene with
 * Game.Boot. Shown treats a path as visible only when it exists and is active in the hierarchy.
 * Top names the view type of the context on top of the stack. Some tests reboot with the same
 * Game.Saves to check that PlayerPrefs written in one boot are read back in the next.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The home scene, its main menu and the quit dialog, and the stack they rest on.
/// </summary>
public class HomeTests
{
    /// <summary>
    /// Path prefix of the main menu view that every menu button sits under.
    /// </summary>
    const string Menu = "UIRoot/HomeSceneMainMenuView/";

    static bool Shown(string path)
    {
        // A path that Find cannot resolve counts as hidden.
        Transform found = Game.Find(path);
        return found != null && found.gameObject.activeInHierarchy;
    }

    static string Top()
    {
        return Singleton<ContextManager>.Instance.CurrentContext.ViewType.Name;
    }

    [Fact]
    public void HomeStartBuildsTheSceneAndPlaysItsMusic()
    {
        Game.Boot();
        Assert.NotNull(Game.Find("bg(Clone)/tower"));
        // The scroll holds five heroes once the scene is built.
        Assert.Equal(5, Game.Find("PlayerScroll(Clone)").childCount);
        Assert.Equal("HomeSceneMainMenuView", Top());
        Assert.Equal(MusicType.homebg, AudioManager.Instance.CurrentMusic);
        // Deactivating the home manager stops the home music.
        HomeSceneManager.Instance.gameObject.SetActive(false);
        Assert.Null(AudioManager.Instance.CurrentMusic);
    }

    [Fact]
    public void MainMenuShowsTheGearedHeroAndEachButtonOpensItsScreen()
    {
        Game.Boot();
        StrategyGameData data = StrategyGameData.Instance;
        Transform hero = Game.Find("Player(Clone)");
        // The bow and cloak skins match the sprite names of weapon 3001 and equip 4001.
        Assert.Equal(data.weaponConfig.weaponDataDictionary["3001"].weaponSpriteName, hero.Find("Leg/Body/Bow").GetComponent<Spine.Unity.SkeletonAnimation>().initialSkinName);
        Assert.Equal(data.equipConfig.equipDataDictionary["4001"].equipSpriteName, hero.Find("Leg/Body/Cloak").GetComponent<Spine.Unity.SkeletonAnimation>().initialSkinName);
        Assert.NotNull(hero.GetComponent<PlayerShootHelper>());
        Game.Wait(4);
        // The demo archer does not shoot: the bow stays idle.
        Assert.Equal("IDLE", hero.Find("Leg/Body/Bow").GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);
        Assert.Equal(new[] { "Shop", "Play", "Activity", "Squad" }, new[] { "shop", "play", "activity", "embattle" }.Select(b => Game.Find(Menu + b + "/Text").GetComponent<UnityEngine.UI.Text>().text));

        // Each row pairs a menu button with the close button of the screen that it opens.
        string[,] screens =
        {
            { "btn_setting", "SettingView/btn_close" }, { "shop", "BuyCoinView/btn_close" }, { "signin", "SignView/btn_close" },
            { "play", "ChooseView/btn_close" }, { "activity", "AcitivityView/btn_close" }, { "FirstBuy", "FirstPurchaseView/btn_close" },
            { "embattle", "FightCharacterSelectView/bg/btn_close" },
        };
        // Opening any screen sets isStopRaycast on the menu. Closing it returns the menu to the
        // top of the stack and clears the flag.
        for (int i = 0; i < screens.GetLength(0); i++)
        {
            Assert.True(Game.Click(Menu + screens[i, 0]), screens[i, 0]);
            Assert.True(Shown("UIRoot/" + screens[i, 1]), screens[i, 1]);
            Assert.True(HomeSceneMainMenuView.Instance.isStopRaycast);
            Assert.True(Game.Click("UIRoot/" + screens[i, 1]));
            Assert.False(Shown("UIRoot/" + screens[i, 1]));
            Assert.Equal("HomeSceneMainMenuView", Top());
            Assert.False(HomeSceneMainMenuView.Instance.isStopRaycast);
        }
    }

    [Fact]
    public void EnterModeAndRateUsOpenScreensOverTheMenu()
    {
        Game.Boot();
        // Both flags are set before the scene reloads, because they are read while the scene
        // loads.
        ZendaRaFramework.Instance.AllowRateusPopup = true;
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Character;
        try
        {
            SceneManager.LoadScene("HomeScene");
            // A zero wait lets the reload finish. The rate-us view then sits above the character
            // view, and closing each one in turn uncovers the next.
            Game.Wait(0);
            Assert.Equal("RateUsView", Top());
            Game.Click("UIRoot/RateUsView/btn_close");
            Assert.Equal("PlayerInformationView", Top());
            Game.Click("UIRoot/PlayerInformationView/btn_close");
            Assert.Equal("HomeSceneMainMenuView", Top());
        }
        finally
        {
            // The mode is static, so it is reset here even when an assert fails, to keep it out of
            // later tests.
            HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.none;
        }
    }

    [Fact]
    public void SignInAndFirstPurchaseHideOnceDone()
    {
        Game.Boot();
        // DAILYGIFT_END hides the sign-in button.
        Singleton<XJEventManager>.Instance.PostNotification(XJEventType.DAILYGIFT_END, null, System.EventArgs.Empty);
        Assert.False(Shown(Menu + "signin"));
        // Setting the key alone leaves FirstBuy shown; it hides once its view has been opened and
        // closed.
        PlayerPrefs.SetInt(KeyCenter.FIRST_PURCHASE_IS_OVER, 1);
        Assert.True(Shown(Menu + "FirstBuy"));
        Game.Click(Menu + "FirstBuy");
        Game.Click("UIRoot/FirstPurchaseView/btn_close");
        Assert.False(Shown(Menu + "FirstBuy"));

        Game.Boot();
        // The values are written, then read back by a reboot with the same saves. dailygiftend 2
        // shows sign-in and 1 hides it, while FIRST_PURCHASE_IS_OVER 0 keeps FirstBuy hidden.
        PlayerPrefs.SetInt("dailygiftend", 2);
        PlayerPrefs.SetInt(KeyCenter.FIRST_PURCHASE_IS_OVER, 0);
        string saves = Game.Saves;
        Game.Boot(saves: saves);
        Assert.True(Shown(Menu + "signin"));
        Assert.False(Shown(Menu + "FirstBuy"));
        PlayerPrefs.SetInt("dailygiftend", 1);
        Game.Boot(saves: saves);
        Assert.False(Shown(Menu + "signin"));
    }

    [Fact]
    public void RedPointShowsOnUnlockAndHidesUnderAnotherScreen()
    {
        Game.Boot();
        Assert.False(Shown(Menu + "embattle/redpoint"));
        Singleton<XJEventManager>.Instance.PostNotification(XJEventType.UNLOCK_REDPOINT, null, System.EventArgs.Empty);
        // An unlock event shows the squad red point. After another screen opens and closes over
        // the menu, it is hidden.
        Assert.True(Shown(Menu + "embattle/redpoint"));
        Game.Click(Menu + "btn_setting");
        Game.Click("UIRoot/SettingView/btn_close");
        Assert.False(Shown(Menu + "embattle/redpoint"));
    }

    [Fact]
    public void HeroIsRebuiltOnResumeOnlyAfterTheGearChanged()
    {
        Game.Boot();
        Transform first = Game.Find("Player(Clone)");
        Game.Click(Menu + "btn_setting");
        Game.Click("UIRoot/SettingView/btn_close");
        // Unchanged gear keeps the same hero object across a resume. Unity's null comparison
        // reports a destroyed object as null.
        Assert.True(first != null);

        Game.Click(Menu + "btn_setting");
        // Changing the weapon while a screen is open makes the resume destroy the old hero and
        // build exactly one new hero with the 3002 bow skin.
        StrategyGameData.Instance.profile.WeaponId = "3002";
        Game.Click("UIRoot/SettingView/btn_close");
        Assert.True(first == null);
        Transform rebuilt = Game.Find("Player(Clone)");
        Assert.Equal(StrategyGameData.Instance.weaponConfig.weaponDataDictionary["3002"].weaponSpriteName, rebuilt.Find("Leg/Body/Bow").GetComponent<Spine.Unity.SkeletonAnimation>().initialSkinName);
        Assert.Single(Host.Roots, r => r != null && r.name == "Player(Clone)");
    }

    [Fact]
    public void EscapeOpensTheQuitDialogOnceAndCancelClosesIt()
    {
        Game.Boot();
        // Escape opens the quit dialog, and a second Escape while it is up does not stack another
        // one. Cancel closes it, and Escape then reopens it.
        Game.Run("key Escape");
        Assert.True(Shown("UIRoot/QuitGameView/bg/confirm"));
        Assert.Equal("QuitGameView", Top());
        Game.Run("key Escape");
        Assert.True(Game.Click("UIRoot/QuitGameView/bg/cancel"));
        Assert.False(Shown("UIRoot/QuitGameView"));
        Assert.Equal("HomeSceneMainMenuView", Top());
        Game.Run("key Escape");
        Assert.True(Shown("UIRoot/QuitGameView"));
    }

    [Fact]
    public void StackPausesAndResumesInOrderAndRemakesASelfDestroyedView()
    {
        Game.Boot();
        Game.Click(Menu + "btn_setting");
        // BuyCoin is pushed over Setting and both stay shown. Each pop hides only the top view,
        // and the menu keeps blocking raycasts until the last pop.
        Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
        Assert.True(Shown("UIRoot/BuyCoinView") && Shown("UIRoot/SettingView"));
        Singleton<ContextManager>.Instance.Pop();
        Assert.False(Shown("UIRoot/BuyCoinView"));
        Assert.Equal("SettingView", Top());
        Assert.True(HomeSceneMainMenuView.Instance.isStopRaycast);
        Singleton<ContextManager>.Instance.Pop();
        Assert.False(Shown("UIRoot/SettingView"));
        Assert.False(HomeSceneMainMenuView.Instance.isStopRaycast);

        Game.Click(Menu + "embattle");
        Transform squad = Game.Find("UIRoot/FightCharacterSelectView");
        Game.Click("UIRoot/FightCharacterSelectView/bg/btn_close");
        // The squad view destroys itself on close, so the next click must build a new one with
        // hero 101 in its lineup.
        Assert.True(squad == null);
        Game.Click(Menu + "embattle");
        Assert.True(Shown("UIRoot/FightCharacterSelectView/bg/Image/CombatlineUp/101"));
    }

    [Fact]
    public void PoolReusesReturnedObjectsAndGrows()
    {
        Game.Boot();
        const string path = "View/Common/fight_candidate_item";
        ResourceManager pool = ResourceManager.Instance;
        // Emptying the pool first makes the counts below start from nothing.
        pool.ClearPool();
        GameObject a = pool.GetObjectFromPool(path, true, 2, typeof(FightCharacterSelectItem));
        GameObject b = pool.GetObjectFromPool(path, true, 2, typeof(FightCharacterSelectItem));
        // Asking for three objects from a pool created with two still yields three distinct,
        // active objects, each with the requested component.
        GameObject c = pool.GetObjectFromPool(path, true, 2, typeof(FightCharacterSelectItem));
        Assert.Equal(3, new[] { a, b, c }.Distinct().Count());
        Assert.True(c.activeSelf);
        Assert.NotNull(c.GetComponent<FightCharacterSelectItem>());
        // Returning the same object twice is allowed. It comes back on the next get, and the get
        // after that makes a different one.
        pool.ReturnObjectToPool(b);
        pool.ReturnObjectToPool(b);
        Assert.False(b.activeSelf);
        Assert.Same(b, pool.GetObjectFromPool(path));
        Assert.NotSame(b, pool.GetObjectFromPool(path));
        // An unknown prefab path yields null.
        Assert.Null(pool.GetObjectFromPool("View/Common/none"));

        const string doubled = "Prefab/HomeScene/bg";
        // The trailing true switches this path to the growth pattern described below.
        GameObject first = pool.GetObjectFromPool(doubled, false, 1, null, true);
        pool.GetObjectFromPool(doubled, false);
        pool.GetObjectFromPool(doubled, false);
        // One made, then one more, then two more: one left free.
        Assert.Equal(1, pool.transform.Cast<Transform>().Count(t => t.name == first.name));

        // After a clear and a frame, an object handed out earlier is destroyed on return, and it
        // reads as null a frame later.
        pool.ClearPool();
        Game.Wait(0);
        pool.ReturnObjectToPool(a);
        Game.Wait(0);
        Assert.True(a == null);
    }
}
