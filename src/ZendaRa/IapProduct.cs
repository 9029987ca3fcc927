using System;

namespace ZendaRa
{
    /// <summary>
    /// A shop product: its id and its store key.
    /// </summary>
    [Serializable]
    public class IapProduct
    {
        public string id;
        public string iapKey;
    }
}
