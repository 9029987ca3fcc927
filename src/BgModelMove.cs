using UnityEngine;
using DG.Tweening;

/// <summary>
/// Moves the home background's models along with the hero carousel.
/// </summary>
public class BgModelMove : MonoBehaviour
{
    public static BgModelMove Instance;

    public float moveSpace = 1f;
    public float moveDuration = 0.5f;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Moves by steps places, to the right when positive.
    /// </summary>
    public void ModelMove(int steps)
    {
        transform.DOMoveX(transform.position.x + steps * moveSpace, moveDuration);
    }
}
