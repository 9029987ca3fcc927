/*
 * Keeps eight profile fields in private serialized fields that mirror a protobuf file. Each
 * property setter stores its value and then rewrites the whole file with every field.
 * ReadFromProtobuf fills the fields directly rather than through the setters, so loading never
 * triggers a write. Init passes the class name to the inherited Initialize, and protobufFilePath
 * comes from the base class.
 */
using System;
using System.IO;
using Google.Protobuf;
using UnityEngine;

namespace ZendaRa.StrategyGameKit  {
    /// <summary>
    /// The player's profile, kept in its protobuf file (ProfileDataProtobuf): setting a value
    /// writes the file.
    /// </summary>
    [Serializable]
    public class ProfileData : ZendaRaObject {

        [SerializeField]
        private int id;
        [SerializeField]
        private int gold;
        [SerializeField]
        private int diamond;
        /// <summary>
        /// The string fields start empty instead of null because the generated protobuf string
        /// setters reject null. Assigning null through a string property makes that property's own
        /// write throw.
        /// </summary>
        [SerializeField]
        private string mainMissionProgress = "";
        [SerializeField]
        private int adsCount;
        [SerializeField]
        private string weaponId = "";
        [SerializeField]
        private string hatId = "";
        [SerializeField]
        private string equipId = "";

        public int Id {
            get { return id; }
            // Every setter writes the file immediately, so changing several fields costs one full
            // file write each. Assigning an unchanged value still writes.
            set { id = value; WriteToProtobuf(); }
        }

        public int Gold {
            get { return gold; }
            set { gold = value; WriteToProtobuf(); }
        }

        public int Diamond {
            get { return diamond; }
            set { diamond = value; WriteToProtobuf(); }
        }

        public string MainMissionProgress {
            get { return mainMissionProgress; }
            set { mainMissionProgress = value; WriteToProtobuf(); }
        }

        public int AdsCount {
            get { return adsCount; }
            set { adsCount = value; WriteToProtobuf(); }
        }

        public string WeaponId {
            get { return weaponId; }
            set { weaponId = value; WriteToProtobuf(); }
        }

        public string HatId {
            get { return hatId; }
            set { hatId = value; WriteToProtobuf(); }
        }

        public string EquipId {
            get { return equipId; }
            set { equipId = value; WriteToProtobuf(); }
        }

        public override void Init() {
            this.Initialize(this.GetType().Name);
        }

        /// <summary>
        /// Replaces every field from the file. A missing file makes ReadAllBytes throw, and a
        /// corrupt file makes ParseFrom throw.
        /// </summary>
        public override void ReadFromProtobuf() {
            ProfileDataProtobuf protobuf = ProfileDataProtobuf.Parser.ParseFrom(File.ReadAllBytes(this.protobufFilePath));
            id = protobuf.Id;
            gold = protobuf.Gold;
            diamond = protobuf.Diamond;
            mainMissionProgress = protobuf.MainMissionProgress;
            adsCount = protobuf.AdsCount;
            weaponId = protobuf.WeaponId;
            hatId = protobuf.HatId;
            equipId = protobuf.EquipId;
        }

        /// <summary>
        /// Builds a fresh message from all eight fields and overwrites the whole file. There is no
        /// partial update.
        /// </summary>
        public override void WriteToProtobuf() {
            ProfileDataProtobuf protobuf = new ProfileDataProtobuf();
            protobuf.Id = id;
            protobuf.Gold = gold;
            protobuf.Diamond = diamond;
            protobuf.MainMissionProgress = mainMissionProgress;
            protobuf.AdsCount = adsCount;
            protobuf.WeaponId = weaponId;
            protobuf.HatId = hatId;
            protobuf.EquipId = equipId;
            File.WriteAllBytes(this.protobufFilePath, protobuf.ToByteArray());
        }
    }
}
