using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// The squad: ids of the heroes chosen to fight, kept in PlayerPrefs ('|'-joined).
    /// </summary>
    [Serializable]
    public class FightCandidateConfig {
        private const string SaveKey = "FightCandidateList";

        /// <summary>
        /// The squad of a new game, replaced by the saved one in Init.
        /// </summary>
        [SerializeField]
        private List<string> fightCandidateList = new List<string>();

        /// <summary>
        /// Setting it saves it.
        /// </summary>
        public List<string> FightCandidateList {
            get { return fightCandidateList; }
            set {
                fightCandidateList = value;
                PlayerPrefs.SetString(SaveKey, string.Join("|", value));
            }
        }

        public void Init() {
            if (PlayerPrefs.HasKey(SaveKey)) {
                fightCandidateList = new List<string>(PlayerPrefs.GetString(SaveKey).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }
    }
}
