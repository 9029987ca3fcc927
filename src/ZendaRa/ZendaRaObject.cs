using System;
using System.IO;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Base of the game's data objects; a saved one keeps its state in a protobuf file named by
    /// its key in the persistent data folder.
    /// </summary>
    [Serializable]
    public abstract class ZendaRaObject
    {
        public ZendaRaObjectType objectType;
        public bool privateAds;
        public int goldNeed;
        public int diamondNeed;

        [NonSerialized]
        public string protobufFilePath;

        public virtual void Init()
        {
        }

        public void Initialize(string key)
        {
            protobufFilePath = Path.Combine(Application.persistentDataPath, key + ".bytes");
        }

        public virtual void ReadFromProtobuf()
        {
        }

        public virtual void WriteToProtobuf()
        {
        }
    }
}
