using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The look of a unit (mech, soldier, building, drone, SCV): its model and animation, fire points,
/// effects and sounds, its idle poses, colours, layer and build effect, and where it shows on the
/// UI. The data fields are set in the unit's prefab; the battle and manor servlets read them and
/// drive the actions.
/// </summary>
public class UnitServlet : MonoBehaviour {

	/// <summary>
	/// Seconds between two idle poses.
	/// </summary>
	private const float POSE_INTERVAL = 10f;
	/// <summary>
	/// Seconds of each half of the flash that ends the build effect (steps 2 and 3).
	/// </summary>
	private const float BUILD_FLASH_TIME = 0.5f;
	/// <summary>
	/// Grade colours by index, the same as StringConstants.getMechNameColor: white, green, cyan,
	/// purple, orange, red.
	/// </summary>
	private static readonly Color[] GRADE_COLORS = new Color[] {
		new Color(1f, 1f, 1f),
		new Color(0f, 1f, 0f),
		new Color(0f, 1f, 1f),
		new Color(1f, 0x0f / 255f, 1f),
		new Color(1f, 0x8f / 255f, 0f),
		new Color(1f, 0f, 0f)
	};

	public GameObject m_model;
	public float audioVolumn = 1f;

	#region battle
	public Transform m_firePoint;
	// spare fire points, one for each drone of a carrier
	public Transform[] m_firePointList;
	public Transform m_turretTransform;
	public GameObject m_bullet;
	public GameObject m_hitEffect;
	public GameObject m_deadEffect;
	public AudioClip m_deadAudioClip;
	public AudioClip m_selectAudio;
	/// <summary>
	/// Type name of the battle component BattleManager.createAccessory adds to this unit.
	/// </summary>
	public string battleServlet = "BattleAccessoryServlet";
	/// <summary>
	/// Bullets fired per attack; above 0 the damage of one attack is multiplied by it.
	/// </summary>
	public int countPerAttack;
	/// <summary>
	/// Length of the HP bar in HP_BAR_TOTAL_WIDTH units; 0 shows no bar. A prefab that does not set
	/// it shows a bar of the full width.
	/// </summary>
	public float HPBarLength = 1f;
	public float shadowRadius;
	public Animation m_animation;
	/// <summary>
	/// The unit turns toward its target only once the angle to it is larger than this.
	/// </summary>
	public float turnMinAngle;
	public float shieldY;
	public float height;
	public float radius;
	#endregion

	#region poses
	/// <summary>
	/// currentPose is an index into poseList.
	/// </summary>
	public string[] poseList;
	[HideInInspector]
	public int currentPose;
	[HideInInspector]
	public float nextPoseTime;
	/// <summary>
	/// 0 when no build effect runs; 1 while the model is being built, 2 and 3 for the flash that
	/// ends it (the finished model shows from step 3 on).
	/// </summary>
	[HideInInspector]
	public int buildingAnimationStep;
	[HideInInspector]
	public bool playingPose;
	#endregion

	private UnitServlet[] subServlets;
	private Vector3 orgScale;
	private Dictionary<Renderer, Material[]> orgMaterials = new Dictionary<Renderer, Material[]>();

	private float buildTime;
	private float buildTimer;
	private Color buildColor;

	protected virtual void Awake(){
		// A unit whose prefab did not wire its model shows and animates itself.
		if (m_model == null) {
			m_model = gameObject;
		}
		if (m_animation == null) {
			m_animation = m_model.GetComponentInChildren<Animation>();
			if (m_animation == null) {
				m_animation = m_model.AddComponent<Animation>();
			}
		}
		orgScale = m_model.transform.localScale;
	}

	protected virtual void Start(){
		unitActionIdle();
	}

	public virtual void Update(){
		float deltaTime = Time.deltaTime;
		if (playingPose) {
			nextPoseTime -= deltaTime;
			if (nextPoseTime <= 0) {
				nextPose();
			}
		}
		if (buildingAnimationStep != 0) {
			updateBuildAnimation(deltaTime);
		}
	}

	#region poses
	/// <summary>
	/// Starts cycling the idle poses, the first one on the next update; the sub servlets pose too.
	/// </summary>
	public void playPose(){
		playingPose = true;
		nextPoseTime = 0;
		if (subServlets != null) {
			foreach (UnitServlet servlet in subServlets) {
				if (servlet != null) {
					servlet.playPose();
				}
			}
		}
	}

	/// <summary>
	/// Ends the poses: the unit goes back to standing, and so do its sub servlets.
	/// </summary>
	public virtual void stopPose(){
		playingPose = false;
		nextPoseTime = 0;
		unitActionIdle();
		if (subServlets != null) {
			foreach (UnitServlet servlet in subServlets) {
				if (servlet != null) {
					servlet.stopPose();
				}
			}
		}
	}

	/// <summary>
	/// Plays the current pose, standing again after it, and moves on to the next one, wrapping
	/// at the end of poseList. A unit without poses stops posing.
	/// </summary>
	protected virtual void nextPose(){
		if (poseList == null || poseList.Length == 0) {
			playingPose = false;
			return;
		}
		if (m_animation.GetClip(poseList[currentPose]) != null) {
			m_animation.CrossFade(poseList[currentPose]);
			if (m_animation.GetClip(GameConstants.ANI_LABEL_IDLE) != null) {
				m_animation.CrossFadeQueued(GameConstants.ANI_LABEL_IDLE);
			}
		}
		currentPose++;
		if (currentPose == poseList.Length) {
			currentPose = 0;
		}
		nextPoseTime = POSE_INTERVAL;
	}
	#endregion

	#region actions
	/// <summary>
	/// Plays the attack clip and stands again after it.
	/// </summary>
	public virtual void unitActionAttack(){
		if (m_animation != null) {
			if (m_animation[GameConstants.ANI_LABEL_ATTACK] != null) {
				m_animation.CrossFade(GameConstants.ANI_LABEL_ATTACK);
			}
			if (m_animation.GetClip(GameConstants.ANI_LABEL_IDLE) != null) {
				m_animation.CrossFadeQueued(GameConstants.ANI_LABEL_IDLE);
			}
		}
	}

	public virtual void unitActionDie(){
		if (m_animation != null && m_animation[GameConstants.ANI_LABEL_DIE] != null) {
			m_animation.CrossFade(GameConstants.ANI_LABEL_DIE);
		}
	}

	public virtual void unitActionIdle(){
		if (m_animation != null && m_animation[GameConstants.ANI_LABEL_IDLE] != null && !m_animation.IsPlaying(GameConstants.ANI_LABEL_IDLE)) {
			m_animation.CrossFade(GameConstants.ANI_LABEL_IDLE);
		}
	}

	/// <summary>
	/// Plays the run clip at the speed it was given, backwards when the unit walks backwards.
	/// </summary>
	public virtual void unitActionRun(bool forward = true){
		if (m_animation != null && m_animation[GameConstants.ANI_LABEL_RUN] != null) {
			AnimationState run = m_animation[GameConstants.ANI_LABEL_RUN];
			run.speed = forward ? Mathf.Abs(run.speed) : -Mathf.Abs(run.speed);
			m_animation.CrossFade(GameConstants.ANI_LABEL_RUN);
		}
	}

	/// <summary>
	/// Stops every clip and the poses; the model keeps its last frame.
	/// </summary>
	public virtual void stopAnimation(){
		playingPose = false;
		if (m_animation != null) {
			m_animation.Stop();
		}
	}
	#endregion

	#region look
	/// <summary>
	/// Tints the model with a team colour ("_NewColor" of its own materials, so the tint stays
	/// while another material is shown and comes back with them).
	/// </summary>
	public void changeColor(Color newColor){
		foreach (Renderer renderer in getModelRenderers()) {
			foreach (Material material in orgMaterials[renderer]) {
				if (material != null) {
					material.SetColor("_NewColor", newColor);
				}
			}
		}
	}

	/// <summary>
	/// Same as changeColor(Color) for a colour packed as 0xRRGGBB, as BattleTeam keeps it.
	/// </summary>
	public void changeColor(int intColor){
		changeColor(new Color(((intColor & 0xff0000) >> 16) / 255.0f, ((intColor & 0xff00) >> 8) / 255.0f, (intColor & 0xff) / 255.0f));
	}

	/// <summary>
	/// Shows the unit's grade (the colour index of StringConstants.getMechNameColor) on its model.
	/// </summary>
	public void setUnitColor(int newColor){
		Color color = getGradeColor(newColor);
		foreach (Renderer renderer in getModelRenderers()) {
			foreach (Material material in orgMaterials[renderer]) {
				if (material != null) {
					material.SetColor("_UnitColor", color);
				}
			}
		}
	}

	/// <summary>
	/// Layer null keeps the layer.
	/// </summary>
	public void changeColorAndLayer(Color newColor, string layer = null){
		changeColor(newColor);
		if (layer != null) {
			changeLayer(layer);
		}
	}

	/// <summary>
	/// Moves the whole unit (model, shield, shadow and the rest under it) to the named layer, which
	/// decides the cameras that show it.
	/// </summary>
	public void changeLayer(string layer){
		setLayer(transform, LayerMask.NameToLayer(layer));
	}

	private static void setLayer(Transform trans, int layer){
		trans.gameObject.layer = layer;
		foreach (Transform child in trans) {
			setLayer(child, layer);
		}
	}

	/// <summary>
	/// Shows the whole model in one material (blocked, placeable, destroyed); null gives it its own
	/// materials back.
	/// </summary>
	public void changeMaterial(Material mat){
		foreach (Renderer renderer in getModelRenderers()) {
			Material[] materials = orgMaterials[renderer];
			if (mat != null) {
				materials = new Material[materials.Length];
				for (int i = 0; i < materials.Length; i++) {
					materials[i] = mat;
				}
			}
			renderer.materials = materials;
		}
	}

	/// <summary>
	/// Scales the model against its prefab scale; the unit's own transform is left alone.
	/// </summary>
	public void changeScale(float scale){
		m_model.transform.localScale = orgScale * scale;
	}

	/// <summary>
	/// Shows or hides the footprints the unit leaves while walking.
	/// </summary>
	public void showFootstep(bool show){
		foreach (FootStep footStep in GetComponentsInChildren<FootStep>(true)) {
			footStep.gameObject.SetActive(show);
		}
		foreach (Stepper stepper in GetComponentsInChildren<Stepper>(true)) {
			stepper.footstep.gameObject.SetActive(show);
		}
	}

	/// <summary>
	/// The parts mounted on this unit (a mech's weapons): they pose along with it.
	/// </summary>
	public void setSubUnitServlets(UnitServlet[] servlets){
		subServlets = servlets;
	}

	/// <summary>
	/// The model's renderers (particles keep their own look), each with the materials it had
	/// when first met.
	/// </summary>
	private List<Renderer> getModelRenderers(){
		List<Renderer> renderers = new List<Renderer>();
		foreach (Renderer renderer in m_model.GetComponentsInChildren<Renderer>(true)) {
			if (renderer is ParticleSystemRenderer) {
				continue;
			}
			if (!orgMaterials.ContainsKey(renderer)) {
				orgMaterials[renderer] = renderer.materials;
			}
			renderers.Add(renderer);
		}
		return renderers;
	}

	private static Color getGradeColor(int grade){
		if (grade < 0 || grade >= GRADE_COLORS.Length) {
			return GRADE_COLORS[0];
		}
		return GRADE_COLORS[grade];
	}
	#endregion

	#region build animation
	/// <summary>
	/// Shows the model being built in the colour of a grade: over bTime seconds, or until
	/// completeBuildAnimation when bTime is not above 0. A flash then ends it.
	/// </summary>
	public void startBuildingAnimation(int bColor, float bTime = 3){
		buildColor = getGradeColor(bColor);
		buildTime = bTime;
		buildTimer = 0;
		buildingAnimationStep = 1;
		setBuildLook(0, 1);
	}

	/// <summary>
	/// Ends the building step now and starts the closing flash; later calls change nothing.
	/// </summary>
	public void completeBuildAnimation(){
		if (buildingAnimationStep == 1) {
			buildingAnimationStep = 2;
			buildTimer = 0;
		}
	}

	private void updateBuildAnimation(float deltaTime){
		buildTimer += deltaTime;
		if (buildingAnimationStep == 1) {
			// The model fills from bottom to top over the build time.
			if (buildTime > 0) {
				setBuildLook(Mathf.Min(buildTimer / buildTime, 1f), 1);
				if (buildTimer >= buildTime) {
					buildingAnimationStep = 2;
					buildTimer = 0;
				}
			}
		} else if (buildingAnimationStep == 2) {
			// The whole model lights up in the grade colour...
			setBuildLook(1, 1 + Mathf.Min(buildTimer / BUILD_FLASH_TIME, 1f));
			if (buildTimer >= BUILD_FLASH_TIME) {
				buildingAnimationStep = 3;
				buildTimer = 0;
			}
		} else if (buildingAnimationStep == 3) {
			// ...and fades to its own look.
			setBuildLook(1, 2 * (1 - Mathf.Min(buildTimer / BUILD_FLASH_TIME, 1f)));
			if (buildTimer >= BUILD_FLASH_TIME) {
				buildingAnimationStep = 0;
				setBuildLook(1, 0);
			}
		}
	}

	/// <summary>
	/// progress: built share of the model, bottom up; glow: strength of the grade colour over it.
	/// </summary>
	private void setBuildLook(float progress, float glow){
		Color color = buildColor * glow;
		foreach (Renderer renderer in getModelRenderers()) {
			foreach (Material material in orgMaterials[renderer]) {
				if (material != null) {
					material.SetFloat("_BuildProgress", progress);
					material.SetColor("_BuildColor", color);
				}
			}
		}
	}
	#endregion

	#region UI
	public Vector3 getCenterPosition(){
		return m_model.transform.position + Vector3.up * height / 2;
	}

	public Vector2 getPositionOnUI(){
		return getPositionOnUI(Vector3.zero);
	}

	/// <summary>
	/// Where the unit's position plus a world offset shows on the UI root: screen pixels from the
	/// screen centre, in UI units.
	/// </summary>
	public Vector2 getPositionOnUI(Vector3 offset){
		Vector2 v2 = GameRoot.mainCamera.WorldToScreenPoint(transform.position + offset);
		v2 -= new Vector2(Screen.width / 2, Screen.height / 2);
		v2 /= GameRoot.uiToScreenScale;
		return v2;
	}

	/// <summary>
	/// The UI position just over the model's top, where the HP bar and tags sit.
	/// </summary>
	public Vector3 getHPBarPositionOnUI(){
		return getPositionOnUI(m_model.transform.position - transform.position + Vector3.up * height);
	}
	#endregion
}
