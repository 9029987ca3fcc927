using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The health bar: the "bloodup" bar under the unit (Canvas/blooddown/bloodup) is scaled in x
    /// to blood / max.
    /// </summary>
    public class BloodPanel : MonoBehaviour
    {
        private Transform bloodUp;

        public void Init(Character character, float blood, float max)
        {
            ChangeBlood(blood, max);
        }

        public void ChangeBlood(float blood, float max)
        {
            if (bloodUp == null)
            {
                bloodUp = transform.FindDeepChild("bloodup");
            }
            bloodUp.localScale = new Vector3(blood / max, 1, 1);
        }
    }
}
