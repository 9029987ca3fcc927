/*
 * Indexes stage entries by id in Init and picks a random endless stage by drawing list positions
 * until an id begins with "9". Init must run first because it caches the list size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 关卡数据配置类
    /// </summary>
    [Serializable]
    public class StageDataConfig {
        public List<StageData> stageDataList;
        public Dictionary<string, StageData> stageDataDictionary;

        private int count;
        private int index;
        public void Init() {
            stageDataDictionary = stageDataList.ToDictionary(
            cd => cd.id,
            cd => cd
            );
            count = stageDataList.Count;
        }

        /// <summary>
        /// 随机选择一个无尽关卡
        /// </summary>
        /// <returns>无尽关卡ID</returns>
        public string RandomAEndlessStage() {
            // Returns only on a drawn id starting with "9", so the list needs at least one such
            // id.
            while (true) {
                // The upper bound is exclusive: with count 5, index is 0 to 4.
                index = UnityEngine.Random.Range(0, count);
                if (stageDataList[index].id.Substring(0, 1).Equals("9")) {
                    return stageDataList[index].id;
                }
            }
        }

    }
}
