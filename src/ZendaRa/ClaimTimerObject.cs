/*
 * Serializable record holding only one ClaimTimerType field.
 */
using System;

namespace ZendaRa
{
    [Serializable]
    public class ClaimTimerObject
    {
        public ClaimTimerType claimTimerType;
    }
}
