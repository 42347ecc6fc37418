/*
 * Shows one mech or soldier entry as a tappable unit in a depot. Start adds a 2x2x2 collider and a
 * tap gesture, spawns a shadow and lowers the model. init stores the entry, its home position and
 * a tap callback. Update watches the entry's selected flag: selection moves the unit 2 units
 * toward -z, and while moving it plays a run action. At rest it idles, and a selection particle
 * plays only while the unit is selected.
 */
using UnityEngine;
using System;
using TouchScript.Gestures;

public class DepotServlet : MonoBehaviour {

	/// <summary>
	/// Set by init; onTapped calls it with this game object, so a tap before init has no callback
	/// to call.
	/// </summary>
	private GameRoot.VOF onTappedCallBack;

	//已经上阵的机器
	private UnitServlet unitServlet;

	//选中效果
	private ParticleSystem selectParticle;

	//目标位置
	private Vector3 targetPosition;

	//选中状态记录
	private bool currentSelected;
	//本来位置
	private Vector3 position;


	public Mech mech;

	public SoldierConfig soldierConfig;

	// Use this for initialization
	private void Start () {
		//添加碰撞
		BoxCollider bc = GetComponent<BoxCollider>();
		if(bc == null){
			bc = gameObject.AddComponent<BoxCollider>();
		}
		bc.size = new Vector3(2, 2, 2);
		// Raising the center by half the height puts the box on the origin, spanning y 0 to 2,
		// instead of straddling it.
		bc.center = new Vector3(0,bc.size.y/2,0);

		//添加点击组件
		TapGesture tg = GetComponent<TapGesture>();
		if(tg == null){
			tg = gameObject.AddComponent<TapGesture>();
		}
		tg.Tapped += onTapped;

		//初始化相关组件
		unitServlet = GetComponent<UnitServlet>();

		//创建并显示阴影
		if(unitServlet.shadowRadius > 0){
			GameObject shadowPrefab;
			ResourceManager.tryFindPrefab("Shadow", out shadowPrefab);
			GameObject shadow = Game79Spawner.Spawn(shadowPrefab, false);

			//显示阴影到机器动作层
			shadow.transform.parent = transform;
			// Placement scales with the shadow radius: a radius of 1 gives a z offset of 0.2 and a
			// scale of 2.3.
			shadow.transform.localPosition = new Vector3(0, 0.05f, unitServlet.shadowRadius * 0.2f);
			shadow.transform.localEulerAngles = new Vector3(90, 0, 0);
			shadow.transform.localScale = Vector3.one * unitServlet.shadowRadius * 2.3f;
		}

		//设置机器合适的高度
		unitServlet.m_model.transform.localPosition = new Vector3(unitServlet.m_model.transform.localPosition.x, unitServlet.m_model.transform.localPosition.y/3, unitServlet.m_model.transform.localPosition.z);
	}
				
	// Update is called once per frame
	void Update () {

		//选中状态发生变化时，刷新一次
		if((mech!=null && mech.selected != currentSelected) || (soldierConfig!=null && soldierConfig.selected != currentSelected)){
			// When both entries are set, mech wins; when both are null, the check above is false
			// and nothing here runs.
			currentSelected = mech != null ? mech.selected : soldierConfig.selected;
			refresh();
		}

		//如果当前位置不等于目标位置
		if(transform.localPosition != targetPosition){

			// This moves 4 units per second, so the 2-unit selection step takes about half a
			// second.
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPosition, 4 * Time.deltaTime);

			unitServlet.unitActionRun(targetPosition.z <= transform.localPosition.z);

		}else{
			if(currentSelected){

				unitServlet.unitActionIdle();

				//加载并选中该机器的时候开启相关的特效
				if(selectParticle == null){
					GameObject selectParticlePrefab;
					// The particle is made once, on the first selected arrival, and reused after
					// that.
					ResourceManager.tryFindPrefab(mech == null ? "SelectSoldier" : "SelectMech", out selectParticlePrefab);
					selectParticle = (Instantiate(selectParticlePrefab) as GameObject).GetComponent<ParticleSystem>();
					selectParticle.transform.parent = transform;
					selectParticle.transform.localPosition = Vector3.zero;
				}

				if(selectParticle.isStopped){
					selectParticle.Play();
				}

			}else{
				unitServlet.unitActionIdle();

				//取消该选中的时候，关闭特效播放
				if(selectParticle != null && selectParticle.isPlaying){
					// Clear comes before Stop so that particles already emitted vanish at once.
					selectParticle.Clear();
					selectParticle.Stop();
				}
			}
		}
	}

	//刷新
	private void refresh(){
		//当前本应该选中的时候
		if(currentSelected){
			// For a home position of (1,0,5), the selected target is (1,0,3).
			targetPosition = position + new Vector3(0, 0, -2f);
		}else{
			targetPosition = position;
		}
	}

	//初始化
	public void init(Mech mech, Vector3 position, GameRoot.VOF onTapped){
		this.mech = mech;
		this.position = position;
		//设置加载的位置
		transform.localPosition = position;
		//设置朝向
		transform.localRotation = Quaternion.Euler(0, 180, 0);
		//默认的点击事件
		this.onTappedCallBack = onTapped;

		// currentSelected keeps its prior value here, false on a new component, so a selected
		// entry is caught by Update on its next frame.
		refresh();
	}

	//初始化
	public void init(SoldierConfig soldierConfig, Vector3 position, GameRoot.VOF onTapped){
		this.soldierConfig = soldierConfig;
		this.position = position;
		//设置加载的位置
		transform.localPosition = position;
		//设置朝向
		transform.localRotation = Quaternion.Euler(0, 180, 0);
		//默认的点击事件
		this.onTappedCallBack = onTapped;

		refresh();
	}

	//点击
	public void onTapped(object sender, EventArgs e){
		this.onTappedCallBack(gameObject);
	}

}
