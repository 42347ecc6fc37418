/*
 * A health bar on a quad mesh that copies the camera's rotation each frame; its UVs select a
 * window of the texture to show the filled fraction. Start sets up the mesh and the camera
 * transform. showHPBar makes the bar visible for a while, and Update hides it again when that time
 * runs out.
 */
using UnityEngine;

public class UnitHPBar : MonoBehaviour
{
	bool m_inited = false;
	Transform m_trans = null;
	Mesh m_mesh = null;
	Transform m_camera_trans = null;
	Vector2[] m_UVs;

	bool _showForever = false;
	float _showTimer = 0;
	public void setPercent(float percent,bool instant = false)
	{
		// The UV window is half the texture wide and slides right as percent falls: 1 gives U
		// 0.001 to 0.499, 0.5 gives 0.251 to 0.749 and 0 gives 0.501 to 0.999.
		float _left = (1 - percent) / 2 + 0.001f;
		float _right = 0.5f + (1 - percent) / 2 - 0.001f;
		if (m_UVs == null)
			m_UVs = new Vector2[4];
		
		m_UVs[0] = new Vector2(_left, 0);
		m_UVs[3] = new Vector2(_left, 1);
		m_UVs[1] = new Vector2(_right, 1);
		m_UVs[2] = new Vector2(_right, 0);
		
		// Before Start the UVs are only stored; init then calls setPercent(1), which overwrites
		// any earlier value.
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
		
		setPercent(1, false);
		
		if(!_showForever)
			renderer.enabled = false;

		m_inited = true;
	}

	public void showHPBar(float duration = 2){
		_showTimer = duration;
		// If the bar is already visible, only its timer is refreshed.
		if(renderer.enabled)
			return;
		renderer.enabled = true;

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

		if(_showTimer > 0){
			_showTimer -= Time.deltaTime;
			if(_showTimer <= 0){
				_showTimer = 0;
				renderer.enabled = false;
			}
		}
	}
	public void resetPosAndScaleH(Vector3 pos,float scaleH = 1){
		if (m_trans == null)
			m_trans = transform;
		
		m_trans.localPosition = pos;
		// The height is fixed at 0.2, and only the width scales from the shared original width.
		m_trans.localScale = new Vector3(GameConstants.HP_BAR_SCALE_ORIGINAL_H * scaleH, 0.2f, 1);
	}
}
