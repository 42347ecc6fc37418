/*
 * Runs a touch-driven star map whose camera moves between a galaxy view, a solar-system view and a
 * close-up of one star, driven by the integer `status`. `init` builds the galaxy, the UI and the
 * gestures, then calls `open`. `Update` first plays an intro camera move until `inited` is set. It
 * then advances whichever transition `status` names, using the shared fields `timer`, `speed`,
 * `rotateSpeed`, `targetPosition`, `targetRotation` and `positionDis`, which the method that
 * starts that transition fills in. Static fields keep the camera pose, and whether a system was
 * open, so the next instance can resume it. Jump and attack requests check the war state and He3
 * cost, ask for confirmation, play a trail, then call the server.
 */
using UnityEngine;
using System;
using TouchScript;
using TouchScript.Gestures;

public class Universe : MonoBehaviour
{
		/// <summary>
		/// Scale factors from a normalized pan delta to camera motion: divided by 15 for rotation
		/// in galaxy view, used as-is for galaxy translation, and divided by sc in stellar view.
		/// </summary>
		public float vxs = 308;
		public float vys = 188;
		public float sc = 22;
		/// <summary>
		/// The SHOWING_* and BACK_STELLAR codes are transitional states that only Update moves
		/// forward; input handlers act only in GALAXY, STELLAR or STAR.
		/// </summary>
		public static readonly int STATUS_GALAXY = 0;
		public static readonly int STATUS_SHOWING_STELLAR_1 = 1;
		public static readonly int STATUS_SHOWING_STELLAR_2 = 2;
		public static readonly int STATUS_STELLAR = 3;
		public static readonly int STATUS_SHOWING_GALAXY_1 = 4;
		public static readonly int STATUS_SHOWING_GALAXY_2 = 5;
		public static readonly int STATUS_SHOWING_STAR = 6;
		public static readonly int STATUS_STAR = 7;
		public static readonly int STATUS_BACK_STELLAR = 8;

		public Camera starCamera;
		public Transform cameraTr;
		public int status = STATUS_GALAXY;
		private Vector3 cameraStartPosition;
		private float zInScreen;
		private StellarServlet targetStellar;
		/// <summary>
		/// Set in Start, so getInstance returns null until the first Start has run.
		/// </summary>
		private static Universe instance;
		public static Universe getInstance ()
		{
				return instance;
		}

		public Vector2 getPositionOnUI (Vector3 position)
		{
				// Shifts the screen point so the screen centre is the origin, then converts to UI
				// units; e.g. on a 1280x720 screen the point (1000,400) becomes (360,40) before
				// the division.
				Vector2 v2 = getPositionOnScreen (position);
				v2 -= new Vector2 (Screen.width / 2, Screen.height / 2);
				v2 /= GameRoot.uiToScreenScale;
				return v2;
		}

		public Vector2 getPositionOnScreen (Vector3 position)
		{
				// The Vector3 result is implicitly narrowed to Vector2, which drops the depth
				// component.
				Vector2 v2 = starCamera.WorldToScreenPoint (position);
				return v2;
		}

		private ParticleSystem  starstone;

		void Start ()
		{
				instance = this;
				cameraTr = this.starCamera.transform;
				// Created as a child of the star camera and stopped at once; it is stopped again
				// when a stellar zoom finishes.
				GameObject stoneObj = Util.createGameObject ("StarStone", new Vector3 (0, 0, 200), Quaternion.Euler (180, 0, 0), this.starCamera.gameObject);
				if (stoneObj != null) {
						starstone = stoneObj.GetComponent<ParticleSystem> ();
						starstone.Stop ();
				}
				//if first frome, show init animation for camera position
				if (cameraPosition == Vector3.zero) {
						cameraPosition = new Vector3 (2500, -350, -150);
						cameraRotation = Quaternion.Euler (-18, -70, 50);
						
				}
				cameraTr.localPosition = cameraPosition;
				cameraTr.localRotation = cameraRotation;
				
				// With inited false, Update plays the intro toward initCameraPosition, and
				// resetting the rotate speed makes the rotation start from rest.
				inited = false;//for start anim
				rotateCameraSpeed = 0;
				
				cameraStartPosition = cameraTr.position;
				zInScreen = this.starCamera.WorldToScreenPoint (new Vector3 (0, 0, 6)).z;
		}

		private bool inited;

		public bool isInited ()
		{
				return inited;
		}
		
		private static float solarScale = 1f;
		private static Vector3 cameraPosition;
		private static Quaternion cameraRotation;
		private Vector3 initCameraPosition = new Vector3 (190, 200, -300);
		private Quaternion initCameraRotation = Quaternion.Euler (0, 0, 0);
		public float mouseScaleSpeed_galaxy = 8000;
		public float mouseScaleSpeed_stellar = 160;
		private float rotateCameraSpeed;
		/// <summary>
		/// Computed once at type initialization from solarScale, giving 7; this is how far short of
		/// a system the camera stops.
		/// </summary>
		private static float cameraDis = 7f / solarScale;
		
		private float refreshTimer;
		private float mouseScale_galaxy = 0;
		private float mouseScale_stellar = 0;
		
		/// <summary>
		/// While true, Update keeps the main camera disabled and recounts camp stars.
		/// </summary>
		private bool opened;
		
		/// <summary>
		/// Set by OnDisable when the view was outside galaxy mode, so that after the next intro
		/// Update reopens the player's own system.
		/// </summary>
		private static bool openSolarOnInit = false;
		
		void OnDisable ()
		{
				if (this.status != STATUS_GALAXY) {
						openSolarOnInit = true;
				} else {
						openSolarOnInit = false;
				}
		}

		/// <summary>
		/// Reverses open: shows the main scene and its UI, hides the star screen and camera, and
		/// moves the chat widget back under the manor UI.
		/// </summary>
		public void close ()
		{
				this.opened = false;
				GameRoot.mainCamera.enabled = true;
				if (ManorManager.getInstance () != null) {
						ManorManager.getInstance ().mui.gameObject.SetActive (true);
						if (ChatWidget.instance != null) {
								ChatWidget.instance.transform.parent = ManorManager.getInstance ().mui.transform;
						}
				}
				GameRoot.screen.SetActive (true);
				GameRoot.starScreen.SetActive (false);
				this.starCamera.enabled = false;
				this.starwarUI.gameObject.SetActive (false);
		}
		
		public void open ()
		{
				this.opened = true;
		
				GameRoot.mainCamera.enabled = false;
				if (ManorManager.getInstance () != null) {
						ManorManager.getInstance ().mui.gameObject.SetActive (false);
				}
				GameRoot.screen.SetActive (false);
				GameRoot.starScreen.SetActive (true);
				this.starCamera.enabled = true;
				this.starwarUI.gameObject.SetActive (true);
				// Requesting galaxy detail on every open lets viewDetailCallback join the war when
				// the player has no spacecraft.
				GalaxyAction.viewGalaxyDetail (viewDetailCallback);
				if (ChatWidget.instance != null) {
						ChatWidget.instance.transform.parent = starwarUI.transform;
				}
		}

		private StarwarUI starwarUI;
		private GalaxyServlet galaxyServlet;
		public Galaxy galaxy;
		
		/// <summary>
		/// Sets up the star map once per galaxy; at the end it switches the view on and attaches
		/// scale, tap and pan gestures.
		/// </summary>
		public void init (Galaxy g)
		{
				this.galaxy = g;
				// The route map (getLinkRoute) is built from the routes the galaxy came with.
				this.galaxy.setGalaxyData ();
				this.starwarUI = UIUtil.createComponentUI ("StarwarUI", null, false, false, null) as StarwarUI;
				this.starwarUI.universe = this;
		
				// Default He3 cost for a jump, taken from the first route, so the galaxy needs at
				// least one route here; jumpSolar replaces it when a direct route exists.
				jumpHe3Need = (int)this.galaxy.starRouteList [0].he3Need;
				GameObject go = Util.createGameObject ("Galaxy", Vector3.zero, Quaternion.identity, this.gameObject);
				if (go != null) {
						galaxyServlet = go.GetComponent<GalaxyServlet> ();
						galaxyServlet.init (g.solarList);
						galaxyServlet.changeAlpha (1);
				}
				status = STATUS_GALAXY;
				open ();
				ScaleGesture sg = this.gameObject.AddComponent<ScaleGesture> ();
				sg.Scaled += onBackgroundScale;
				TapGesture tg = gameObject.AddComponent<TapGesture> ();
				tg.Tapped += onTapped;
				PanGesture pg = gameObject.AddComponent<PanGesture> ();
				pg.Panned += onBackgroundPan;
				pg.PanStarted += onBackgroundPanStart;
				pg.PanCompleted += onBackgroundPanComplete;
		}

		/// <summary>
		/// Pans the view by the change in normalized touch position since the last event; only
		/// galaxy and stellar views react.
		/// </summary>
		public void onBackgroundPan (object sender, EventArgs e)
		{

				PanGesture g = sender as PanGesture;
				Vector2 delta = g.NormalizedScreenPosition - g.PreviousNormalizedScreenPosition;
				if (this.status == STATUS_GALAXY) {
						Quaternion q = cameraTr.localRotation;
						// Rotates by the drag. The blocks below clamp pitch and yaw to plus or
						// minus 35 degrees. Because eulerAngles lie in 0..360, values from 35 to
						// 180 are above +35 and values from 180 to 325 are below -35; e.g. a pitch
						// of 300 (-60) is clamped to -35. Roll is zeroed whenever a clamp applies.
						q *= Quaternion.Euler (delta.y * this.vys / 15f, -delta.x * this.vxs / 15f, 0);
						if (q.eulerAngles.x > 35 && q.eulerAngles.x < 180) {
								q = Quaternion.Euler (35, q.eulerAngles.y, 0);
						}
						if (q.eulerAngles.x < 325 && q.eulerAngles.x >= 180) {
								q = Quaternion.Euler (-35, q.eulerAngles.y, 0);
						}
						if (q.eulerAngles.y > 35 && q.eulerAngles.y < 180) {
								q = Quaternion.Euler (q.eulerAngles.x, 35, 0);
						}
						if (q.eulerAngles.y < 325 && q.eulerAngles.y >= 180) {
								q = Quaternion.Euler (q.eulerAngles.x, -35, 0);
						}
						cameraTr.localRotation = q;
						cameraTr.localPosition -= new Vector3 (delta.x * this.vxs, delta.y * this.vys, 0);//由于x变了，相应的y也应该变，所以不使用cameraTr.right和up
						
				} else if (this.status == STATUS_STELLAR) {
						// In stellar view, horizontal drag slides along the camera's right axis,
						// and vertical drag moves along up and forward together, so the view
						// glides over the system's tilted plane.
						cameraTr.position -= cameraTr.right * delta.x * this.vxs / this.sc;
						cameraTr.position -= cameraTr.up * delta.y * this.vys / this.sc
									+ cameraTr.forward * delta.y * this.vys / this.sc;
				}
				

		}

		public void onBackgroundPanStart (object sender, EventArgs e)
		{
		}

		public void onBackgroundPanComplete (object sender, EventArgs e)
		{
		}

		public void onBackgroundScale (object sender, EventArgs e)
		{
				ScaleGesture g = sender as ScaleGesture;
				if (g) {
						// A LocalDeltaScale of 1 means no pinch change; e.g. 1.02 gives (0.02)*150
						// = 3 units of dolly.
						checkScale (((float)(g.LocalDeltaScale) - 1) * 150);
				}
		}

		public void onTapped (object sender, EventArgs e)
		{
				// A tap during the intro jumps straight to the final pose; Update then finds the
				// pose reached and sets inited.
				if (this.isInited ()) {
						if (status == STATUS_STAR) {
								this.backStellarSystem ();
						}
				} else {
						cameraTr.localPosition = initCameraPosition;
						cameraTr.localRotation = initCameraRotation;
				}
		}

		/// <summary>
		/// Starts the zoom into a system, and only from galaxy view after the intro. If the
		/// system's planets are not loaded yet, onViewSolar runs as the server callback; otherwise
		/// it runs at once.
		/// </summary>
		public void showStellarSystem (StellarServlet stellarServlet)
		{
				if (!isInited ()) {
						return;
				}
				DataStore.currentPlayer.starWarData.resetRebelInfo ();
				if (status == STATUS_GALAXY) {
						if (stellarServlet != null) {
								targetStellar = stellarServlet;
						} else {
								// A null argument means the player's own system, when
								// currentPlayerSolar is set.
								targetStellar = currentPlayerSolar;
						}
						if (targetStellar == null) {
								return;
						}
						if (targetStellar.solar.planetList == null || targetStellar.solar.planetList.Length == 0) {
								SolarAction.viewSolarBase ((long)targetStellar.solar.getId () + "", onViewSolar);
						} else {
								onViewSolar (null);
						}
				}
		}

		/// <summary>
		/// Starts phase 1 of the zoom-in. The camera start pose is saved for the trip back.
		/// rotateSpeed makes the turn toward the system take showTime1; e.g. 90 degrees / 0.6 s =
		/// 150 degrees per second.
		/// </summary>
		public void onViewSolar (Result r)
		{
				cameraStartPosition = cameraTr.position;
				cameraStartRotation = cameraTr.rotation;
				status = STATUS_SHOWING_STELLAR_1;
		
				targetRotation = Quaternion.LookRotation (targetStellar.transform.position - cameraTr.position);
				rotateSpeed = Quaternion.Angle (cameraTr.rotation, targetRotation) / showTime1;
		
				timer = showTime1;
				// The camera's offset from the system; both the zoom-in and showGalaxy hold the
				// camera at system position plus this offset.
				positionDis = cameraTr.position - targetStellar.transform.position;
		
				SolarAction.viewSolarDetail (targetStellar.solar.getStringId (), onViewDetailCallback);
		}

		private void onViewDetailCallback (Result result)
		{
				Debug.Log (result);
				// Setting refreshTimer to 0 makes the next Update recount camp stars immediately.
				refreshTimer = 0;
		}

		/// <summary>
		/// Flies back from a star to oldPosition, which showStar saved, and reuses the speed that
		/// showStar computed.
		/// </summary>
		public void backStellarSystem ()
		{
				if (status == STATUS_STAR) {
						status = STATUS_BACK_STELLAR;
						targetPosition = oldPosition;
						timer = showStarTime;
				}
		}

		Quaternion cameraStartRotation;

		private float showTime1 = 0.6f;
		private float showTime2 = 0.4f;
		
		public StellarServlet currentPlayerSolar;

		/// <summary>
		/// Returns 0 when no system is set. Update writes it every frame, so the setter does work
		/// only when the id changes. It then walks every system and flags only the matching one; if
		/// none matches, every flag is cleared and currentPlayerSolar is left as it was.
		/// </summary>
		public double currentPlayerSolarID {
				get { return currentPlayerSolar == null ? 0 : currentPlayerSolar.solar.getId (); }
				set {
						if (currentPlayerSolar == null || currentPlayerSolar.solar.getId () != value) {
								if (galaxyServlet != null && galaxyServlet.stellarList != null) {
										foreach (StellarServlet ss in galaxyServlet.stellarList) {
												if (ss.solar.getId () == value) {
														if (currentPlayerSolar != null) {
																currentPlayerSolar.currentPlayerStay = false;
														}
														currentPlayerSolar = ss;
														// Moves the intro's end point over the player's
														// system, at z -300.
														this.initCameraPosition = new Vector3 (ss.transform.localPosition.x, ss.transform.localPosition.y, -300);
														ss.currentPlayerStay = true;
												} else {
														ss.currentPlayerStay = false;
												}
										}
								}
						}
						
				}
		}

		/// <summary>
		/// Starts the zoom-out from stellar or star view: phase 1 flies to the saved offset in
		/// showTime2 seconds, then Update turns the camera back. Galaxy detail is requested in any
		/// status.
		/// </summary>
		public void showGalaxy ()
		{
				if (this.status == STATUS_STELLAR || this.status == STATUS_STAR) {
						this.status = STATUS_SHOWING_GALAXY_1;
						targetPosition = targetStellar.transform.position + positionDis;
						rotateSpeed = Quaternion.Angle (cameraTr.rotation, targetRotation) / showTime2;
						speed = Vector3.Distance (cameraTr.position, targetPosition) / showTime2;
						timer = showTime2;
				}
		
				GalaxyAction.viewGalaxyDetail (viewDetailCallback);
		}

		private void viewDetailCallback (Result result)
		{
				// Joins the war only when the player has no spacecraft and the war status is 1.
				if (DataStore.currentPlayer.spaceCraft == null && galaxy.starWar != null && galaxy.starWar.status == 1) {
						StarWarAction.joinStarWar (joinCallback);
				}
		}
		
		/// <summary>
		/// From stellar view, flies toward a point 2 units short of the star along the view
		/// direction in showStarTime seconds, and saves the current position for backStellarSystem.
		/// </summary>
		public void showStar (StarServlet starServlet)
		{
				if (status == STATUS_STELLAR) {
						oldPosition = cameraTr.position;
						status = STATUS_SHOWING_STAR;
						targetPosition = starServlet.transform.position - cameraTr.forward * 2;
						speed = Vector3.Distance (this.targetPosition, cameraTr.position) / showStarTime;
						timer = showStarTime;
				}
		
		}
		
		private void joinCallback (Result result)
		{
				Debug.Log ("Join OK");
		}
		
		/// <summary>
		/// Handles a jump or attack request for a solar system. War status 0 or a missing war
		/// counts as not started; 2 or 3 counts as finished.
		/// </summary>
		public void jumpSolar (Solar solar)
		{
				if (galaxy == null || galaxy.starWar == null || galaxy.starWar.status == 0) {
						TipUtil.createInfoTip (StringConstants.STAR_WAR_NOT_START);
						return;
				}
				if (galaxy.starWar.status == 2 || galaxy.starWar.status == 3) {
						TipUtil.createInfoTip (StringConstants.STAR_WAR_FINISHED);
						return;
				}
				if (status != STATUS_GALAXY) {
						// Outside galaxy view the target is kept, and Update calls jumpSolar again
						// once the zoom-out back to galaxy finishes.
						this.targetJumpSolar = solar;
						this.showGalaxy ();
				} else {
						StellarServlet ss = galaxyServlet.solarMap [solar];
						this.targetJumpStellar = ss;
						SolarJumpStatus type = solar.getJumpStatus ();

						// Without a direct route between the two systems, the cost stays at the
						// static value left by init or by the previous jump.
						StarRoute route = currentPlayerSolar == null ? null : galaxy.getLinkRoute (solar, currentPlayerSolar.solar);
						if (route != null) {
								jumpHe3Need = (int)route.he3Need;
						}

						// The system's jump status picks the action: HOST opens the system;
						// CAN_JUMP and CAN_ATTACK show a confirmation tip when He3 suffices and an
						// info tip otherwise; home stars cannot be attacked.
						if (type == SolarJumpStatus.HOST) {
								this.showStellarSystem (ss);
						} else if (type == SolarJumpStatus.CAN_JUMP) {
								if (DataStore.currentPlayer.starWarData.he3 >= jumpHe3Need) {
										TipUtil.createCommonTip (StringConstants.replace (StringConstants.JUMP_NEED, ss.solar.name, jumpHe3Need + ""), onConfirmJump);
								} else {
										TipUtil.createInfoTip (StringConstants.replace (StringConstants.JUMP_NO_NEED, ss.solar.name, jumpHe3Need + ""));
								}
						} else if (type == SolarJumpStatus.CAN_ATTACK) {
								if (ss.solar.isHomeStar) {
										TipUtil.createInfoTip (StringConstants.JUMP_ATTACK_HOME_STAR);
								} else if (DataStore.currentPlayer.starWarData.he3 >= jumpHe3Need) {
										TipUtil.createCommonTip (StringConstants.replace (StringConstants.JUMP_ATTACK_NEED, ss.solar.name, jumpHe3Need + ""), onConfirmJumpAttack);
								} else {
										TipUtil.createInfoTip (StringConstants.replace (StringConstants.JUMP_ATTACK_NO_NEED, ss.solar.name, jumpHe3Need + ""));
								}
				
						}
				}
		}


		/// <summary>
		/// After confirmation the trail plays first, and army selection opens only from the trail's
		/// callback.
		/// </summary>
		private void onConfirmJumpAttack ()
		{
				showJump (currentPlayerSolar, targetJumpStellar, jumpAttackCallback);
		}

		private void jumpAttackCallback ()
		{
				ArmyChoiceUI ui = UIUtil.createComponentUI ("ArmyChoiceUI", null, true, false, null) as ArmyChoiceUI;
				ui.init (ArmyChoiceUI.SelectType.DUEL_TOWER_ATTACK_MECH, onSelectAttackArmyComplete);
		}

		public void onSelectAttackArmyComplete (string mechListStr, string soldierConfigListStr, string commandShipStr, string superMechStr)
		{
				GameManager.getInstance ().manorChangeFunc = ManorManager.deleMCFOpenUniverse;
				// Ids go to the server as strings, with the player's current system id cast to
				// int.
				GameManager.getInstance ().startIndividualSolarBattle (this.targetJumpStellar.solar.getStringId (), mechListStr, commandShipStr, superMechStr, (int)currentPlayerSolarID + "");
		}

		private void onConfirmJump ()
		{
				showJump (currentPlayerSolar, targetJumpStellar, jumpCallback);
		}

		//jump
		private void jumpCallback ()
		{
				// Sends the warp to the server once the trail animation calls back.
				StarWarAction.individualWarp (this.targetJumpStellar.solar.getStringId (), (int)currentPlayerSolarID + "", jumpOverCallback);
		}

		private void jumpOverCallback (Result result)
		{
		}
		
		private float showStarTime = 0.3f;
		
		private int[] campStarAmount = new int[3];
		
		/// <summary>
		/// Once a second, recounts how many systems each camp side holds and passes the counts to
		/// the UI. side indexes a 3-element array, so it must be 0, 1 or 2.
		/// </summary>
		private void refreshGalaxyStatus ()
		{
				refreshTimer -= Time.deltaTime;
				if (refreshTimer < 0) {
						refreshTimer = 1;
						campStarAmount = new int[3];
						foreach (Solar solar in galaxy.solarList) {

								if (solar.camp != null) {
										campStarAmount [solar.camp.side]++;
								}
						}
						starwarUI.setCampAmount (campStarAmount);
				}
		}
		/// <summary>
		/// Dollies the camera along its forward axis while keeping the total inside a range. In
		/// galaxy view the range is -150..200; e.g. at 190, a request of +30 is cut to 10. In
		/// stellar view the input is divided by 50 and the range is -3..1.
		/// </summary>
		private void checkScale (float scale)
		{
				if (status == STATUS_GALAXY) {
						if (mouseScale_galaxy + scale > 200) {
								scale = 200 - mouseScale_galaxy;
						} else if (mouseScale_galaxy + scale < -150) {
								scale = -150 - mouseScale_galaxy;
						}
						mouseScale_galaxy += scale;
						cameraTr.Translate (new Vector3 (0, 0, scale));
				} else if (status == STATUS_STELLAR) {
						scale = scale / 50f;
						if (mouseScale_stellar + scale > 1) {
								scale = 1 - mouseScale_stellar;
						} else if (mouseScale_stellar + scale < -3) {
								scale = -3 - mouseScale_stellar;
						}
						mouseScale_stellar += scale;
						cameraTr.Translate (new Vector3 (0, 0, scale));
				}
		}
		
		private float speed;
		private float rotateSpeed;
		
		public StellarSystem stellarSystem;
		Quaternion targetRotation;
		Vector3 positionDis;
		Vector3 targetPosition;
		Vector3 oldPosition;
		
		private float timer;
		private JumpTrail jumpParticle;
		
		private Solar targetJumpSolar;
		private StellarServlet targetJumpStellar;
		
		public static int jumpHe3Need = 100;
		
		/// <summary>
		/// Each frame: syncs the player's system, runs the intro or saves the pose, advances the
		/// current transition, applies mouse-wheel zoom, and refreshes camp counts while the view
		/// is open.
		/// </summary>
		void Update ()
		{
				if (DataStore.currentPlayer != null && DataStore.currentPlayer.spaceCraft != null) {
						this.currentPlayerSolarID = DataStore.currentPlayer.spaceCraft.solarId;
				}
				if (!inited) {
						// The intro moves 600 units per second, and the rotation only starts
						// speeding up once the camera is within 700 units of the end point.
						cameraTr.localPosition = Vector3.MoveTowards (cameraTr.localPosition, initCameraPosition, 600 * Time.deltaTime);
						if ((cameraTr.localPosition - initCameraPosition).magnitude < 700) {
								rotateCameraSpeed += 100 * Time.deltaTime;
						}
						cameraTr.localRotation = Quaternion.RotateTowards (cameraTr.localRotation, initCameraRotation, rotateCameraSpeed * Time.deltaTime);
						// MoveTowards and RotateTowards land exactly on their targets, so this
						// exact comparison does finish the intro.
						if (cameraTr.localPosition == initCameraPosition && cameraTr.localRotation == initCameraRotation) {
								inited = true;
						}
				} else {
						// Saving into statics every frame lets a later instance resume this pose.
						cameraPosition = cameraTr.localPosition;
						cameraRotation = cameraTr.localRotation;
						if (openSolarOnInit) {
								showStellarSystem (null);
								openSolarOnInit = false;
						}
				}
				
				if (status == STATUS_SHOWING_STELLAR_1) {
						if (targetStellar != null) {
								if (timer > 0) {
										timer -= Time.deltaTime;
										// Phase 1: the galaxy fades from 1 to 0 while the camera
										// stays at its offset from the system and turns toward it.
										galaxyServlet.changeAlpha (timer / showTime1);
										cameraTr.position = targetStellar.transform.position + positionDis;
										cameraTr.rotation = Quaternion.RotateTowards (cameraTr.rotation, targetRotation, rotateSpeed * Time.deltaTime);
					
										if (timer <= 0) {
												cameraTr.rotation = targetRotation;
												cameraTr.LookAt (targetStellar.transform);
												galaxyServlet.changeAlpha (0);
												// At the end of phase 1 the system is spawned at the
												// star, tilted 45 degrees relative to the camera,
												// and phase 2 aims cameraDis units short of it,
												// timed to showTime2.
												GameObject ssObj = Util.createGameObject ("StellarSystem", targetStellar.transform.localPosition, Quaternion.identity, this.gameObject);
												stellarSystem = ssObj.GetComponent<StellarSystem> ();
												stellarSystem.init (targetStellar.solar);
												stellarSystem.transform.localScale = Vector3.one / solarScale;
												ssObj.transform.position = targetStellar.transform.position;
												ssObj.transform.localRotation = cameraTr.localRotation * Quaternion.Euler (-45, 0, 0);
												targetPosition = ssObj.transform.position - cameraTr.forward * cameraDis;
												speed = Vector3.Distance (cameraTr.position, targetPosition) / showTime2;
					
												status = STATUS_SHOWING_STELLAR_2;
					
												if (starstone != null) {
														starstone.Stop ();
												}
										}
				
								}
						}
				} else if (status == STATUS_SHOWING_STELLAR_2) {
						float dis = Vector3.Distance (cameraTr.position, targetPosition);
						// Snaps to the target once it is within one frame's step, so the camera
						// cannot overshoot; arrival also resets the stellar zoom range.
						if (dis <= speed * Time.deltaTime) {
								cameraTr.position = targetPosition;
								status = STATUS_STELLAR;
								starwarUI.refresh ();
								mouseScale_stellar = 0;
						} else {
								cameraTr.position += cameraTr.forward * (speed * Time.deltaTime);
						}
				} else if (status == STATUS_SHOWING_GALAXY_1) {
						float dis = Vector3.Distance (cameraTr.position, targetPosition);
						if (dis <= speed * Time.deltaTime) {
								cameraTr.position = targetPosition;
								status = STATUS_SHOWING_GALAXY_2;
								targetRotation = cameraStartRotation;
								rotateSpeed = Quaternion.Angle (cameraTr.rotation, targetRotation) / showTime1;
								timer = showTime1;
								// The system object is destroyed on arrival; phase 2 then turns
								// the camera back to its saved galaxy rotation over showTime1.
								Destroy (stellarSystem.gameObject);
						} else {
								cameraTr.position += Quaternion.LookRotation (targetPosition - cameraTr.position) * Vector3.forward * (speed * Time.deltaTime);
						}
				} else if (status == STATUS_SHOWING_GALAXY_2) {
						if (targetStellar != null) {
								if (timer > 0) {
										timer -= Time.deltaTime;
										// Fades the galaxy back in. At the end, the exact saved
										// galaxy pose is restored and any pending jump request is
										// replayed.
										galaxyServlet.changeAlpha (1 - (timer / showTime1));
										cameraTr.position = targetStellar.transform.position + positionDis;
										cameraTr.rotation = Quaternion.RotateTowards (cameraTr.rotation, targetRotation, rotateSpeed * Time.deltaTime);
										
										if (timer <= 0) {
												cameraTr.rotation = targetRotation;
												cameraTr.position = cameraStartPosition;
												galaxyServlet.transform.localScale = Vector3.one;
												galaxyServlet.changeAlpha (1);
												status = STATUS_GALAXY;
												starwarUI.refresh ();
												
												if (targetJumpSolar != null) {
														this.jumpSolar (targetJumpSolar);
														targetJumpSolar = null;
												}
										}
								}
						}
				} else if (status == STATUS_SHOWING_STAR) {
						if (timer > 0) {
								// Fades the system out as the camera approaches the star; the
								// BACK_STELLAR branch does the reverse.
								stellarSystem.setAlpha (timer / showStarTime);
								timer -= Time.deltaTime;
								
								
								cameraTr.position += Quaternion.LookRotation (targetPosition - cameraTr.position) * Vector3.forward * (speed * Time.deltaTime);
								if (timer <= 0) {
										cameraTr.position = targetPosition;
										status = STATUS_STAR;
										stellarSystem.setAlpha (0);
								}
						}
				} else if (status == STATUS_BACK_STELLAR) {
						if (timer > 0) {
								stellarSystem.setAlpha (1 - (timer / showStarTime));
								timer -= Time.deltaTime;
								cameraTr.position += Quaternion.LookRotation (targetPosition - cameraTr.position) * Vector3.forward * (speed * Time.deltaTime);
								if (timer <= 0) {
										cameraTr.position = targetPosition;
										status = STATUS_STELLAR;
										stellarSystem.setAlpha (1);
								}
						}
				}
				if (Input.GetAxis ("Mouse ScrollWheel") != 0) {
						float scale = Input.GetAxis ("Mouse ScrollWheel");
						// The scroll axis is scaled by 100 and goes through the same clamped dolly
						// as pinch.
						checkScale (scale * 100);
				}
				if (opened) {
						if (GameRoot.mainCamera.enabled) {
								// Other code may re-enable the main camera, so it is switched off
								// again every frame while this view is open.
								GameRoot.mainCamera.enabled = false;
						}
						refreshGalaxyStatus ();
				}
		}

		public void showJump (StellarServlet source, StellarServlet target, GameRoot.VVF callBack)
		{
				// The trail object is created on first use and reused after that; callBack is
				// handed to its jump call.
				if (jumpParticle == null) {
						jumpParticle = Util.createGameObject ("JumpTrail", Vector3.zero, Quaternion.identity, this.gameObject).GetComponent<JumpTrail> ();
				}
				jumpParticle.jump (source.gameObject, target.gameObject, callBack);
		}
}
