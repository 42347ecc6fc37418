/*
 * Animates a start-point marker, spinning a mark and a bobbing arrow each frame. setValid tints
 * the materials of every child renderer green or red through the "_NewColor" shader property.
 */
using UnityEngine;

/**
 * 战锤起点类
 **/ 
public class SiegeStartPoint : MonoBehaviour {
	public Transform arrow ;
	public Transform mark;
	
	private float markAngel ;

	private void Update() {
		float delta = Time.deltaTime;
		mark.Rotate(new Vector3(0f,delta * 50f,0f));
		arrow.Rotate(new Vector3(0f,delta * 180f,0f));
		// The arrow bobs 0.5 around height 1.9, so between 1.4 and 2.4, with one cycle about every
		// 1.05 s (2π/6).
		arrow.localPosition = new Vector3(0f,1.9f + Mathf.Sin(Time.timeSinceLevelLoad * 6f) * 0.5f,0f );
	}

	public void setValid(bool valid) {
		Color color ;
		if (valid) {
			color = new Color(0f,0.76f,0.38f);
		} else {
			color = new Color(0.76f,0f,0f);
		}
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in renderers) {
			Material[] aaa = renderer.materials;
			foreach (Material ma in aaa) {
				ma.SetColor("_NewColor",color);
			}
		}

	}
}
