using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// The boot object, kept across scenes: loads the data, the saves and the texts, then the home
    /// scene. It also runs coroutines that must outlive their objects.
    /// </summary>
    public class ZendaRaFramework : MonoBehaviour
    {
        public static ZendaRaFramework Instance;

        /// <summary>
        /// True once the player allowed the rate-us popup.
        /// </summary>
        public bool AllowRateusPopup;

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            ((ZendaRaData)Resources.Load("Data/ZendaRaData")).Init();
            ((ArcheryGameData)Resources.Load("Data/ArcheryGameData")).Init();
            ((StrategyGameData)Resources.Load("Data/StrategyGameData")).Init();

            LoadSave(StrategyGameData.Instance.profile);
            foreach (CharacterData characterData in StrategyGameData.Instance.characterDataConfig.characterDataList)
            {
                LoadSave(characterData);
            }

            LTLocalization.Init();
        }

        private void Start()
        {
            SceneManager.LoadScene(Array.Find(ZendaRaData.Instance.sceneTransitionConfig.sceneTypeToNameArray, s => s.sceneType == SceneType.HOMESCENE).sceneName);
        }

        /// <summary>
        /// Reads the saved state back, or writes the first save.
        /// </summary>
        private void LoadSave(ZendaRaObject data)
        {
            if (File.Exists(data.protobufFilePath))
            {
                data.ReadFromProtobuf();
            }
            else
            {
                data.WriteToProtobuf();
            }
        }
    }
}
