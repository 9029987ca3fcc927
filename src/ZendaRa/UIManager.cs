using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Makes each view once, from its prefab, under the object tagged UIRoot (made when the scene
    /// has none), named by its UI type.
    /// </summary>
    public class UIManager
    {
        private Dictionary<string, GameObject> uiObjects = new Dictionary<string, GameObject>();

        public void Init()
        {
            uiObjects.Clear();
        }

        public UIType GetUIType(string name)
        {
            UIConfig config = Array.Find(ZendaRaData.Instance.uiConfig, c => c.name == name);
            return new UIType(config.name, config.resoucePath);
        }

        /// <summary>
        /// A view that destroyed itself is made again.
        /// </summary>
        public GameObject GetSingleUI(UIType uiType)
        {
            GameObject ui;
            if (!uiObjects.TryGetValue(uiType.Name, out ui) || ui == null)
            {
                GameObject root = GameObject.FindWithTag("UIRoot");
                if (root == null)
                {
                    root = new GameObject("UIRoot");
                    root.tag = "UIRoot";
                    // The scene's UI canvas, drawn through the main camera so that it stays on screen.
                    Canvas canvas = root.AddComponent<Canvas>();
                    canvas.renderMode = RenderMode.ScreenSpaceCamera;
                    canvas.worldCamera = Camera.main;
                }
                ui = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(uiType.Path));
                ui.name = uiType.Name;
                ui.transform.SetParent(root.transform, false);
                ui.GetComponent<BaseView>().InitOnce();
                uiObjects[uiType.Name] = ui;
            }
            return ui;
        }
    }
}
