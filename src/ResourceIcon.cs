/*
 * Tile showing a material count or a level-up requirement. Awake binds the child "MaterialSprite"
 * and "Count" widgets; SetData stores an accessory config, a material and a type, with null
 * arguments keeping values set earlier. disPlay recomputes the count text and the canLevelUp code
 * from scratch and runs from SetData and every frame from Update, so later changes to the stored
 * objects show up.
 */
using UnityEngine;

public class ResourceIcon : MonoBehaviour {

    
    public GameRoot.VOF onClick;
    public double needValue;
    public int canLevelUp = 2;

    private UISprite materialSprite;
    private UILabel CountLabel;
    private AccessoryConfig localAccConfig;
    private Material79 localMaterial79;
    private int localType = 2;
    void Awake()
    {
        materialSprite = transform.FindChild("MaterialSprite").GetComponent<UISprite>();
        CountLabel = transform.FindChild("Count").GetComponent<UILabel>();
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
    {
        disPlay();
	}

    public static ResourceIcon CreateResourceIcon(GameObject parent)
    {
        ResourceIcon resourceIcon = UIUtil.createComponentUI("ResourceIcon", parent) as ResourceIcon;
        return resourceIcon;
    }

    public void SetData(AccessoryConfig accconfig = null,Material79 mate = null,int type = 2)
    {
        localType = type;
        if (accconfig != null)
        {
            localAccConfig = accconfig;
        }

        if (mate != null)
        {
            localMaterial79 = mate;
        }
        disPlay();
    }

    //披挂升级SetData 的时候，一些property还没赋值，所有再刷新的时候再给判断一次
    public void disPlay()
    {
        CountLabel.text = "0";
        // Reset on each pass: 2 is the default code, 0 or 4 come from a short type-14 requirement,
        // and 1 from any other short requirement; a later requirement in the list overwrites an
        // earlier code.
        canLevelUp = 2;
        if (localMaterial79 != null)
        {
            CountLabel.text = localMaterial79.count.ToString();
        }
        if (localAccConfig != null)
        {
            BaseRequirement[] baseRequirement = localAccConfig.requirementList;
            if (baseRequirement != null)
            {
                for (int i = 0; i < baseRequirement.Length; i++)
                {
                    PlayerAttributeReq t = baseRequirement.GetValue(i) as PlayerAttributeReq;
                    // Only requirements tagged "levelUp" count, and only when the icon's type is
                    // 2.
                    if (t != null && t.tip == "levelUp" && localType == 2)
                    {
                        if (t.paType == 14)
                        {
                            Player player = DataStore.currentPlayer;

                            // Example: current 30, needed 50 and gas capacity 40 give code 4,
                            // needValue 20 and red "30/50". needValue is written only when short,
                            // so otherwise it keeps its last value. The colour uses the code as it
                            // stands, so an earlier short requirement also turns the text red.
                            if (t.currentValue < t.value)
                            {
                                canLevelUp = 0;
                                needValue = t.value - t.currentValue;
                                if (t.value > player.gasCapacity)
                                {
                                    canLevelUp = 4;
                                }

                            }
                            string conut = t.currentValue + "/" + t.value;
                            CountLabel.text = conut;
                            CountLabel.color = (canLevelUp == 2)?Color.green:Color.red;

                        }
                        else
                        {
                            if (t.currentValue < t.value)
                            {
                                canLevelUp = 1;
                            }

                        }

                    }
                }
            }

        }
    }

    public void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
