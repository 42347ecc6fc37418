/*
 * Guide dialog box, created from one of two prefabs according to style and filled by init with a
 * position, text and an optional avatar sprite.
 */
using UnityEngine;

public class GuideDialog : MonoBehaviour
{
    public GuideDialog()
    {
    }

    public GuideDialogStyle dialogStyle
    {
        get;
        protected set;
    }

    private UIWidget container;
    private TypewriterEffect typeEff;
    [SerializeField] private UISprite dialogBG;
    [SerializeField] private UILabel dialogContent;
    [SerializeField] private UISprite dialogAvatar;

    public static GuideDialog createDialog(GuideDialogStyle style, Transform parent) {
        GameObject dialogPrefab = null;
        GuideDialog instance = null;

        // BASIC is instantiated without a parent and attached below; FRAMED is added directly as a
        // child of parent. Any other style logs a message and returns null.
        if(style == GuideDialogStyle.BASIC) {
            dialogPrefab = ResourceManager.getPrefab("GuideDialogBasic");
            instance = (Instantiate(dialogPrefab) as GameObject).GetComponent<GuideDialog>();
        }else if(style == GuideDialogStyle.FRAMED) {
            dialogPrefab = ResourceManager.getPrefab("GuideDialogFramed");
            instance = NGUITools.AddChild(parent.gameObject, dialogPrefab).GetComponent<GuideDialog>();
        }else {
            Debug.Log("Dialog style undefined");
        }

        if(instance != null) {
            instance.transform.parent = parent;
        }

        return instance;
    }

    public void init(Vector2 pos, string content, string avatar = "", bool typeEffect = false) {
    	// Components are looked up once and kept for later calls.
    	if(container == null) {
    		container = GetComponent<UIWidget>();
    	}
    	if(typeEff == null) {
    		typeEff = dialogContent.GetComponent<TypewriterEffect>();
    	}

    	// An empty avatar name hides the avatar sprite; both avatar calls do nothing on a prefab
    	// that has no avatar.
    	if(avatar.Length > 0) {
    		showAvatar(avatar);
    	}else {
    		hideAvatar();
    	}

    	// The typewriter effect component runs only when typeEffect is true.
    	if(typeEffect) {
    		typeEff.enabled = true;
    	}else {
    		typeEff.enabled = false;
    	}

    	container.transform.localPosition = pos;
        dialogContent.text = content;
        dialogContent.enabled = false;    // enable the label at next frame, to force the label refresh it's size
    }

    /// <summary>
    /// The label that init switches off is switched back on here one frame later.
    /// </summary>
    public void Update()
    {
        if(!dialogContent.enabled) {
            dialogContent.enabled = true;
        }
    }

    private void showAvatar(string avatar) {
    	if(dialogAvatar != null) {
	    	dialogAvatar.gameObject.SetActive(true);
	    	dialogAvatar.spriteName = avatar;
    	}
    }

    private void hideAvatar() {
    	if(dialogAvatar != null && dialogAvatar.gameObject.activeSelf) {
    		dialogAvatar.gameObject.SetActive(false);
    	}
    }
	public void onUIFrame(float interval)
	{
	}
}
