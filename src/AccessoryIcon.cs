/*
 * An icon for an accessory, fed by a sprite label and colour string, an owned Accessory, an
 * AccessoryConfig, or an AccessoryReq plus a mech level. Each setter stores its source in fields
 * and calls disPlay, which Update also calls every frame, so the widgets are redrawn from those
 * fields continuously. disPlay applies the sources in a fixed order (requirement, config, owned
 * accessory, raw label), and a later source overwrites the sprite and frame set by an earlier one.
 * Awake finds its widgets by child name, so the prefab needs children AccessorySprite, Level, Gou
 * and NameLabel.
 */
using UnityEngine;

public class AccessoryIcon: MonoBehaviour {
	public UISprite back;
		public int localposition = -1;
		public string accId = "null";//如果你是从acc里找得到的话，这个是stringid。
		public bool opened = true;
		UISprite accessorySprite;
		UILabel levelLabel;
		public GameRoot.VOF onClick;
		UISprite gou;
		UILabel iconName;
		public bool nameDisplay = true;
		public UILabel iconCount;
		public string localLabel = string.Empty;
		public string localColor = string.Empty;
		public string localName = string.Empty;
		public AccessoryConfig localAccConfig;
		public Accessory localAcc;
		public int localType;
		public bool haveData = false;
		public UILabel equipLabel;
		public AccessoryReq localAccessoryReq;
		public int currentMechLevel;
		public UITweener equiptTween;
		public string accLabel;
		public UISprite accessoryFrame;
		

		// Use this for initialization
		void Awake () {
				// These children start hidden; disPlay reactivates the sprite once a source is
				// set.
				accessorySprite = transform.FindChild("AccessorySprite").GetComponent<UISprite> ();
				levelLabel = transform.FindChild ("Level").GetComponent<UILabel> ();
				gou = transform.FindChild("Gou").GetComponent<UISprite>();
				iconName = transform.FindChild ("NameLabel").GetComponent<UILabel> ();
				accessorySprite.gameObject.SetActive (false);
				levelLabel.gameObject.SetActive (false);
				iconName.gameObject.SetActive (false);
		}
		
		void Start () {
	
		}

		void Update(){
				disPlay();
		}
		public static AccessoryIcon CreateAccessoryIcon(GameObject parent){
			AccessoryIcon q = UIUtil.createComponentUI("AccessoryIcon",parent,false) as AccessoryIcon;
			return q;
		}
		//count is the num shown,label is the sprite name,color is the color of the frame.
		public void SetAccessoryIconData(string count , string label , string color , string name , bool showBackground = true)
		{
				localLabel = label;
				localColor = color;
				localName = name;
				// For a count of "1" the label keeps whatever text it already had, so a single
				// item prints no new number.
				if(count!="1"){
					iconCount.text = count;
				}
				accessoryFrame.enabled = showBackground;
				back.enabled = showBackground;
				disPlay();
		}
		public void SetAccessoryIconData(Accessory acc=null ,AccessoryConfig acccon = null)
		{
				// With both arguments null every object source is dropped, but localLabel from the
				// string overload is not reset, so a raw label set earlier still draws.
				if(acc == null && acccon == null){
						haveData = false;
						localAcc = null;
						localAccConfig = null;
						localAccessoryReq = null;
					accId = "null";
				}

				if(acc!=null){
					localAccessoryReq = null;
					haveData = true;
					localAcc = acc;
					localAccConfig = acc.config;
					localType = localAccConfig.type;
					localposition = acc.position;
					// accId is set from the id as converted to a long, not from the raw id value.
					long lo = System.Convert.ToInt64(acc.getId());
					accId = lo.ToString();
					accLabel=localAccConfig.getLabel();
				} else if(acccon != null){
						haveData = true;
						localAcc = null;
						localAccessoryReq = null;
						localAccConfig = acccon;
						localType = localAccConfig.type;
				}	
				disPlay();
		}
		public void SetAccessoryIconData(AccessoryReq accreq , int  mechLevel)
		{
						// A null requirement leaves the earlier sources and currentMechLevel
						// unchanged; the icon is only redrawn.
						if(accreq!=null){
							localAcc = null;
							localAccConfig = null;
							haveData = true;
							currentMechLevel = mechLevel;
							localAccessoryReq = accreq;
							accLabel = accreq.accessoryConfig.getLabel();
						}
				disPlay();
		}
		public void disPlay(){
				// The tint is reset on each pass because the requirement branch below greys the
				// sprite.
				accessorySprite.color=Color.white;
				// When closed, the not-available tip is set first; a requirement status below can
				// overwrite its text and colour.
				if (!opened){
					equipLabel.gameObject.SetActive(true);
					equipLabel.text = StringConstants.ACC_TIP_NOT_AVAILABLE;
					equipLabel.color = Color.red;
				}else{
					equipLabel.text = string.Empty;
					equipLabel.color = Color.white;
				}
				if(localAccessoryReq!=null){
						setAccessoryFrameColor(localAccessoryReq.accessoryConfig.color.ToString());
						// The status compares the requirement with currentMechLevel. Cases where
						// equipping or combining is possible show green with the tween running;
						// the others show yellow and stop the tween, resetting it to its start.
						MechAccPosStatus stat =	localAccessoryReq.getAccessoryStatus(currentMechLevel);
						switch (stat){
						case MechAccPosStatus.ACC_LACK:
							equipLabel.gameObject.SetActive(true);
							equipLabel.text = StringConstants.NO_EQUIPMENT;
							equipLabel.color = Color.yellow;
							equiptTween.enabled = false;
							equiptTween.ResetToBeginning();
							break;
						case MechAccPosStatus.HAVE_ACC_TO_EQUIP:
							equipLabel.gameObject.SetActive(true);
							equipLabel.text = StringConstants.CAN_EQUIPMENT ;
							equipLabel.color = Color.green;
							equiptTween.enabled = true;
							break;
						case MechAccPosStatus.HAVE_ACC_LEVEL_NOT_ENOUGH:
							equipLabel.gameObject.SetActive(true);
							equipLabel.text = StringConstants.NOT_EQUIPMENT;
							equipLabel.color = Color.yellow;
							equiptTween.enabled = false;
							equiptTween.ResetToBeginning();
							break;
						case MechAccPosStatus.COMPOSE_ABLE_TO_EQUIP:
							equipLabel.gameObject.SetActive(true);
							equipLabel.text = StringConstants.CAN_COMBIME;
							equipLabel.color = Color.green;
							equiptTween.enabled = true;
							break;
						case MechAccPosStatus.COMPOSE_ABLE_LEVEL_NOT_ENOUGH:
							equipLabel.gameObject.SetActive(true);
							equipLabel.text = StringConstants.CAN_COMBIME;
							equipLabel.color = Color.yellow;
							equiptTween.enabled = false;
							equiptTween.ResetToBeginning();
							break;
						}
						if(localAccessoryReq.accessoryConfig != null){
							accessorySprite.color=Color.grey;				
							accessorySprite.spriteName =localAccessoryReq.accessoryConfig.getLabel();
							accessorySprite.gameObject.SetActive (true);
								if(nameDisplay){
									iconName.text  = localAccessoryReq.accessoryConfig.name;
								}
						}
				}//end localAccessoryReq
				if(localAccConfig != null){
							accessorySprite.spriteName =localAccConfig.prefab;
							accessorySprite.gameObject.SetActive (true);
							// The name label is hidden for a config source even though its text is
							// still filled in.
							iconName.gameObject.SetActive (false);
							if(nameDisplay){
								iconName.text  = localAccConfig.name;
							}
						setAccessoryFrameColor(localAccConfig.color.ToString());
				}
				if (localAcc != null){
						if(localAcc.config!=null){
							setAccessoryFrameColor(localAcc.config.color.ToString());
						}
						if(nameDisplay){
							// prefix -1 shows the bare name and 0 to 7 put a quality word in
							// front; any other value leaves the previous name text.
							if(localAcc.prefix==-1){
								iconName.text  = localAcc.config.name;
							}else if(localAcc.prefix==0){
								iconName.text  =StringConstants.POOR+localAcc.config.name;
							}else if(localAcc.prefix==1){
								iconName.text  =StringConstants.ORDINARY+localAcc.config.name;
							}else if(localAcc.prefix==2){
								iconName.text  =StringConstants.HIGH+localAcc.config.name;
							}else if(localAcc.prefix==3){
								iconName.text  =StringConstants.EXCELLENT+localAcc.config.name;
							}else if(localAcc.prefix==4){
								iconName.text  =StringConstants.RARE+localAcc.config.name;
							}else if(localAcc.prefix==5){
								iconName.text  =StringConstants.PERFECT+localAcc.config.name;
							}else if(localAcc.prefix==6){
								iconName.text  =StringConstants.EPOPEE+localAcc.config.name;
							}else if(localAcc.prefix==7){
								iconName.text  =StringConstants.MYTHOLOGY+localAcc.config.name;
							}
						}
						// A change above 1 is shown; otherwise, when change is 0, the count is
						// shown if above 1. Example: change 0, count 3 gives "3"; change 1 writes
						// nothing.
						if(localAcc.change>1 && localAcc.change!=0){
							iconCount.text = localAcc.change.ToString();
						}else if(localAcc.change==0 && localAcc.count>1){
							iconCount.text = localAcc.count.ToString();
						}
						accessorySprite.spriteName =localAcc.config.getLabel();
				}
				// The raw label from the string overload is applied last, so it wins over any
				// object source.
				if(localLabel!=string.Empty){
						accessorySprite.gameObject.SetActive (true);
						accessorySprite.spriteName = localLabel;
						setAccessoryFrameColor(localColor);
				}
		}
		public void OnClick()
		{
				if(onClick!=null)
						onClick(gameObject);
		}
		public void setAccessoryFrameColor(string color){
				// Colour strings "0" to "4" each pick a frame sprite; any other value leaves the
				// frame as it was.
				if(color=="0"){
						accessoryFrame.spriteName="tubiaodibianbai";				
				}
				if(color=="1"){
						accessoryFrame.spriteName="tubiaodibianlv";
				}
				if(color=="2"){
						accessoryFrame.spriteName="tubiaodibianlan";
				}
				if(color=="3"){
						accessoryFrame.spriteName="tubiaodibianzi";
				}
				if(color=="4"){
						accessoryFrame.spriteName="tubiaodibiancheng";
				}
		}
}
