/*
 * Plays a name-change animation as a step machine driven by Update, with stepCounter reset at each
 * step. startChange shows the old name at alpha 0, flattens the backing sprite and moves to step
 * 1, which passes straight to step 2 in the same frame. Step 2 waits 1 s, fades the label in at 2
 * per second, opens the backing and plays the label tween at 1.5 s. Step 3 swaps in the new name
 * with particles after 0.25 s. Step 4 fades out after 1 s and closes the backing. Step 5
 * deactivates the object 1 s later.
 */
using UnityEngine;

public class NameChangeEffect : MonoBehaviour
{
    private float stepCounter;

    private int step;

    public UITweener labelTweener;
    public UILabel label;
    public UISprite back;
    public UITweener backTweener;

    private string newName;
    private string oldName;

    public ParticleSystem particle;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(step == 1)
        {
            nextStep();
        }
        if (step == 2)
        {
            if (stepCounter > 1f && label.alpha < 1)
            {
                // A y scale of 0 means the backing has not opened yet, so the forward tween is
                // started only once.
                if (back.transform.localScale.y == 0)
                {
                    backTweener.PlayForward();
                }
                label.alpha += Time.deltaTime * 2f;
            }
            if (stepCounter > 1.5f)
            {
                labelTweener.ResetToBeginning();
                labelTweener.PlayForward();
                nextStep();
            }	
        }
        else if (step == 3)
        {
            if(stepCounter > 0.25f)
            {
                label.text = newName;
                particle.Play();
                nextStep();
            }
        }
        else if (step == 4)
        {
            if (stepCounter > 1f)
            {
                label.alpha -= Time.deltaTime * 2f;
                if (label.alpha <= 0)
                {
                    backTweener.PlayReverse();
                    nextStep();
                }
            }
        }
        else if (step == 5)
        {
            if (stepCounter > 1f)
            {
                over();
            }
        }
        // The counter advances after the step checks, so a step's first frame always sees 0.
        stepCounter += Time.deltaTime;
    }

    private void over()
    {
        step = 0;
        this.gameObject.SetActive(false);
    }


    private void nextStep()
    {
        step++;
        stepCounter = 0;
    }

    public void startChange(string oldName, string newName)
    {
        this.oldName = oldName;
        this.newName = newName;
        this.gameObject.SetActive(true);

        step = 0;

       this.back.transform.localScale = new Vector3(1, 0, 1);
       this.backTweener.enabled = false;
       label.text = oldName;
       this.label.alpha = 0;

       this.nextStep();

    }



}
