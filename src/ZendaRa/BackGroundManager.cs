using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// The fight scene's background: it stays under the camera and grows as the camera widens.
    /// </summary>
    public class BackGroundManager : MonoBehaviour
    {
        public static BackGroundManager Instance;

        /// <summary>
        /// The scale at the camera's widest size; 1 at its narrowest.
        /// </summary>
        public float maxScale = 2f;

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            Instance = null;
        }

        /// <summary>
        /// offset is the camera size from its narrowest (0) to its widest (1).
        /// </summary>
        public void LayerScaleAndMove(float offset, float cameraX, Direction direction)
        {
            transform.localScale = Vector3.one * (1 + (maxScale - 1) * offset);
            transform.position = new Vector3(cameraX, transform.position.y, transform.position.z);
        }
    }
}
