/*
 * Boots the game through Game.Boot and checks the loaded state through the StrategyGameData and
 * ZendaRaData singletons: profile defaults, hero unlocks, the first save files, a menu text, and
 * configs whose dictionaries index every list entry by id. Persistence is tested by changing
 * values in memory and booting again with the earlier Game.Saves folder, while a plain Game.Boot()
 * starts from the asset defaults. Each boot replaces the singleton data, so the tests fetch
 * dictionaries again after booting rather than keeping older references. PlayerPrefs outlive boots
 * until KeyCenter.ResetAll clears them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The boot loads data, saves and texts, then the home scene; saves come back on the next boot.
/// </summary>
public class BootTests
{
    [Fact]
    public void BootLoadsDataSavesAndTextsThenTheHomeScene()
    {
        Game.Boot();
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Assert.NotNull(ArcheryGameData.Instance);
        ProfileData profile = StrategyGameData.Instance.profile;
        // The five profile fields are compared as one object array, so a single failure reports
        // every default at once: 1000 gold, 50 diamonds and the three starting item ids.
        Assert.Equal(new object[] { 1000, 50, "3001", "5001", "4001" }, new object[] { profile.Gold, profile.Diamond, profile.WeaponId, profile.HatId, profile.EquipId });
        Dictionary<string, CharacterData> heroes = StrategyGameData.Instance.characterDataConfig.characterDataDictionary;
        // Asset defaults unlock hero 103 and leave 104 locked; the persistence test below flips
        // 104 and expects the change to survive a reboot.
        Assert.True(heroes["103"].Unlock);
        Assert.False(heroes["104"].Unlock);
        // The first boot writes the first saves.
        Assert.True(File.Exists(Path.Combine(Game.Saves, "ProfileData.bytes")));
        // Each hero gets a save file named after its id, and this one exists right after the first
        // boot even though hero 105 starts locked.
        Assert.True(File.Exists(Path.Combine(Game.Saves, "CharacterData105.bytes")));
        // Reading the label text shows the text table was loaded and applied to the home menu
        // before the test gets control.
        Assert.Equal("Shop", Game.Find("UIRoot/HomeSceneMainMenuView/shop/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void ConfigsIndexEveryEntryByIdAndIapKeysTakeTheIdentifierOnce()
    {
        Game.Boot();
        Game.Boot();
        // The product object is taken before Init runs again, so the check at 146 shows that a
        // second Init leaves an already prefixed key alone instead of adding the identifier twice.
        IapProduct gold = ZendaRaData.Instance.iapProductDataDictionary["gold1"];
        Assert.Equal(Application.identifier + ".gold1", gold.iapKey);
        ZendaRaData.Instance.Init();
        Assert.Equal(Application.identifier + ".gold1", gold.iapKey);
        // Equal counts mean no two products share an id, since a duplicate would leave the
        // dictionary shorter than the list.
        Assert.Equal(ZendaRaData.Instance.iapProductDataList.Count, ZendaRaData.Instance.iapProductDataDictionary.Count);
        StrategyGameData data = StrategyGameData.Instance;
        Indexed(data.characterDataConfig.characterDataList, data.characterDataConfig.characterDataDictionary, d => d.Id);
        // Grow entries are keyed by hero id plus the level padded to three digits, so hero "101"
        // at level 2 becomes "101002", the key read at 162.
        Indexed(data.characterGrowDataConfig.characterGrowDataList, data.characterGrowDataConfig.characterGrowDataDictionary, d => d.characterId + d.level.ToString("D3"));
        Indexed(data.weaponConfig.weaponDataList, data.weaponConfig.weaponDataDictionary, d => d.id);
        Indexed(data.equipConfig.equipDataList, data.equipConfig.equipDataDictionary, d => d.id);
        Indexed(data.globalDataConfig.globalDataList, data.globalDataConfig.globalDataDictionary, d => d.id);
        Indexed(data.stageDataConfig.stageDataList, data.stageDataConfig.stageDataDictionary, d => d.id);
        Indexed(data.dropPackageConfig.dropPackageDataList, data.dropPackageConfig.dropPackageDataDictionary, d => d.id);
        Indexed(data.aiConfig.aiList, data.aiConfig.aiDictionary, d => d.id);
        Indexed(data.npcConfig.npcDataList, data.npcConfig.npcDataDictionary, d => d.id);
        Indexed(data.attackDataConfig.attackDataList, data.attackDataConfig.attackDataDictionary, d => d.id);
        Indexed(data.attackDataConfig.projectileDataList, data.attackDataConfig.projectileDataDictionary, d => d.id);
        Indexed(data.attackDataConfig.damageBoxDataList, data.attackDataConfig.damageBoxDataDictionary, d => d.id);
        Indexed(data.attackDataConfig.buffDataList, data.attackDataConfig.buffDataDictionary, d => d.id);
        Assert.Equal("2", data.characterGrowDataConfig.characterGrowDataDictionary["101002"].skeletonName);
        // Ids of different length whose digits and level would join alike keep keys of their own.
        CharacterGrowDataConfig grow = new CharacterGrowDataConfig { characterGrowDataList = new List<CharacterGrowData> { new CharacterGrowData { characterId = "1", level = 12 }, new CharacterGrowData { characterId = "11", level = 2 } } };
        grow.Init();
        Assert.Equal(new[] { "1012", "11002" }, grow.characterGrowDataDictionary.Keys);
    }

    /// <summary>
    /// Checks that a config's dictionary holds exactly its list: the list is not empty, the counts
    /// match, and each entry is found under its computed key as the same object, not an equal copy;
    /// a missing key throws.
    /// </summary>
    static void Indexed<T>(List<T> list, Dictionary<string, T> dictionary, Func<T, string> id) where T : class
    {
        Assert.NotEmpty(list);
        Assert.Equal(list.Count, dictionary.Count);
        foreach (T entry in list)
        {
            Assert.Same(entry, dictionary[id(entry)]);
        }
    }

    [Fact]
    public void HeroesAndProfileAreReadBackOnTheNextBoot()
    {
        Game.Boot();
        Dictionary<string, CharacterData> heroes = StrategyGameData.Instance.characterDataConfig.characterDataDictionary;
        // Only property setters are used here, with no explicit save call, yet the values come
        // back after the reboot at 189.
        heroes["104"].Unlock = true;
        heroes["101"].Level = 2;
        heroes["102"].SetUnlock(false);
        StrategyGameData.Instance.profile.Gold = 1234;
        StrategyGameData.Instance.profile.WeaponId = "3002";
        // Game.Saves is read before this boot starts, so the new boot loads the folder the
        // previous boot wrote.
        Game.Boot(saves: Game.Saves);
        heroes = StrategyGameData.Instance.characterDataConfig.characterDataDictionary;
        Assert.True(heroes["104"].Unlock);
        Assert.Equal(2, heroes["101"].Level);
        // SetUnlock changes memory only.
        Assert.True(heroes["102"].Unlock);
        Assert.Equal(1234, StrategyGameData.Instance.profile.Gold);
        Assert.Equal("3002", StrategyGameData.Instance.profile.WeaponId);
        // Diamonds were never touched and keep the default 50, so saving some profile fields
        // leaves the others intact.
        Assert.Equal(50, StrategyGameData.Instance.profile.Diamond);

        // A fresh save folder starts from the assets again.
        Game.Boot();
        // Booting without a saves folder ignores the changes above: hero 104 is locked again and
        // gold is back at 1000.
        Assert.False(StrategyGameData.Instance.characterDataConfig.characterDataDictionary["104"].Unlock);
        Assert.Equal(1000, StrategyGameData.Instance.profile.Gold);
    }

    [Fact]
    public void PlayerPrefsPersistUntilResetAll()
    {
        Game.Boot();
        PlayerPrefs.SetInt(KeyCenter.GUIDE_IS_OVER, 1);
        StrategyGameData.Instance.fightCandidateConfig.FightCandidateList = new List<string> { "103" };
        // The folder is kept because each later Game.Boot call needs it to reach the same saves.
        string saves = Game.Saves;

        Game.Boot(saves: saves);
        Assert.Equal(1, PlayerPrefs.GetInt(KeyCenter.GUIDE_IS_OVER));
        Assert.Equal(new[] { "103" }, StrategyGameData.Instance.fightCandidateConfig.FightCandidateList);
        KeyCenter.ResetAll();
        Assert.False(PlayerPrefs.HasKey(KeyCenter.GUIDE_IS_OVER));

        Game.Boot(saves: saves);
        Assert.False(PlayerPrefs.HasKey(KeyCenter.GUIDE_IS_OVER));
        // After ResetAll the fight candidate list also reverts to the default "101" and "102",
        // although the save folder is the same one that held "103".
        Assert.Equal(new[] { "101", "102" }, StrategyGameData.Instance.fightCandidateConfig.FightCandidateList);
    }
}
