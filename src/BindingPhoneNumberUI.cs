/*
 * Popup that reads a phone number from a label and checks it is at most 11 characters and parses
 * as a number. It then sends the number through PlayerAction.bindingPhoneNumber, and on success
 * runs the optional onClick callback before closing itself.
 */
using UnityEngine;

public class BindingPhoneNumberUI : PopFVUI
{
    public UILabel inputLabel;

    public VLF onClick;

    public delegate void VLF();

    public BindingPhoneNumberUI()
        : base()
    {
    }

    private new void Awake()
    {
        base.Awake();
    }

    private new void Start()
    {
        base.Start();
        init();
    }

    private new void Update()
    {
        base.Update();
    }

    public void init()
    {
    }

    public void quedingButton()
    {
        string text = inputLabel.text;
        // The length check runs first, so an over-long entry gets the length tip even if it is not
        // numeric.
        if (text.Length > 11)
        {
            TipUtil.createInfoTip(StringConstants.TEL_NOT_OVER_11, null);
            return;
        }
        double result = default(double);
        if (!double.TryParse(text, out result))
        {
            TipUtil.createInfoTip(StringConstants.ONLY_INPUT_NUMBER, null);
        }
        else
        {
            PlayerAction.bindingPhoneNumber(inputLabel.text, new HttpCommand.success(bindingCallBack));
        }
    }

    /// <summary>
    /// Success callback: onClick fires while the popup still exists, and only then is it removed.
    /// </summary>
    public void bindingCallBack(Result r)
    {
        if (onClick != null)
        {
            onClick();
        }
        fanhui();
    }

    public void fanhui()
    {
        UIUtil.removeUI(base.gameObject, null, false);
    }
}
