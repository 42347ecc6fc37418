/*
 * Shows a range marker through the object's Projector: radius maps to its orthographic size,
 * visibility to its enabled flag, and colour to its material colour. Start applies m_radius once;
 * later changes go through setRadius.
 */
using UnityEngine;

public class RangeIndicator : MonoBehaviour
{
	public float m_radius = 128f;

	private void Start()
	{
		this.setRadius(this.m_radius);
	}

	private void Update()
	{
	}

	public void setRadius(float radius)
	{
		this.m_radius = radius;
		base.gameObject.GetComponent<Projector>().orthographicSize = this.m_radius;
	}

	public float getRadius()
	{
		return this.m_radius;
	}

	public void setVisible(bool visible)
	{
		base.gameObject.GetComponent<Projector>().enabled = visible;
	}

	public bool isVisible()
	{
		return base.gameObject.GetComponent<Projector>().enabled;
	}

	public void setColor(Color color)
	{
		base.gameObject.GetComponent<Projector>().material.color = color;
	}

	public Color getColor()
	{
		return base.gameObject.GetComponent<Projector>().material.color;
	}
}
