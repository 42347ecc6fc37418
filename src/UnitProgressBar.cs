/*
 * A progress bar on a quad mesh that copies the camera's rotation each frame and shows a fraction
 * through the same UV window as the health bar. Its visibility is set directly by showBar, with no
 * timer.
 */
using UnityEngine;

public class UnitProgressBar : MonoBehaviour
{
	bool m_inited = false;
	Transform m_trans = null;
	Mesh m_mesh = null;
	Transform m_camera_trans = null;
	Vector2[] m_UVs;


	public void setPercent(float percent,bool instant = false)
	{
		// Percent 1 shows U 0.001 to 0.499, and percent 0.25 shows 0.376 to 0.874.
		float _left = (1 - percent) / 2 + 0.001f;
		float _right = 0.5f + (1 - percent) / 2 - 0.001f;
		if (m_UVs == null)
			m_UVs = new Vector2[4];
		m_UVs[0] = new Vector2(_left, 0);
		m_UVs[3] = new Vector2(_left, 1);
		m_UVs[1] = new Vector2(_right, 1);
		m_UVs[2] = new Vector2(_right, 0);
		
		if (m_mesh != null)
		{
			m_mesh.uv = m_UVs;
		}
	}
	
	void init()
	{
		// 需要确保主角色已经创建好...
		if(GameRoot.mainCamera)
			m_camera_trans = GameRoot.mainCamera.transform;
		
		m_trans = transform;
		m_mesh = GetComponent<MeshFilter>().mesh;
		
		m_UVs = new Vector2[4];
		
		// Resets the bar to full, replacing any UVs set before Start.
		setPercent(1, false);

		m_inited = true;
	}

	public void showBar(bool show){

		renderer.enabled = show;
	}

	void Start()
	{
		init();  
	}
	
	void Update()
	{
		if (m_inited == false)
		{
			Debug.Log("need init before use");
			return;
		}
		
		if (m_camera_trans)
		{
			Vector3 _tmp = new Vector3(m_camera_trans.eulerAngles.x, m_camera_trans.eulerAngles.y, m_camera_trans.eulerAngles.z);
			m_trans.eulerAngles = _tmp;
		}
	}
	public void resetPosAndScaleH(Vector3 pos,float scaleH = 1){
		if (m_trans == null)
			m_trans = transform;
		
		m_trans.localPosition = pos;
		// The height is fixed at 0.3, and only the width scales from the shared original width.
		m_trans.localScale = new Vector3(GameConstants.HP_BAR_SCALE_ORIGINAL_H * scaleH, 0.3f, 1);
	}
}
