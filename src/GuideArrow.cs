/*
 * Restarts the arrow and circle particle effects at a given UI point and picks the arrow's
 * rotation from the quadrant the point lies in. It also keeps the circle animating while the game
 * is paused.
 */
using UnityEngine;

public class GuideArrow : MonoBehaviour
{
	public ParticleSystem arrow;
	public ParticleSystem circle;
	
    public GuideArrow()
    {
    }

	public void Update()
	{
		// Paused time stops particles, so the circle is stepped by real time by hand.
		if(Time.timeScale == 0)
		{
			if(circle==null)
				circle = particleSystem;
			circle.Simulate(RealTime.deltaTime,true,false);
		}
	}

	public void init(Vector2 pos)
	{
		arrow.Clear();
		arrow.Play();
		particleSystem.Clear();
		particleSystem.Play();
		transform.localPosition = pos;
		float start = 0;
		float end = 0;
		if(pos.x > 0){
			if(pos.y <= 0){
				start = -45;
				end = 45;
			}else{
				start = 45;
				end = -45;
			}
		}else{
			if(pos.y <= 0){
				start = -135;
				end = 135;
			}else{
				start = 135;
				end = 225;
			}
		}
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, start);
		arrow.startRotation = end * Mathf.Deg2Rad;
	}

	public void onUIFrame(float interval)
	{
	}
}
