using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// Blank stand-in for a screen whose own view this source does not hold: shown on enter, hidden
/// on exit; a btn_close child, if any, pops it.
/// </summary>
public class PlaceholderView : BaseView
{
    public override void InitOnce()
    {
        Transform close = transform.Find("btn_close");
        if (close != null)
        {
            close.GetComponent<Button>().onClick.AddListener(() =>
            {
                AudioManager.Instance.PlayTone(ToneType.UI_Click);
                Singleton<ContextManager>.Instance.Pop();
            });
        }
    }

    public override void OnEnter(BaseContext context)
    {
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        gameObject.SetActive(false);
    }
}
