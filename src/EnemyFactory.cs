/*
 * Spawns opponent units after a configured delay, looking up the NPC stats for the requested level
 * and passing them to CharacterLoader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;
/// <summary>
/// 怪物工厂
/// </summary>
public class EnemyFactory : MonoBehaviour
{
    public static EnemyFactory Instance;

    private float BornSpacingTime = 0.0f;

    private void Awake()
    {
        Instance = this;
    }

    public void CreateEnemy(BornConfig bornConfig, CharacterData characterData, int level)
    {
        StartCoroutine(Create(bornConfig, characterData, level));
    }

    private IEnumerator Create(BornConfig bornConfig, CharacterData characterData, int level)
    {
        // The delay in seconds is the value of the global config entry keyed "115".
        yield return new WaitForSeconds(StrategyGameData.Instance.globalDataConfig.globalDataDictionary["115"].value);
        string level_s = string.Empty;
        // Builds a two-digit, one-based level suffix: level 0 gives "01", level 8 gives "09", and
        // level 9 gives "10".
        if (level < 9)
        {
            level_s = "0" + (level + 1);
        }
        else
        {
            level_s = string.Empty + (level + 1);
        }
        // Units whose Id is missing from the character table are skipped; the NPC table is indexed
        // by the Id followed by the suffix.
        if (StrategyGameData.Instance.characterDataConfig.characterDataDictionary.ContainsKey(characterData.Id))
        {
            CharacterLoader.Instance.GenerateOneUnit(StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterData.Id], TeamType.Opponent, bornConfig, StrategyGameData.Instance.npcConfig.npcDataDictionary[characterData.Id + level_s]);
        }
    }
}
