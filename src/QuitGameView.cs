/*
 * Confirmation dialog for quitting. It registers itself as Instance while enabled, and InitOnce
 * finds its buttons and texts by child path, fills them with localized strings and wires the
 * buttons. Confirm plays a click and kills the current process, while cancel plays a click and
 * pops the top context. OnEnter and OnExit show and hide the dialog object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;
using ZendaRa;

public class QuitGameView : BaseView
{
    public static QuitGameView Instance;
    private Button quitYes;
    private Button quitNo;
    private Text describe;
    private Text quitYesText;
    private Text quitNoText;

    private void OnEnable()
    {
        Instance = this;
    }
    private void OnDisable()
    {
        Instance = null;
    }

    public override void InitOnce()
    {
        base.InitOnce();
        // These child paths must exist under the view, or the Find calls return null.
        quitYes = transform.Find("bg/confirm").GetComponent<Button>();
        quitNo = transform.Find("bg/cancel").GetComponent<Button>();
        describe = transform.Find("bg/Text").GetComponent<Text>();
        quitYesText = transform.Find("bg/confirm/Text").GetComponent<Text>();
        quitNoText = transform.Find("bg/cancel/Text").GetComponent<Text>();

        describe.text = LTLocalization.GetText("17");
        quitYesText.text = LTLocalization.GetText("1018");
        quitNoText.text = LTLocalization.GetText("1019");

        quitYes.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone(ToneType.UI_Click);
            Process.GetCurrentProcess().Kill();
        });

        quitNo.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone(ToneType.UI_Click);
            Singleton<ContextManager>.Instance.Pop();
        });
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
}
