/*
 * Puts a character's collider on the player or enemy physics layer according to its team, and
 * registers the collider with the character. When Body-tagged colliders of opposite teams first
 * touch, the character is pushed back by one frame of its forward speed. A leader player is pushed
 * five times as far and also has its movement banned.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Collisioner : MonoBehaviour
{
    Character character;
    private TeamType teamType;


    float pushRate = 5f;


    /// <summary>
    /// These layer indices are used both to place this collider in Start and to recognise the other
    /// side's collider on contact.
    /// </summary>
    private const int PlayerLayer = 8;
    private const int EnemyLayer = 9;

    void Start()
    {
        character = GetComponentInParent<Character>();
        teamType = character.TeamType;
        // Teams other than Player and Opponent keep the layer they already had.
        if (teamType == TeamType.Player)
        {
            this.gameObject.layer = PlayerLayer;
        }
        if (teamType == TeamType.Opponent)
        {
            this.gameObject.layer = EnemyLayer;
        }
        character.collisionerlist.Add(this.GetComponent<Collider2D>());
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // Contacts are ignored until Start has cached the character.
        if (character == null)
        {
            return;
        }
        if (teamType == TeamType.Player && collider.gameObject.layer == EnemyLayer 
            && this.gameObject.tag.Equals("Body")
            && collider.gameObject.tag.Equals("Body")
            && !collider.GetCharacter().isLeaderPlayer
            && !character.isLeaderPlayer)
        {
            // A player is moved in negative x and an opponent in positive x: a speed of 2 over a
            // 0.02 s frame moves it 0.04 units. This happens only once, when the contact begins.
            character.Translate(-character.CharacterData.speed_forward * Time.deltaTime, 0);
        }

        if (teamType == TeamType.Opponent && collider.gameObject.layer == PlayerLayer 
            && this.gameObject.tag.Equals("Body")
            && collider.gameObject.tag.Equals("Body")
            && !collider.GetCharacter().isLeaderPlayer)
        {
            character.Translate(character.CharacterData.speed_forward * Time.deltaTime, 0);
        }

        if (character.isLeaderPlayer && collider.gameObject.layer == EnemyLayer
            && this.gameObject.tag.Equals("Body")
            && collider.gameObject.tag.Equals("Body"))
        {
            // pushRate multiplies the push, so the same frame moves a leader 0.2 units instead of
            // 0.04.
            character.Translate(-character.CharacterData.speed_forward * Time.deltaTime*pushRate, 0);
            character.PlayerController.moveBan = true;
        }

    }

}
