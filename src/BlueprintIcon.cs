/*
 * Shows one blueprint or material slot, and works out whether the player has enough of it to
 * create or reconstruct. A caller builds the icon with CreateblueprintIcon and hands it an
 * accessory config or a material requirement through SetblueprintIconData. The mode is set by
 * locaType: 0 looks for "reconstruct" requirements and 1 looks for "create" requirements. disPlay
 * then writes the sprite, the "current/required" count text and its colour, and the canCreate and
 * canReconstruct flags that callers read. When both a material and an accessory are set, the
 * accessory pass runs second, so its count text replaces the material's.
 */
using UnityEngine;


public class BlueprintIcon : MonoBehaviour {
    
    public GameRoot.VOF onClick;
    private UISprite blueprintSprite;
    private UILabel blueprintCount;
	public AccessoryConfig localAccConfig;
	public MaterialReq localMaterial;
    private UILabel iconName;
	public string materialLabel = string.Empty;
    public bool canCreate = false;
    public bool canReconstruct = false;
    /// <summary>
    /// Any type other than 0 or 1 matches no requirement, so the count text stays empty and both
    /// flags stay false.
    /// </summary>
    private int locaType = 0;
    public int currentValue_create = 0;
    public int currentLimit_create = 0;
    public int currentValue_reconstruct = 0;
    public int currentLimit_reconstruct = 0;
	/// <summary>
	/// Controls two things: the collider state that disPlay syncs, and whether OnClick fires the
	/// onClick callback at all.
	/// </summary>
	public bool responseOnclick;
	// Use this for initialization
    void Awake()
    {
        // The count label starts hidden. disPlay shows it once a material or accessory is set.
        blueprintSprite = transform.FindChild("BlueprintSprite").GetComponent<UISprite>();
        blueprintCount = transform.Find("Count").GetComponent<UILabel>();
		iconName = transform.FindChild("NameLabel").GetComponent<UILabel>();

        blueprintCount.gameObject.SetActive(false);
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	public static BlueprintIcon CreateblueprintIcon(GameObject parent, bool response = true)
	{
        BlueprintIcon ai = UIUtil.createComponentUI("BlueprintIcon", parent, false) as BlueprintIcon;
		// Set right after creation, so the next disPlay enables or disables the collider to match.
		ai.responseOnclick = response;
        return ai;
    }
    

    /// <summary>
    /// A null accessory keeps the one already stored, so calling with only a new type redraws the
    /// same accessory in the other mode.
    /// </summary>
    public void SetblueprintIconData(AccessoryConfig acc = null,int type = 0)
    {
        if (acc != null)
        {
            localAccConfig = acc;
        }
        locaType = type;
        disPlay();
    }

    /// <summary>
    /// Works like the accessory overload but for a single material. A null argument keeps the
    /// stored material.
    /// </summary>
    public void SetblueprintIconData (MaterialReq material =null,int type=0)
    {
        if (material != null)
        {
            localMaterial=material;
        }
        locaType = type;
        disPlay();
    }


    /// <summary>
    /// Clears only the display sources and the sprite. canCreate, canReconstruct, the stored limits
    /// and materialLabel keep their last values until disPlay runs again.
    /// </summary>
    public void CleanData()
    {
        if (blueprintCount)
        {
            blueprintCount.gameObject.SetActive(false);
        }
        if (blueprintSprite)
        {
            blueprintSprite.spriteName = null;
        }
        localAccConfig = null;
        localMaterial = null;
    }
	
	public void disPlay() {
		
		
		// Keeps collider input in step with responseOnclick, so a non-responsive icon also stops
		// receiving clicks.
		if (collider.enabled != responseOnclick)
			collider.enabled = responseOnclick;	

        // The flags and text are reset on every call, so a config that no longer matches can't
        // leave stale "can create" state behind.
        canReconstruct = false;
        canCreate = false;
        blueprintCount.text = string.Empty;
		if (localMaterial!=null)
		{
			blueprintCount.gameObject.SetActive(true);//启动蓝图显示框
			iconName.text=string.Empty;

            // Example: currentValue 3 and value 5 give "3/5" in red with canReconstruct false. 5
            // and 5 give "5/5" in green with canReconstruct true.
            if (localMaterial.tip == "reconstruct" && locaType == 0)
            {
                if (localMaterial.currentValue >= localMaterial.value)
                {
                    canReconstruct = true;
                }
                else
                {
                    canReconstruct = false;
                }
                string countStr = localMaterial.currentValue + "/" + localMaterial.value;
                blueprintCount.color = localMaterial.currentValue >= localMaterial.value ? Color.green : Color.red;
                blueprintCount.text = countStr;//设置文本数量
            }
            if (localMaterial.tip == "create" && locaType == 1)
            {
                if (localMaterial.currentValue >= localMaterial.value)
                {
                    canCreate = true;
                }
                else
                {
                    canCreate = false;
                }
                string countStr = localMaterial.currentValue + "/" + localMaterial.value;
                blueprintCount.text = countStr;//设置文本数量
                blueprintCount.color = localMaterial.currentValue >= localMaterial.value ? Color.green : Color.red;
            }
		}
		else
		{
			blueprintCount.gameObject.SetActive(false);
		}
		
		
		
		// This branch runs after the material branch. With no accessory it hides the count only
		// when no material was shown above.
		if (localAccConfig!=null)
        {
			
            blueprintSprite.spriteName = localAccConfig.prefab;
			blueprintCount.gameObject.SetActive(true);//启动蓝图显示框
            // Only entries that are MaterialReq are checked. Each later entry that matches
            // overwrites the flags, the stored values and the text, so the last match wins.
            BaseRequirement[] brList = localAccConfig.requirementList;
            iconName.text = string.Empty;
            if (brList != null)
            {
                for (int i = 0; i < brList.Length; i++)
                {
                    MaterialReq material = brList.GetValue(i) as MaterialReq;
                    if (material != null)
                    {
                        // A reconstruct requirement counts only when its material config has a
                        // non-empty prefab.
                        if (material.tip == "reconstruct" && locaType == 0&&material.config.prefab!=string.Empty)
                        {
                            materialLabel = material.config.getLabel();
                            if (material.currentValue >= material.value)
                            {
                                canReconstruct = true;
                            }
                            else
                            {
                                canReconstruct = false;
                            }
                            // The casts to int drop any fraction. A value of 2.7 is stored as 2,
                            // but the label still shows the unrounded numbers.
                            currentValue_reconstruct = (int)material.currentValue;
                            currentLimit_reconstruct = (int)material.value;
                            string countStr = material.currentValue + "/" + material.value;
                            blueprintCount.color = material.currentValue >= material.value ? Color.green : Color.red;
                            blueprintCount.text = countStr;//设置文本数量
                        }
                        if (material.tip == "create" && locaType == 1)
                        {
                            // Turns off the label component itself, so in create mode the count
                            // text below is still set but the label is not drawn while its object
                            // stays active.
                            blueprintCount.enabled = false;
                            materialLabel = material.config.getLabel();
                            if (material.currentValue >= material.value)
                            {
                                canCreate = true;
                            }
                            else
                            {
                                canCreate = false;
                            }
                            currentValue_create = (int)material.currentValue;
                            currentLimit_create = (int)material.value;
                            string countStr = material.currentValue + "/" + material.value;
                            blueprintCount.text = countStr;//设置文本数量
                            blueprintCount.color = material.currentValue >= material.value ? Color.green : Color.red;
                        }
                    }
                }
            }
        }
        else if (localMaterial == null)
        {
            blueprintCount.gameObject.SetActive(false);
        }
	}
	
    public void OnClick()
    {
		if (responseOnclick) {
                	// The caller must have set onClick before a responsive icon is clicked. The
                	// icon passes its own GameObject to it.
                	onClick(gameObject);
		}
    }

}
