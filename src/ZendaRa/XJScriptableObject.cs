using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// A data asset that is set up by Init after it is loaded.
    /// </summary>
    public abstract class XJScriptableObject : ScriptableObject
    {
        public abstract void Init();
    }
}
