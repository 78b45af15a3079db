/*
 * Runs a coupon entry screen. Show clears the field, resets the submit button and registers a
 * back-key handler that Hide removes. Update enables submit only while typed text is present and
 * no request is pending. The submit click sends the code through the IGAWorks manager, whose
 * callback clears the pending flag and shows the result in a confirm window.
 */
using UnityEngine;
public class CouponInputSceneController : AbstractController
{
    public UIInput input;
    public UIButton submitBtn;
    private IGAWorksManager igaManager;
    private bool waitingReply;

    public override void Show()
    {
        gameObject.SetActive(true);

        input.value = string.Empty;

        // The manager is cached here, so OnClickSubmitBtn depends on Show having run first.
        igaManager = IGAWorksManager.Instance;

        submitBtn.SetState(UIButtonColor.State.Normal, true);
        submitBtn.GetComponent<BoxCollider>().enabled = true;
        waitingReply = false;

        // Each Push here is matched by the Pop in Hide, so Show and Hide must stay paired.
        BackKeyManager.Push(() =>
        {
            OnClickBackBtn();
        });
    }
    public override void Hide()
    {
        BackKeyManager.Pop();

        gameObject.SetActive(false);
    }
    void Update()
    {
        // Matching the TXT_COUPON_FORM string keeps the placeholder text from counting as a code.
        if (waitingReply || input.label.text == MasterManager.Instance.stringMaster.GetStringByStringKey("TXT_COUPON_FORM"))
        {
            submitBtn.isEnabled = false;
        }else if (input.label.text.Length == 0)
        {
            submitBtn.isEnabled = false;
        }else
        {
            submitBtn.isEnabled = true;
        }
    }
    public void OnClickBackBtn()
    {
        var transition = NoEffectTransition.Create (0.1f, 0.1f);
        SceneManager.Instance.PopSceneController (transition, null);
    }

    public void OnClickSubmitBtn()
    {
        // Sends the label's displayed text as the coupon code; the button stays off until the reply.
        waitingReply = true;
        igaManager.CouponConnect(input.label.text, ConnectCallback);
        submitBtn.isEnabled = false;
    }
    public void ConnectCallback(int isSuccess, int quantity)
    {
        // With the flag cleared, Update re-enables submit on the next frame if the label still
        // holds a code.
        waitingReply = false;
        // Zero means failure; any other value is success, and quantity is passed as format
        // argument 0 of the TXT_COUPON_TXT_YES message.
        if(isSuccess == 0)
        {
            var title = MasterManager.Instance.stringMaster.GetStringByStringKey("TXT_COUPON_TITLE_NO");
            var message = MasterManager.Instance.stringMaster.GetStringByStringKey("TXT_COUPON_TXT_NO");
            var confirmWindow = ConfirmWindowManager.Create ();
            confirmWindow.SetOptions (title, message, false);
            confirmWindow.Open (null);
        }else
        {
            var title = MasterManager.Instance.stringMaster.GetStringByStringKey("TXT_COUPON_TITLE_YES");
            var message = string.Format(MasterManager.Instance.stringMaster.GetStringByStringKey("TXT_COUPON_TXT_YES"), quantity);
            var confirmWindow = ConfirmWindowManager.Create ();
            confirmWindow.SetOptions (title, message, false);
            confirmWindow.Open (null);
        }
    }
}
