/*
 * Plays a chest-opening sequence keyed to a timer that reset restarts. For six seconds the spin
 * speed, light intensity and a line sphere rise and fall. When blueprints are enabled, seven
 * frames burst outward and showChest gathers and shuffles the loot entries from the Result passed
 * to reset. showMechList presents one entry at a time as a mech under construction. Update
 * launches flying blueprint parts into it, updates the counter and critical banner, waits for a
 * click and then moves to the next entry. finishShow tears the sequence down and sets showOver,
 * which stops further steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChestDepot : MonoBehaviour
{
    public GameObject lineSphere;
    /// <summary>
    /// Seconds since reset. Once blueprints are shown it is clamped at 6, and every stage in Update
    /// is keyed to it.
    /// </summary>
    private float timer = 0f;
    /// <summary>
    /// Steps by 2 modulo the 7 frames, so parts launch from frames 0, 2, 4, 6, 1, 3, 5 and then
    /// repeat, visiting every frame.
    /// </summary>
    private int shootindex = 0;

    public Camera camera;
    public GameObject rotation;
    public GameObject cameraFrame;
    public Light pointLight;
    public GameObject platform;
    public ShowChestUI showChestUI;
    public ParticleSystem mechBuild;

    /// <summary>
    /// Degrees per second the camera frame yaws. 15 is the resting value that Update eases back to.
    /// </summary>
    private float cameraRotateSpeed = 15f;

    /// <summary>
    /// Y angle of the mech label: 380 is swung out, 335 faces the camera and 290 is turned away.
    /// Its alpha is derived from the distance to 335.
    /// </summary>
    private float labelRotation = 0f;

    /// <summary>
    /// blueprintPartAmount counts parts still to launch, and blueprintPArtAmountBase is that count
    /// before the crit multiplier. showBluePrintPartAmount counts parts already launched, and
    /// blueprintPartStep is the number of seconds between launches.
    /// </summary>
    private int blueprintPartAmount = 0;
    private int bluepringPartCritMultiple = 1;
    private int blueprintPArtAmountBase = 0;
    private int showBluePrintPartAmount = 0;
    private float blueprintPartStep = 0.15f;

    private List<BlueprintFrame> blueprintPartList;
    private BlueprintFrame blueprintPart;
    private float getBlueprintTimer = 0f;

    private bool chestShown = false;
    /// <summary>
    /// The shuffled loot entries. count is the index of the next entry showMechList reads.
    /// </summary>
    private List<DataObject> iconlist;
    private float labelTimer;
    private int count = 0;
    /// <summary>
    /// mechServletModel is only set for Mech loot. It is a hidden finished copy, revealed once
    /// every part has launched, while mechServlet is the copy being built.
    /// </summary>
    private MechServlet mechServletModel;
    private MechServlet mechServlet;
    private Transform[] mechParts;
    /// <summary>
    /// Set after the last part launches and cleared by onClick. While it is true, Update keeps the
    /// current entry on screen.
    /// </summary>
    private bool waitClick = false;

    private TweenScale amountTween;
    public bool showOver = false;

    private Result result;
    private GameObject[] bluePrintList;
    private bool showBluePrint = false;


    /// <summary>
    /// The build particles stay stopped until a mech entry completes.
    /// </summary>
    void Start()
    {
        mechBuild.Stop();
    }

    void Update()
    {
        // After showMechList sets the speed to 50, it climbs at 10/s to 70 while four or more
        // parts remain. Once fewer remain, it falls at 25/s back to 15.
        if (cameraRotateSpeed > 15f)
        {
            if (blueprintPartAmount < 4)
            {
                cameraRotateSpeed -= Time.deltaTime * 25f;
                if (cameraRotateSpeed < 15f)
                {
                    cameraRotateSpeed = 15f;
                }
            }
            else
            {
                cameraRotateSpeed += Time.deltaTime * 10f;
                if (cameraRotateSpeed > 70f)
                {
                    cameraRotateSpeed = 70f;
                }
            }
        }
        // showOver pins the speed at 10 whatever the code above computed.
        if (showOver)
        {
            cameraRotateSpeed = 10f;
        }
        cameraFrame.transform.rotation *= Quaternion.Euler(0f, -Time.deltaTime * cameraRotateSpeed, 0f);
        timer += Time.deltaTime;
        // Without blueprints, everything below stops after six seconds and only the camera keeps
        // turning.
        if (!showBluePrint && timer > 6f)
        {
            return;
        }
        if (timer > 6f)
        {
            timer = 6;
        }


        // t rises linearly from 0 to 1 over the first three seconds, then falls as sqrt(2 − t/3).
        // At 4.5 s, for example, t is about 0.71, and at 6 s it is 0. The spin speed therefore
        // runs from 1 to 6 and the light intensity from 1 to 8.
        float t = timer / 3f;
        if (t > 1)
        {
            t = Mathf.Sqrt(2 - t);
        }
        rotation.animation["Rotate360"].speed = 1 + t * 5;
        pointLight.intensity = t * 7f + 1f;

        // For the first 0.6 s the sphere grows from 0 to 0.7. From 2.7 s to 3 s it shrinks back
        // toward 0. Without blueprints it is held at 0.2 so it stays visible.
        if (t < 0.2f && timer <= 3f)
        {
            lineSphere.transform.localScale = Vector3.one * t * 3.5f;
        }
        if (t > 0.9f && timer <= 3f)
        {
            float scale = (1 - t) * 10 * 0.7f;
            if (scale < 0.2f && !showBluePrint)
            {
                scale = 0.2f;
            }
            lineSphere.transform.localScale = new Vector3(scale, scale, scale);
        }
        // The first frame past 3 s builds the seven frames, each holding a random picture from
        // blueprint1 to blueprint7. Later frames animate them.
        if (timer > 3f && showBluePrint)
        {
            if (bluePrintList == null)
            {
                bluePrintList = new GameObject[7];
                for (int i = 0; i < bluePrintList.Length; i++)
                {

                    bluePrintList[i] = ResourceManager.createGameObjectFromPrefab("BlueprintFrame");
                    GameObject pic = ResourceManager.createGameObjectFromPrefab("blueprint" + (UnityEngine.Random.Range(0, 7) + 1));
                    pic.transform.parent = bluePrintList[i].GetComponent<BlueprintFrame>().transform;
                    bluePrintList[i].GetComponent<BlueprintFrame>().model = pic;
                    bluePrintList[i].transform.position = lineSphere.transform.position;
                    // 360 / 7 is integer division, so the frames are spread 51 degrees apart.
                    bluePrintList[i].transform.rotation = Quaternion.Euler(0, i * (360 / bluePrintList.Length), 0f);
                }
            }
            else if (timer < 3.5)
            {

                // Each frame's particle starts once, and the frames are pushed outward at a speed
                // that falls to zero at 3.5 s. At 3.2 s, for example, the speed is 10 units per
                // second.
                foreach (GameObject o in bluePrintList)
                {
                    if (!o.GetComponent<BlueprintFrame>().particle.isPlaying)
                    {
                        o.GetComponent<BlueprintFrame>().particle.Play();
                    }
                    o.transform.position += o.transform.forward * (3.5f - timer) / 3f * 100f * Time.deltaTime;
                }
            }
            else if (timer > 5)
            {
                // Between 3.5 s and 5 s the frames rest. From 5 s to 5.5 s they get a second
                // outward push at (5.5 − timer)/3 × 200, about 33 units per second at 5 s. Because
                // the timer is clamped at 6, this branch then runs every frame.
                if (timer < 5.5)
                {
                    foreach (GameObject o in bluePrintList)
                    {
                        o.transform.position += o.transform.forward * (5.5f - timer) / 3f * 200f * Time.deltaTime;
                    }
                }
                //开启箱子
                if (!showOver)
                {
                    // showChest runs once per reset. Part emission only begins after showMechList
                    // has created mechServlet.
                    if (!chestShown)
                    {
                        showChest();
                    }
                    //打开兰图
                    else if (mechServlet != null)
                    {
                        getBlueprintTimer -= Time.deltaTime;



                        // While parts remain, one part is launched every blueprintPartStep
                        // seconds, 0.15 by default.
                        if (getBlueprintTimer < 0 && blueprintPartAmount > 0)
                        {
                            getBlueprintTimer = blueprintPartStep;
                            GameObject leave = bluePrintList[shootindex % bluePrintList.Length];
                            shootindex += 2;
                            GameObject BlueprintPrefab = null;
                            ResourceManager.tryFindPrefab("BlueprintFrame", out BlueprintPrefab);
                            blueprintPart = (Instantiate(BlueprintPrefab, leave.transform.position, Quaternion.identity) as GameObject).GetComponent<BlueprintFrame>();
                            // GetComponentsInChildren includes the model root, so a part may fly
                            // to the model's own origin.
                            blueprintPart.flyTarget = mechParts[UnityEngine.Random.Range(0, mechParts.Length)].position;
                            blueprintPart.particle.Play();
                            blueprintPart.stopMove = true;
                            blueprintPartList.Add(blueprintPart);
                            blueprintPartAmount--;
                            showBluePrintPartAmount++;
                            showChestUI.mechAmount.text = "×" + showBluePrintPartAmount;


                            // The counter grows with the number of parts launched: green at size
                            // 35 below 10, orange at 43 below 20, and yellow at 55 from 20 on.
                            if (showBluePrintPartAmount < 10)
                            {
                                showChestUI.mechAmount.color = Color.green;
                                showChestUI.mechAmount.fontSize = 35;
                            }
                            else if (showBluePrintPartAmount < 20)
                            {
                                showChestUI.mechAmount.color = new Color(1, 0.5f, 0f);
                                showChestUI.mechAmount.fontSize = 43;
                            }
                            else
                            {
                                showChestUI.mechAmount.color = Color.yellow;
                                showChestUI.mechAmount.fontSize = 55;
                            }

                            // After the last launch a click is required. For a Mech entry the
                            // hidden finished copy is shown, the counter text is replaced with the
                            // completed label, and the build particles restart from time 0.
                            if (blueprintPartAmount == 0)
                            {
                                waitClick = true;
                                showChestUI.clickWait.gameObject.SetActive(true);
                                if (mechServletModel != null)
                                {
                                    mechServletModel.gameObject.SetActive(true);
                                    mechServlet.completeBuildAnimation();
                                    showChestUI.mechAmount.text = StringConstants.BUILDED_COMPLELET;
                                    showChestUI.mechAmount.color = Color.yellow;
                                    showChestUI.mechAmount.fontSize = 35;

                                    mechBuild.time = 0f;
                                    mechBuild.Play();
                                }
                            }

                            // The banner appears once the launched count passes the base. With 30
                            // parts and a multiplier of 3, for example, the base is 10, so it
                            // appears on the 11th part; the activeSelf check keeps it from
                            // retriggering.
                            if (bluepringPartCritMultiple > 1 && showBluePrintPartAmount > blueprintPArtAmountBase && !showChestUI.critical.gameObject.activeSelf)
                            {
                                showChestUI.critical.gameObject.SetActive(true);
                                UITweener uiTween = showChestUI.critical.GetComponent<UITweener>();
                                uiTween.ResetToBeginning();
                                uiTween.PlayForward();
                                GameRoot.cameraSound.playAudio(GameRoot.cameraSound.skillCast, 2);
                            }

                            amountTween.ResetToBeginning();
                            amountTween.PlayForward();
                            GameRoot.cameraSound.playAudio(GameRoot.cameraSound.collectCrystal, 1);
                        }

                        // While parts remain or a click is awaited, the label swings in from 380
                        // to 335 at 120 degrees per second, and labelTimer is held at 1.
                        if (blueprintPartAmount > 0 || waitClick)
                        {
                            if (labelRotation > 335)
                            {
                                labelRotation -= 120f * Time.deltaTime;
                            }
                            labelTimer = 1f;
                        }
                        else if (!waitClick)
                        {
                            // After the click the label turns on to 290, which takes about 0.375
                            // s, while labelTimer counts down from 1. When it expires, labelTimer
                            // is set to 100 so showMechList runs only once. The next entry then
                            // resets labelTimer through the branch above, or finishShow ends the
                            // stage.
                            showChestUI.clickWait.gameObject.SetActive(false);
                            mechServlet.completeBuildAnimation();

                            labelTimer -= Time.deltaTime;

                            if (labelRotation > 290)
                            {
                                labelRotation -= 120f * Time.deltaTime;
                            }
                            else if (labelTimer < 0)
                            {
                                labelTimer = 100f;
                                showMechList();

                            }

                            // The parts are destroyed and the list replaced on every frame in this
                            // state, so the movement loop below has nothing to move.
                            if (blueprintPartList != null && blueprintPartList.Count > 0)
                            {
                                foreach (BlueprintFrame bp in blueprintPartList)
                                {
                                    if(bp!=null)
                                        Game79Spawner.Destroy(bp.gameObject);
                                }
                            }
                            blueprintPartList = new List<BlueprintFrame>();
                        }
                        showChestUI.mechBack.transform.localRotation = Quaternion.Euler(0f, labelRotation, 0f);
                        // Alpha is 1 at 335 and 0 at both 380 and 290. At 357.5, for example, it
                        // is 0.5.
                        showChestUI.mechBack.alpha = 1f - Mathf.Abs(labelRotation - 335f) / 45f;

                        foreach (BlueprintFrame blueprintPart in blueprintPartList)
                        {
                            if (blueprintPart != null)
                            {
                                // The speed is ten times the remaining distance, with a minimum of
                                // 1, so parts slow as they close in. At 2 units away a part moves
                                // 20 units per second.
                                float moveSpead = (blueprintPart.transform.position - blueprintPart.flyTarget).magnitude * 10f;
                                if (moveSpead < 1f)
                                {
                                    moveSpead = 1f;
                                }
                                blueprintPart.transform.position = Vector3.MoveTowards(blueprintPart.transform.position, blueprintPart.flyTarget, moveSpead * Time.deltaTime);
                                if (blueprintPart.transform.position == blueprintPart.flyTarget)
                                {
                                    // On arrival a part shrinks by 3 per second until its scale
                                    // reaches 0.4, and its particle stops.
                                    if (blueprintPart.transform.localScale.x > 0.4f)
                                    {
                                        blueprintPart.transform.localScale -= Vector3.one * Time.deltaTime * 3f;
                                    }
                                    blueprintPart.particle.Stop();
                                    blueprintPart.stopMove = true;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks the chest as shown and restarts the entry index. It clears any leftover parts, then
    /// gathers the material and mech loot from every LootResult in the stored result.
    /// </summary>
    void showChest()
    {
        chestShown = true;
        count = 0;
        Result finalResult = result;

        if (blueprintPartList != null && blueprintPartList.Count > 0)
        {
            foreach (BlueprintFrame bp in blueprintPartList)
            {
                if (bp != null)
                    Game79Spawner.Destroy(bp.gameObject);
            }
        }
        blueprintPartList = new List<BlueprintFrame>();

        this.iconlist = new List<DataObject>();
        for (int i = 0; i < finalResult.objects.Length; i++)
        {
            LootResult lootResult = finalResult.objects[i] as LootResult;
            if (lootResult != null)
            {
                if (lootResult.materialLootResult != null)
                {
                    for (int j = 0; j < lootResult.materialLootResult.Length; j++)
                    {
                        this.iconlist.Add(lootResult.materialLootResult[j]);
                    }
                }

                if (lootResult.mechLootResult != null)
                {
                    for (int j = 0; j < lootResult.mechLootResult.Length; j++)
                    {
                        this.iconlist.Add(lootResult.mechLootResult[j]);
                    }
                }
            }
        }
        if (this.iconlist.Count > 0)
        {
            List<DataObject> list2 = new List<DataObject>();
            // Each pass removes a uniformly random remaining entry, so the new list is a uniform
            // shuffle.
            while (this.iconlist.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, this.iconlist.Count);
                list2.Add(this.iconlist[index]);
                this.iconlist.RemoveAt(index);
            }
            this.iconlist = list2;
            // The first entry is shown one second later. With no loot entries nothing is
            // scheduled, mechServlet stays null and the emission stage never runs.
            InvokeRepeating("showMechList", 1f, 0f);
        }
    }

    /// <summary>
    /// Destroys both mech copies and hides the label. Setting showOver stops the Update stages and
    /// pins the camera speed. Pending invokes are cancelled.
    /// </summary>
    public void finishShow()
    {
        if (mechServlet != null)
        {
            Game79Spawner.Destroy(mechServlet.gameObject);
            mechServlet = null;
        }
        if (mechServletModel != null)
        {
            Game79Spawner.Destroy(mechServletModel.gameObject);
            mechServletModel = null;
        }
        showChestUI.mechBack.gameObject.SetActive(false);
        showOver = true;
        CancelInvoke();
    }


    public void showMechList()
    {
        // The loop reads the entry at count until it yields a prefab. When every entry has been
        // used, the show finishes instead.
        if (this.iconlist != null && this.iconlist.Count != 0 && this.iconlist.Count > this.count)
        {
            string prefab = null;
            string nameText = null;
            while (prefab == null && iconlist.Count > count)
            {
                Material79 material79 = this.iconlist[this.count] as Material79;
                // Materials of config type 4 get rarity 3 and all others get 2. The rarity sets
                // the name colour and the build animation; Mech entries keep 2.
                int rarityLevel = 2;
                if (material79 != null)
                {
                    if (material79.config.type == 4)
                    {
                        rarityLevel = 3;
                    }
                    prefab = material79.config.prefab + "_1";
                    nameText = StringConstants.getMechNameColor(rarityLevel) + material79.config.name + "[-]";
                    blueprintPartAmount = material79.count;
                    bluepringPartCritMultiple = material79.critMultiple;
                    // Integer division: 25 parts with a multiplier of 2 give a base of 12, so the
                    // critical banner appears from the 13th part.
                    blueprintPArtAmountBase = blueprintPartAmount / bluepringPartCritMultiple;

                    showChestUI.critical.text = bluepringPartCritMultiple + StringConstants.CHEST_TIP_MUTIPLY;
                    showChestUI.critical.gameObject.SetActive(false);

                    // The auto-convert tip is shown only for materials that have a mechComposeOf
                    // value.
                    if(material79.mechComposeOf!=null)
                    {
                        showChestUI.autoConvertTipLabel.gameObject.SetActive(true);
                    }
                    else
                    {
                        showChestUI.autoConvertTipLabel.gameObject.SetActive(false);
                    }
                }
                Mech mech = this.iconlist[this.count] as Mech;
                if (mech != null)
                {
                    prefab = mech.getMainBodyPrefabWithGeneration();
                    nameText = mech.name;
                    // A Mech entry always launches 20 parts with no multiplier, so its critical
                    // banner stays hidden.
                    blueprintPartAmount = 20;
                    bluepringPartCritMultiple = 1;
                    blueprintPArtAmountBase = 20;
                    showChestUI.critical.gameObject.SetActive(false);
                }
                // Any previous build copy is replaced and the counter restarts at 0. The new copy
                // sits 1 unit above the depot at 0.85 scale, with its model offset cut to a
                // quarter.
                if (prefab != null)
                {
                    if (mechServlet != null)
                    {
                        Game79Spawner.Destroy(mechServlet.gameObject);
                    }
                    showBluePrintPartAmount = 0;
                    mechServlet = ResourceManager.createGameObjectFromPrefab(prefab).GetComponent<MechServlet>();
                    mechServlet.transform.position = this.transform.position + new Vector3(0f, 1f, 0f);
                    mechServlet.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
                    mechServlet.m_model.transform.localPosition /= 4f;
                    mechServlet.startBuildingAnimation(rarityLevel, -1);

                    if (mechServletModel != null)
                    {
                        Game79Spawner.Destroy(mechServletModel.gameObject);
                        mechServletModel = null;
                    }


                    // The finished copy is slightly smaller at 0.8 and stays inactive until the
                    // last part launches.
                    if (mech != null)
                    {
                        mechServletModel = ResourceManager.createGameObjectFromPrefab(prefab).GetComponent<MechServlet>();
                        mechServletModel.transform.position = this.transform.position + new Vector3(0f, 1f, 0f);
                        mechServletModel.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        mechServletModel.m_model.transform.localPosition /= 4f;
                        mechServletModel.gameObject.SetActive(false);
                    }

                    // Every transform in the model becomes a possible landing target for the
                    // parts.
                    mechParts = mechServlet.m_model.GetComponentsInChildren<Transform>();

                    showChestUI.mechBack.gameObject.SetActive(true);
                    UIEventListener.Get(showChestUI.gameObject).onClick = onClick;
                    GameRoot.cameraSound.playAudio(GameRoot.cameraSound.mechBuild);
                    // 380 starts the label swing-in, and a camera speed of 50 triggers the
                    // speed-up and decay in Update.
                    labelRotation = 380;
                    cameraRotateSpeed = 50f;

                    showChestUI.mechName.text = nameText;
                    showChestUI.mechAmount.text = string.Empty;

                    amountTween = showChestUI.mechAmount.GetComponent<TweenScale>();
                    amountTween.ResetToBeginning();
                }
            }
            // Cancels any remaining invokes of showMechList. The next entry is reached through the
            // label timer in Update instead.
            if (this.iconlist.Count > this.count)
            {
                this.CancelInvoke();
            }


            this.count++;
        }
        else
        {
            this.finishShow();
        }
    }

    /// <summary>
    /// Releases the wait set after the last part, so Update can move on to the next entry.
    /// </summary>
    public void onClick(GameObject go)
    {
        waitClick = false;
    }

    /// <summary>
    /// Call this before each showing, with the loot Result. It restarts the timer, clears showOver
    /// and chestShown so showChest runs again, restores the spin speed and sphere scale, and
    /// destroys the old frames so they are rebuilt after 3 s.
    /// </summary>
    public void reset(bool showBluePrint, Result result)
    {
        timer = 0;
        showOver = false;
        ParticleSystem[] pses = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in pses)
        {
            // The build particles are excluded; they play only when a mech entry completes.
            if(ps!=mechBuild)
                ps.Play();
        }

        rotation.animation["Rotate360"].speed = 1f;

        lineSphere.transform.localScale = (new Vector3(1f,1f,1f));

        this.showBluePrint = showBluePrint;
        if (bluePrintList != null)
        {
            foreach (GameObject o in bluePrintList)
            {
                Game79Spawner.Destroy(o);
            }
        }
        bluePrintList = null;

        this.result = result;

        chestShown = false;
    }
}
