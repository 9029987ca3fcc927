/*
 * Once armed by Init, watches one character. The first time it passes X after its JustBorn flag
 * clears, it is sent to death and an enemy with the same data and level is spawned just past the
 * line at its height.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class DeadLine : MonoBehaviour {
    Character character;
    bool armed = false;

    [Header("死亡线位置")]
    public float X = 28f;
    BornConfig bc;

    CharacterData characterData;
    int level;

    /// <summary>
    /// Disarms without releasing the character, so Update keeps reading it.
    /// </summary>
    public void Clear() {
        armed = false;
    }

    public void Init(Character character) {
        this.character = character;
        armed = true;
    }

    void Update() {
        // armed makes this fire once per Init. A just-born unit is ignored until JustBorn clears.
        if (character.transform.position.x > X && armed&&!character.JustBorn) {
            // The replacement spawns 0.5 units right of X at the character's current y, with z set
            // to 0.
            bc = new BornConfig(new Vector3(X+0.5f, character.transform.position.y, 0));
            characterData = character.CharacterData;
            // Data and level are captured before the death movement starts, then passed to the
            // factory.
            level = character.CharacterData.Level;
            character.SwitchToDeathMovement(false, null, true);
            EnemyFactory.Instance.CreateEnemy(bc, characterData, level);
            armed = false;

        }
    }

}
