/*
 * Sets the start color of this GameObject's particle system according to a team.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class DeathPartcileSelector : MonoBehaviour
{
    
    public void SetTeamType(TeamType teamType)
    {
        var main = this.gameObject.GetComponent<ParticleSystem>().main;
        // Only Opponent gets white; every other team type falls through to black.
        if (teamType == TeamType.Opponent)
        {
            main.startColor = new ParticleSystem.MinMaxGradient(Color.white);
        }
        else
        {
            main.startColor = new ParticleSystem.MinMaxGradient(Color.black);
        }
        
    }
}
