using System;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// The fight scene's start object: it builds the scene (loader, enemy factory, drops, camera,
    /// background, both bases, the archer, the HUD, the tutorial on stage 1001), starts the
    /// opponents and ends the fight when a base falls.
    /// </summary>
    public class FightSceneManager : MonoBehaviour
    {
        public static FightSceneManager Instance;

        public bool GameEnd;
        public Character Player;
        public Vector3 playerBasePosition = new Vector3(-8f, -1f, 0f);
        public Vector3 enemyBasePosition = new Vector3(29f, -1f, 0f);
        public Vector3 playerBornPosition = new Vector3(-5f, -1.5f, 0f);
        /// <summary>
        /// Projectiles that fall below this lie on the ground.
        /// </summary>
        public float GroundLineY = -2.5f;

        private void Awake()
        {
            Instance = this;
            gameObject.AddComponent<CharacterLoader>();
            gameObject.AddComponent<EnemyFactory>();
            gameObject.AddComponent<DropPackManager>();
        }

        private void OnEnable()
        {
            Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_DEAD, new EventHandler(OnCharacterDead));
            AudioManager.Instance.PlayMusic(MusicType.fightbg);
        }

        private void OnDisable()
        {
            Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHARACTER_DEAD, new EventHandler(OnCharacterDead));
            AudioManager.Instance.StopMusic();
        }

        private void OnDestroy()
        {
            Instance = null;
        }

        private void Start()
        {
            Instantiate(Resources.Load("Prefab/FightScene/MainCamera"));
            Instantiate(Resources.Load("Prefab/FightScene/BackGround"));

            CharacterLoader.Instance.Init(StrategyGameData.Instance.currentStageId);
            if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
            {
                // Endless opponents come in 3 further right, and allies must be able to reach the
                // dead line before the base.
                enemyBasePosition.x += 3f;
            }
            // The bases come first, so each is the first of its team list: the target of last
            // resort of CharacterLoader.GetNesrestCharacter.
            List<CharacterData> characterDataList = StrategyGameData.Instance.characterDataConfig.characterDataList;
            // Each base's sorting order was worked out at the pool position, so it is refreshed once
            // the base stands in its place.
            Character enemyBase = CharacterLoader.Instance.GenerateOneUnit(characterDataList[characterDataList.Count - 1], TeamType.Opponent);
            enemyBase.transform.position = enemyBasePosition;
            enemyBase.ChangeSortingOrder();
            Character playerBase = CharacterLoader.Instance.GenerateOneUnit(characterDataList[characterDataList.Count - 2], TeamType.Player);
            playerBase.transform.position = playerBasePosition;
            playerBase.ChangeSortingOrder();
            Player = CharacterLoader.Instance.GeneratePlayer(playerBornPosition);

            Singleton<UIManager>.Instance.Init();
            Singleton<UIManager>.Instance.GetSingleUI(Singleton<UIManager>.Instance.GetUIType("FightView"));
            CameraMove.Instance.SetCameraMode(StrategyGameData.Instance.currentGameMode == GameMode.Endless ? CameraMode.FollowTarget_Area : CameraMode.FollowTarget_Point, Player.transform);

            if (StrategyGameData.Instance.currentStageId == "1001" && !PlayerPrefs.HasKey(KeyCenter.GUIDE_IS_OVER))
            {
                gameObject.AddComponent<GuideManager>();
            }
            CharacterLoader.Instance.StartCoroutine(CharacterLoader.Instance.CallOpponent());
        }

        private void OnCharacterDead(object sender, EventArgs e)
        {
            DeathEventArgs deathEventArgs = (DeathEventArgs)e;
            if (GameEnd || !deathEventArgs.Character.isBase)
            {
                return;
            }
            GameEnd = true;
            Singleton<XJEventManager>.Instance.PostNotification(deathEventArgs.TeamType == TeamType.Opponent ? XJEventType.GAME_WIN : XJEventType.GAME_FAIL, this, EventArgs.Empty);
        }
    }
}
