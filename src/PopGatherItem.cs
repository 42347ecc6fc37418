/*
 * Spawns a floating gain label for a collected resource; the label drifts upward, slows to a stop
 * and then removes itself.
 */
using System;
using UnityEngine;

public class PopGatherItem : MonoBehaviour
{
    public UILabel amountLabel;

    [HideInInspector]
    public PlayerAttribute attr;
    private float speed = 70;
    private float alpha = 1f;

    public static PopGatherItem CreatePopGatherItem(float amount, PlayerAttribute attr, GameObject parent = null)
    {
        // Crystal, gas and experience each have their own icon prefab; any other attribute uses
        // the generic one.
        String gatherPrefab = 
            attr == PlayerAttribute.CRYSTAL ? "GatherCrystalIcon" :
            attr == PlayerAttribute.GAS ?     "GatherGasIcon" : 
            attr == PlayerAttribute.EXP ?     "GatherExpIcon" : "GatherIcon";
        if (gatherPrefab != null)
        {
            PopGatherItem popGatherItem = UIUtil.createComponentUI(gatherPrefab, parent, false, true, "PopGatherItem") as PopGatherItem;
            popGatherItem.attr = attr;
            // Only experience gains are labelled with an "EXP" prefix; other resources show just
            // the signed amount.
            if (attr == PlayerAttribute.EXP)
            {
                popGatherItem.amountLabel.text = "EXP +" + amount;
            }
            else
            {
                popGatherItem.amountLabel.text = "+" + amount;
            }
            
            return popGatherItem;
        }

        return null;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The rising speed starts at 70 and drops by 35 per second, so the label climbs for 2
        // seconds, about 70 units in all. Alpha then falls by 1.5 per second for about 0.67
        // seconds before the object is destroyed.
        if (speed > 0)
        {
            speed -= Time.deltaTime * 35;
            if (speed <= 0)
            {
                speed = 0;
            }
            transform.localPosition += Vector3.up * speed * Time.deltaTime;
        }
        else if (alpha > 0)
        {
            alpha -= Time.deltaTime * 1.5f;
            if (alpha < 0)
            {
                alpha = 0;
            }
        }
        else
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
