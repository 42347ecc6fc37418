/*
 * Lays out the interior of one solar system. init turns the Solar's planets, the star itself and
 * an added space station into spawned servlets, and reset also places jump gates toward
 * neighbouring solars, orbit lines and ship models. For the player's current solar, reset adds
 * cargo ships and marks rebel-held planets. Update writes the system's position into each planet
 * material's _SunPos and eases the camera toward a focus point, which focusNextRebelPlanet and
 * focusNextCargoship set by cycling through rebel planets or cargo ships. Planets, Lines and
 * cargoShips are only filled by reset, so it must run before the focus methods and
 * getAvailableCargoship.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stellar system. 恒星系主星下的行星。行星，中转站，空间站 等位置分布等
/// </summary>
public class StellarSystem : MonoBehaviour
{

    public List<PlanetServlet> Planets;
    public List<CargoShipServlet> cargoShips; //运输船

    /// <summary>
    /// Holds one entry per planet that received an orbit line; setAlpha recolours all of them.
    /// </summary>
    List<LineRenderer> Lines; //planet rotation line
    /// <summary>
    /// Sets the vertex count of each orbit line. With 90 vertices, the angle step in reset is 2
    /// degrees.
    /// </summary>
    int lineNumber = 90;
    int sunPosRef;

    Solar solar;

    public List<GameObject> gates; //jumpgate go, size=solar.solarlist.coutn

    Vector3 targetPosition;
 
    PlanetServlet currentFocusPlanet;
    CargoShipServlet currentFocusCargoship;
    bool focus;

    void Start()
    {

    }

    void Awake()
    {
        // The shader property ID is looked up once here so that Update can set _SunPos without a
        // string lookup.
        sunPosRef = Shader.PropertyToID("_SunPos");
    }

    void Update()
    {
        if (Planets != null)
        {
            for (int i = 0; i < Planets.Count; i++)
            {
                Renderer[] renders = Planets[i].GetComponentsInChildren<Renderer>();

                for (int j = 0; j < renders.Length; j++)
                {
                    // This writes to sharedMaterial, so every renderer that uses the same material
                    // receives this system's position.
                    renders[j].sharedMaterial.SetVector(sunPosRef, transform.position);
                }
            }

            if (focus)
            {
                // The camera moves one step per frame through Util.pushTo, and focus clears only
                // when its position equals targetPosition exactly.
                Universe.getInstance().cameraTr.localPosition = Util.pushTo(Universe.getInstance().cameraTr.localPosition, targetPosition, 5, 0.01f);

                if (Universe.getInstance().cameraTr.localPosition == targetPosition)
                    focus = false;
            }
        }
    }

    /// <summary>
    /// 恒星系布局信息
    /// </summary>
    /// <param name="solar"></param>
    public void init(Solar solar)
    {
        this.solar = solar;

        // Copying the list leaves solar.planetList unchanged while the star and the station are
        // appended.
        List<Star> list = new List<Star>(solar.planetList);
        list.Add(solar); //主星
        // The station is an extra Planet with radius 3.5 and rotation 120, so it sits at about
        // (3.03, 0, -1.75) in local space.
        Planet p = new Planet();
        p.prefab = "SpaceStation1";
        p.radius = 3.5f;
        p.rotation = 120;
        list.Add(p);

        reset(list);
    }

    public void reset(List<Star> list)
    {
        if (solar.solarList.Count > 0)
        {
            gates = new List<GameObject>();
            foreach (Solar item in solar.solarList)
            {
                GameObject gate = ResourceManager.createGameObjectFromPrefab("Jumpgate");
                GateServlet gateServlet = gate.AddComponent<GateServlet>();

                gateServlet.init(item);
                gate.transform.parent = transform;
                //计算位置
                Vector3 gatePos = item.position - solar.position;
                gatePos.z = gatePos.y;
                gatePos.y = 0;
                gate.transform.localPosition = gatePos.normalized * 7;
                // Turns the gate to face the system centre.
                gate.transform.LookAt(transform.position);

                gates.Add(gate);
            }
        }

        Planets = new List<PlanetServlet>();
        Lines = new List<LineRenderer>();

        
        foreach (Star item in list)
        {
            GameObject target;
            // A star whose prefab is not found gets no servlet, position or orbit line.
            if (ResourceManager.tryFindPrefab(item.prefab, out target))
            {
                GameObject go = Game79Spawner.Spawn(target, false);
                go.transform.parent = transform;
              
                    StarServlet servlet;
               
                    // Solar is tested before Planet, and anything else gets a plain StarServlet.
                    // Only planets, including the station, are added to Planets, and each starts
                    // with campaign off.
                    if (item is Solar)
                    {
                        servlet = go.AddComponent<SolarServlet>();
                    }
                    else if (item is Planet)
                    {
                        servlet = go.AddComponent<PlanetServlet>();
  
                        servlet.transform.localScale = Vector3.one;
                        Planets.Add(servlet as PlanetServlet);
                        (servlet as PlanetServlet).setCampaign(false);
                    }
                    else
                    {
                        servlet = go.AddComponent<StarServlet>();
                    }
                    servlet.init(item);
                    Planet planet = item as Planet;
                    // Non-planets, such as the star, stay at the centre.
                    go.transform.localPosition = Vector3.zero;

                    if (planet != null)
                    {
                        // A planet is placed radius units along forward, rotated by rotation
                        // degrees around y.
                        go.transform.localPosition = Quaternion.Euler(new Vector3(0, planet.rotation, 0)) * Vector3.forward * planet.radius;

                        GameObject targetline;
                        if (ResourceManager.tryFindPrefab("Line", out targetline))
                        {
                            GameObject line = Game79Spawner.Spawn(targetline, false);
                            line.transform.parent = transform;
                            line.transform.localPosition = Vector3.zero;
                            LineRenderer lineRenderer = (LineRenderer)line.gameObject.GetComponent("LineRenderer");

                            lineRenderer.useWorldSpace=false;
                            lineRenderer.SetVertexCount(lineNumber);
                            Lines.Add(lineRenderer);

                            for (int i = 0; i < lineNumber; i++)
                            {
                                // The angle uses integer arithmetic: i * 180 / 90 gives 2i
                                // degrees. The 90 vertices therefore run from 0 to 178 degrees,
                                // rotating the planet's position, raised by 0.1, about the centre.
                                lineRenderer.SetPosition(i, Quaternion.Euler(new Vector3(0, i * (360 / 2) / lineNumber, 0)) * (go.transform.localPosition + new Vector3(0, 0.1f, 0)));
                            }
                        }
                    }
            }

        }

        //飞行船 个人飞行器，运输船
        string[] prefabs = { "PlayerShip_Aoding", "PlayerShip_Zuie", "PlayerShip_Xianquzhe" };

        if (solar.spaceCraftList != null)
        {
            for (int i = 0; i < solar.spaceCraftList.Length; i++)
            {
                SpaceCraft item = solar.spaceCraftList[i];
                // Each ship model uses one of the three prefabs, chosen from Random.value. It is
                // placed at a random spot within plus or minus 5 on x and z, 0.5 to 1.5 units up,
                // with a random heading.
                GameObject go = ResourceManager.createGameObjectFromPrefab(prefabs[(int)(Random.value * 3)]);
                go.transform.parent=transform;
                go.transform.localPosition = new Vector3(Random.value * 10 - 5, Random.value * 1f + 0.5f, Random.value * 10 - 5);
                go.transform.localRotation = Quaternion.Euler(0, Random.value * 360, 0);
                PlayerShipServlet playerShipServlet = go.GetComponent<PlayerShipServlet>();
                playerShipServlet.init(item, this);
            }
        }

        // Cargo ships and rebel markers come from the current player's data, so they appear only
        // in the solar the player is in.
        if (Universe.getInstance().currentPlayerSolarID == solar.getId())
        {
            //下面是运载船
            if (DataStore.currentPlayer.starWarData.cargoShips != null)
            {
                cargoShips = new List<CargoShipServlet>();
                foreach (CargoShip it in DataStore.currentPlayer.starWarData.cargoShips)
                {
                    Planet startPlanet = null;
                    Planet targetPlanet = null;
                    // Labels are matched against every planet in list, including the station. If
                    // several planets match, the later one overrides the earlier.
                    foreach (Star item in list) //计算位置
                    {
                        if (item is Planet)
                        {
                            if ((item as Planet).label == it.startPlanetLabel)
                            {
                                startPlanet = item as Planet;
                            }

                            if ((item as Planet).label == it.targetPlanetLabel)
                            {
                                targetPlanet = item as Planet;
                            }
                        }
                    }
                     
                    // A ship whose start or target label matches no planet is skipped. Its
                    // endpoints use the same angle and radius formula as the planet layout.
                    if (startPlanet != null && targetPlanet != null)
                    {
                        Vector3 startPos = Quaternion.Euler(new Vector3(0, startPlanet.rotation, 0)) * Vector3.forward * startPlanet.radius;
                        Vector3 endPos = Quaternion.Euler(new Vector3(0, targetPlanet.rotation, 0)) * Vector3.forward * targetPlanet.radius;
                        GameObject go = ResourceManager.createGameObjectFromPrefab("CargoShip");
                        go.transform.parent=transform;
                        CargoShipServlet cargoShipServlet= go.GetComponent<CargoShipServlet>();
                        cargoShipServlet.init(it, startPos, endPos);
                        cargoShips.Add(cargoShipServlet );
                    }
                }
            }
            //玩家星球，叛军占领的
            if (DataStore.currentPlayer.starWarData.planetRebelsLabel != null)
            {
                // Each rebel label turns on campaign for every planet servlet with that label.
                foreach (string ll in DataStore.currentPlayer.starWarData.planetRebelsLabel)
                {
                    foreach (PlanetServlet planet in Planets)
                    {
                        if ((planet.star as Planet).label == ll)
                            planet.setCampaign(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 下一个叛军的行星 焦点
    /// </summary>
    public void focusNextRebelPlanet()
    {
        // With nothing focused yet, the scan keeps the last planet that has a campaign, not the
        // first. If no planet has one, nothing is focused.
        if (currentFocusPlanet == null)
        {
            foreach (PlanetServlet planet in Planets)
            {
                if (planet.hasCampaign)
                {
                    currentFocusPlanet = planet;
                }

            }
        }
        else
        {
            // Otherwise the method finds the current planet's index, steps one past it and walks
            // forward with wrap-around until it reaches a planet with a campaign. For example,
            // with planets A, B and C where A and C have campaigns and C is focused, i becomes 3,
            // wraps to 0, and A is chosen.
            int i = 0;
            for (; i < Planets.Count; i++)
            {
                PlanetServlet planet = Planets[i];
                if (planet == currentFocusPlanet)
                    break;

            }
            i++;
            if (i >= Planets.Count)
            {
                i = 0;
            }
            var servlet = Planets[i];
            while (!servlet.hasCampaign)
            {
                i++;
                if (i == Planets.Count)
                {
                    i = 0;
                }

                servlet = Planets[i];
            }

            currentFocusPlanet = servlet;
        }

        if (currentFocusPlanet != null)
        {
            // The target is the system's local position plus the focused planet's world offset
            // from the system, pulled back 7 on z.
            targetPosition = this.transform.localPosition + (currentFocusPlanet.transform.position - transform.position) + new Vector3(0, 0, -7);
            focus = true;
        }
    }

    public int getAvailableCargoship()
    {
        // Returns the number of ships created by reset for the current player's solar.
        return cargoShips.Count;
    }

    public int getAvailableRebel()
    {
        // Counts the rebel labels in the player's data, not the planets that matched them.
        if( DataStore.currentPlayer.starWarData.planetRebelsLabel!=null)
            return DataStore.currentPlayer.starWarData.planetRebelsLabel.Length;
        return 0;
    }

  

    /// <summary>
    /// 下一个运载船的位置  focus
    /// </summary>
    public void focusNextCargoship()
    {

        if (currentFocusCargoship == null)
        {

            if (cargoShips.Count > 0)
            {
                // The first call focuses the first ship; if the list is empty, focus stays
                // unchanged.
                currentFocusCargoship = cargoShips[0];
            }
        }

        else
        {
            // Later calls step to the ship after the current one and wrap to index 0 after the
            // last. With three ships, focus goes 0, 1, 2, 0.
            int i = 0;
            for (; i < cargoShips.Count; i++)
            {
                CargoShipServlet ship = cargoShips[i];
                if (ship == currentFocusCargoship)
                    break;
            }
            i++;

            if (i == cargoShips.Count)
            {
                i = 0;
            }

            currentFocusCargoship = cargoShips[i];
        }


        if (currentFocusCargoship != null)
        {
            // Uses the same framing as for planets: the ship's offset from the system, pulled back
            // 7 on z.
            targetPosition = this.transform.localPosition + (currentFocusCargoship.transform.position - transform.position) + new Vector3(0, 0, -7);
            focus = true;
        }
    }

    /// <param name="a"></param>
    public void setAlpha(float a)
    {
        //行星轨道线

        if (Lines != null) 
            for (int i = 0; i < Lines.Count; i++)
            {
                // Each orbit line fades from alpha a at its start to fully transparent at its end,
                // using one fixed colour.
                Lines[i].SetColors(new Color(0x11 / 255f, 0xa8 / 255f, 0xe7 / 255f, a), new Color(0x11 / 255f, 0xa8 / 255f, 0xe7 / 255f, 0));
            }

        //恒星系圆圈贴图
        MeshRenderer meshRenderer = GetComponentInChildren<MeshRenderer>();
        // Only the first MeshRenderer found under the system is faded, and its alpha is capped at
        // 40 percent of a, so a = 1 gives 0.4. Using material rather than sharedMaterial gives
        // this renderer its own material instance.
        if (meshRenderer != null)
        {
            Color color = meshRenderer.material.color;
            color.a = a * 0.4f;
            meshRenderer.material.color = color;
        }
    }
}
