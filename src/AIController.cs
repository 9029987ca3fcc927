/*
 * Drives a computer-controlled character. Init binds the character, looks up its AI settings by id
 * and takes the player team as its target list. While shooting is allowed, Update counts the
 * cooldown down and calls DoAttack once it is no longer positive.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;
using ZendaRa;

public class AIController : MonoBehaviour
{

    Character character;
    AIData aiData;
    float coolDownTimer;

    List<Character> targetList;

    bool allowShoot = false;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

	public void Init(Character character, string aiId)
	{
		this.character = character;
		// The id is used directly as a key into the configured AI dictionary.
		aiData = StrategyGameData.Instance.aiConfig.aiDictionary[aiId];
		this.targetList = CharacterLoader.Instance.PlayerTeamList;
	}

    void Update()
    {
        if (allowShoot)
        {
            if (coolDownTimer > 0)
            {
                coolDownTimer -= Time.deltaTime;
            }
            else
            {
                DoAttack();
            }
        }
    }

    void DoAttack()
    {
        float rand = UnityEngine.Random.Range(0f, 1f);
        // Random.Range(0f, 1f) is never below 0, so a triggerChance of 0 never passes and 0.3
        // passes about 30% of the time.
        if (rand < aiData.triggerChance)
        {
            Vector3 src = this.character.transform.position;
            Vector3 dis = Vector3.zero;
            float rangeX = (dis - src).magnitude;
            // Picks a point a random distance along the line from the character to the world
            // origin: from (4, 3, 0) the distance is 5, so the point lies between the character
            // and the origin.
            Vector3 aimP = src + (dis - src).normalized * UnityEngine.Random.Range(0, rangeX);
        }
    }

    /// <summary>
    /// Has an event-handler signature so it can be subscribed to a notification, and only enables
    /// shooting.
    /// </summary>
    void AllowShoot(System.Object sender, EventArgs e)
    {
        allowShoot = true;
    }

    public void SetAllowShoot(bool allow)
    {
        allowShoot = allow;
    }
}
