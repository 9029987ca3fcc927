/*
 * Serializable holder for the daily sign-in entries, kept as a plain list.
 */
using System;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// 每日签到配置
    /// </summary>
    [Serializable]
    public class SignInConfig {
        public List<SignInData> signInList;
    }
}
