/*
 * Sets up the home scene on Start. It creates the background and player-scroll prefabs,
 * initializes ContextManager and UIManager, clears the resource pool and pushes the main-menu
 * context. The static enterHomeSceneMode is read by the main menu view on entering to decide
 * whether to open a further screen. Home music plays while this component is enabled and stops
 * when it is disabled. Instance points to the live manager between Awake and OnDestroy.
 */
using UnityEngine;
using ZendaRa;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;


namespace ZendaRa
{
    public class HomeSceneManager : MonoBehaviour
    {
        public static HomeSceneManager Instance;
        public static EnterHomeSceneMode enterHomeSceneMode;

        private void Awake()
        {
            Instance = this;
        }

        private void LoadEventSuccess(LoadEvenetType loadEventType)
        {
            // Only SUCCESS runs Init; a network timeout does nothing.
            if (loadEventType == LoadEvenetType.SUCCESS)
            {
                Init();
            }
			else if (loadEventType == LoadEvenetType.NETWORK_TIMEOUT)
			{
				
			}
        }

        private void OnDestroy()
        {
            Instance = null;
        }

        void Start()
        {
            Init();
        }

        public void Init()
        {
            GenerateBackGround();
            AddCharacterSelectObject();

            // Both managers are initialized before the push below, whose HomeSceneMainMenuContext
            // constructor asks UIManager for its UI type.
            Singleton<ContextManager>.Instance.Init();
            Singleton<UIManager>.Instance.Init();
            
            ResourceManager.Instance.ClearPool();

            Singleton<ContextManager>.Instance.Push (new HomeSceneMainMenuContext ());
        }

        void OnEnable()
        {
            AudioManager.Instance.PlayMusic(MusicType.homebg);
        }

        void OnDisable()
        {
            AudioManager.Instance.StopMusic();
        }
        
        private void AddCharacterSelectObject()
        {
            string path = "Prefab/HomeScene/PlayerScroll";
            GameObject prefab = Resources.Load(path) as GameObject;
            GameObject playerScroll = Instantiate(prefab);
            playerScroll.transform.localPosition = new Vector3(0f,-1f,0f);
            playerScroll.transform.localScale = Vector3.one;
        }

        private void GenerateBackGround()
        {
            string path = "Prefab/HomeScene/bg";
            GameObject prefab = Resources.Load(path) as GameObject;
            GameObject background = Instantiate(prefab);
            background.transform.localPosition = new Vector3(0f, 0f, 0f);
            background.transform.localScale = Vector3.one;
            // The canvas is drawn through Camera.main in Screen Space - Camera mode instead of as
            // an overlay.
            background.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            background.GetComponent<Canvas>().worldCamera = Camera.main;
        }
    }
}
