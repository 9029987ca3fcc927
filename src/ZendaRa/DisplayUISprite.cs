using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Sprites of the fight UI: health bars and half weapons.
    /// </summary>
    [Serializable]
    public class DisplayUISprite
    {
        public Sprite[] bloodSprites;
        public Sprite[] halfWeaponSprites;
    }
}
