/*
 * Camp choice popup: Start requests the camps, and the callback writes each camp's prize into the
 * icon for its side and marks the highest in green. The three choose methods send the chosen side
 * to the server, then close the popup and run callback.
 */
using UnityEngine;

public class ChooseCampUI : PopFVUI
{
    public GameRoot.VVF callback;
    public AttributeIcon awardRongyao;
    public AttributeIcon awardZiyou;
    public AttributeIcon awardZhixu;



    protected override void Start()
    {
        base.Start();
        CampAction.viewCamps(viewCallback);
    }

    void viewCallback(Result result)
    {
        Debug.Log(result);
        // max starts at 0, so with prizes 100, 300 and 300 both 300s turn green, and if every
        // prize is 0 all three are green.
        int max = 0;
        foreach (Camp camp in result.objects)
        {
            if (camp.prize > max)
            {
                max = camp.prize;
            }
        }

        foreach (Camp camp in result.objects)
        {
            if (camp != null)
            {
                AttributeIcon att = null;
                if (camp.side == 0)
                {
                    att = awardRongyao;
                }
                else if (camp.side == 1)
                {
                    att = awardZhixu;
                }
                else if (camp.side == 2)
                {
                    att = awardZiyou;
                }
                att.setAmount(camp.prize);
                att.setAmountLabelColor(camp.prize == max ? Color.green : Color.white);
            }
        }
    }

    void chooseCallback(Result result)
    {
        removeUIWithoutTween();
        if (callback != null)
        {
            callback();
        }
    }

    public void chooseRongyao()
    {
        // The side is sent as a string: "" + 0 gives "0".
        PlayerAction.choseSide("" + 0, chooseCallback);
    }

    public void chooseZhixu()
    {
        PlayerAction.choseSide("" + 1, chooseCallback);
    }
    
    public void chooseZiyou()
    {
        PlayerAction.choseSide("" + 2, chooseCallback);
    }
    
}
