/*
 * Boots to the home scene and drives the hero carousel, found by its clone name, through swipes
 * and taps. Items are looked up by ItemIndex, and the current view comes from the top context's
 * view type name. Swipes move the centre by one to three places depending on speed and length,
 * wrapping around the five heroes. Taps on the centred hero open upgrade or unlock views, and taps
 * on side heroes scroll them to the centre. Each opened view is closed through its btn_close so
 * the next tap starts from the main menu.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The home hero carousel.
/// </summary>
public class CarouselTests
{
    static PlayerScrollHelper Scroll()
    {
        return Game.Find("PlayerScroll(Clone)").GetComponent<PlayerScrollHelper>();
    }

    static CharacterSelectItem Item(int index)
    {
        // Single throws if no item or more than one item holds the index, so every lookup also
        // checks that the indexes are unique.
        return Scroll().GetComponentsInChildren<CharacterSelectItem>().Single(i => i.ItemIndex == index);
    }

    static CharacterSelectItem Centre()
    {
        return Item(Scroll().CurrentSelectIndex);
    }

    static string Top()
    {
        return Singleton<ContextManager>.Instance.CurrentContext.ViewType.Name;
    }

    static void Close(string view)
    {
        Assert.True(Game.Click("UIRoot/" + view + "/btn_close"));
    }

    [Fact]
    public void CarouselOrdersHeroesScalesThemAndSwipesOneToThreePlacesAround()
    {
        Game.Boot();
        Assert.Equal(new[] { "101", "102", "103", "104", "105" }, Enumerable.Range(0, 5).Select(i => Item(i).CharacterId));
        Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(0, 5).Select(i => Item(i).isUnlock));
        // The centred hero is drawn largest and lowest; its neighbour is smaller and sits higher.
        Assert.Equal(1.5f, Item(0).transform.localScale.x, 3);
        Assert.Equal(-1.7f, Item(0).transform.localPosition.y, 3);
        Assert.Equal(1.35f, Item(1).transform.localScale.x, 3);
        Assert.True(Item(1).transform.localPosition.y > -1.7f);

        // Fast, slow, medium, medium to the left, then fast to the right.
        string[] swipes = { "1200 500 600 500 0.2", "1200 500 1100 500 1", "1200 500 1000 500 0.4", "1200 500 1100 500 0.2", "600 500 1200 500 0.2" };
        // Expected centres after each swipe; leftward drags raise the index modulo five, so the
        // medium swipe from 4 lands on (4 + 2) mod 5 = 1.
        int[] centres = { 3, 4, 1, 3, 0 };
        for (int i = 0; i < swipes.Length; i++)
        {
            Game.Run("swipe " + swipes[i]);
            Game.Wait(1);
            Assert.Equal(centres[i], Scroll().CurrentSelectIndex);
            Assert.Equal(0f, Centre().transform.position.x, 3);
            // Only the centred hero shows its tip.
            Assert.Equal(new[] { centres[i] }, Scroll().GetComponentsInChildren<CharacterSelectItem>().Where(h => h.transform.Find("Canvas/Tip").gameObject.activeSelf).Select(h => h.ItemIndex));
        }
    }

    [Fact]
    public void TapsOpenUpgradeOrUnlockScrollToASideHeroOrOpenInformation()
    {
        Game.Boot();
        // The screen centre lands on the centred hero, and unlocked hero 101 opens the upgrade
        // view.
        Game.Run("tap 960 400");
        Assert.Equal("UpgradePlayerView", Top());
        UpgradePlayerContext upgrade = (UpgradePlayerContext)Singleton<ContextManager>.Instance.CurrentContext;
        Assert.Equal("101", upgrade.item.CharacterId);
        // An upgrade replaces the hero in place with its new level's skin.
        Vector3 place = upgrade.item.transform.localPosition;
        StrategyGameData.Instance.characterDataConfig.characterDataDictionary["101"].Level = 1;
        // The callback is called directly with a new level set, standing in for a finished
        // upgrade.
        upgrade.callback(upgrade.item);
        Game.Wait(0);
        // The zero wait lets Unity destroy the old item, after which it compares equal to null.
        Assert.True(upgrade.item == null);
        Assert.Equal("2", Item(0).transform.Find("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>().initialSkinName);
        Assert.Equal(place, Item(0).transform.localPosition);
        Close("UpgradePlayerView");

        // Two places to the left is a locked hero; tapping it brings it to the centre.
        Vector3 side = Camera.main.WorldToScreenPoint(Item(3).transform.position + Vector3.up);
        Game.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", side.x, side.y));
        Game.Wait(1);
        Assert.Equal(3, Scroll().CurrentSelectIndex);
        // A side tap only scrolls; no view opens over the home menu.
        Assert.Equal("HomeSceneMainMenuView", Top());
        Game.Run("tap 960 400");
        // The same centre tap on a locked hero opens the unlock view instead.
        Assert.Equal("UnlockPlayerView", Top());
        Close("UnlockPlayerView");

        // Fixed screen points paired with the view each one must open.
        string[,] taps = { { "506 864", "PlayerInformationView" }, { "150 837", "PlayerInformationView" }, { "1770 837", "UpgradeCoreView" } };
        for (int i = 0; i < taps.GetLength(0); i++)
        {
            Game.Run("tap " + taps[i, 0]);
            Assert.Equal(taps[i, 1], Top());
            Close(taps[i, 1]);
        }
    }
}
