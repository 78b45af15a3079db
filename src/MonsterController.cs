/*
 * Drives one monster in a 2D side-scrolling stage. Two PlayMaker FSMs call the Update_* methods
 * each frame; these move the CharacterController2D under gravity and then run a chain of point
 * probes at child transforms to find rocks, blocks, holes, items, Jaki and the goal. The probes
 * mostly send named events to the reaction FSM and set shared flags (isPushing, IsActSkill,
 * isDragging, isFalling, isWaitMarch), which later FSM callbacks such as DigHoleComp, BuryHole and
 * DragDownItem read or clear. SetUp must follow Awake to fix the species, tag and item bonuses,
 * and the species predicates choose which reactions apply. A tapped leader runs a weather command
 * that spawns an effect, hits the targeted UnimeController and schedules cleanup through
 * coroutines.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MonsterController: CharaBaseController
{
	/// <summary>
	/// Update_Walking multiplies this by speedConvert, so the default 90 gives a target of 90 ×
	/// 0.014 = 1.26 units per second, the same rate as the fixed push step. With the SPEED item,
	/// SetUp makes it 135, which gives 1.89.
	/// </summary>
	public float runSpeed = 90.0f;
	/// <summary>
	/// This must stay negative. Besides being added to velocity.y every frame, it is negated inside
	/// the jump square roots, and a positive value would make Mathf.Sqrt return NaN.
	/// </summary>
	public float gravity = -25.0f;
	public float groundDamping = 20f; // how fast do we change direction? higher means faster
	/// <summary>
	/// This is used as a Lerp factor together with Time.deltaTime. At 60 fps, 20/60 ≈ 0.33 of the
	/// gap to the target x speed is closed each frame, and Lerp clamps the factor to 1 on long
	/// frames.
	/// </summary>
	public float inAirDamping = 20f;
	/// <summary>
	/// This multiplies the horizontal targets in walking, jumping and blow-up, so 1 keeps them as
	/// given and the sign sets the direction.
	/// </summary>
	public float normalizedHorizontalSpeed = 1f;

	/// <summary>
	/// Each Transform below is a probe point sampled with Physics2D.OverlapPointAll. headCheck
	/// catches rocks overlapping the monster's head.
	/// </summary>
	public Transform headCheck;
	
	/// <summary>
	/// frontCheck1 is tested first for blocks and holes. frontCheck2 is read only when frontCheck1
	/// finds nothing in that layer, and it is the only probe used for rocks.
	/// </summary>
	public Transform frontCheck1;
	
	public Transform frontCheck2;

	/// <summary>
	/// In the jump tests, an empty jumpCheck sends the ordinary jump event. A Block, Rock or Rock2x
	/// here sends the "too high" event instead.
	/// </summary>
	public Transform jumpCheck;

	public Transform digCheck;

	public Transform buryCheck;

	public Transform jakiCheck1;

	public Transform jakiCheck2;

	public Transform fallCheck;

	public Transform coinCheck1;

	public Transform coinCheck2;

	public Transform slopeCheck;

	public GameObject HitEffectPrefab;
	
	public MonsterAnimController animController;
	
	/// <summary>
	/// ExecuteWeatherCommand switches this off as soon as a command starts.
	/// </summary>
	public GameObject tapHitArea;

	public GameObject tk2dCamera;
	
	private MonsterSpecies monsterId;

	private CharacterController2D controller;
	private Vector3 velocity;

	/// <summary>
	/// Awake assigns the first two PlayMakerFSM components by order. fsm_Control receives is_ground
	/// and the move events, and fsm_Reaction receives every probe reaction, so the object needs at
	/// least two FSM components.
	/// </summary>
	private PlayMakerFSM fsm_Control;
	private PlayMakerFSM fsm_Reaction;
	
	private HoleController targetHoleController;
	private RockController targetRockController;
	private GameObject weatherCommandGO;
	/// <summary>
	/// While true, Update, JumpUp, the idle, walk and jump updates, and the timer in
	/// WaitFallingRocks do nothing.
	/// </summary>
	private bool isPause;
	private bool isReachedBoss;
	/// <summary>
	/// preIsPushing holds the previous call's isPushing. CheckCollideRock swaps the animation, FSM
	/// event and collider mode only when the two differ.
	/// </summary>
	private bool isPushing;
	private bool preIsPushing;
	/// <summary>
	/// While true, Update_Ideling and Update_Walking skip both the push step and every collision
	/// probe. WaitFallingRocks clears it.
	/// </summary>
	private bool isWaitMarch;
	/// <summary>
	/// This counts consecutive ungrounded calls of CheckFalling with an empty fallCheck, so a short
	/// gap under the feet doesn't start a fall.
	/// </summary>
	private int fallBufferCount;
	private bool isFalling;
	private bool isBlowUp;
	/// <summary>
	/// This is set when a drag event is sent and keeps CheckCollideCoin idle until DragDownItem
	/// clears it.
	/// </summary>
	private bool isDragging;
	/// <summary>
	/// It is private and only set in Awake, so every instance holds -1 and the comparison in Update
	/// accepts any tapped monster.
	/// </summary>
	private int tapId;
	private UnimeController targetUnime;
	/// <summary>
	/// This holds at most one object, because the probe clears the list before adding the hit.
	/// </summary>
	private readonly List<GameObject> hitItems = new List<GameObject>();
	private float speedConvert = 0.014f;

	/// <summary>
	/// JakiDead and DeadEnd call this after removing the monster from gameComponentController and
	/// before destroying it.
	/// </summary>
	public delegate void OnDead(MonsterController self);
	public OnDead onDead;

	/// <summary>
	/// Dig, bury, rock break and drag set this to true, and their completion callbacks set it back
	/// to false. While it is true, digging, burying and DragDownItem don't start.
	/// </summary>
	public bool IsActSkill { get; private set; }
	public bool IsLeaderMonster { get; private set; }
	/// <summary>
	/// Every use is null-checked. attractDropItems is only started inside such a check.
	/// </summary>
	public GameComponentController gameComponentController { private get; set; }
	
	#region monster_info
	/// <summary>
	/// JumpUp sets vertical speed to sqrt(jumpVy × jumpHeight × −gravity) = sqrt(1.4 × 1.2 × 25) =
	/// sqrt(42) ≈ 6.48. BlowUp overwrites jumpVx and jumpVy for good.
	/// </summary>
	private float jumpVx = 1.6f;
	private float jumpVy = 1.4f;
	private float jumpHeight = 1.2f;
	#endregion

	protected override void Awake() {
		base.Awake();
		tapId = -1;

		controller = GetComponent<CharacterController2D>();
		// CharacterController2D raises these events, and item pickup in onTriggerEnterEvent
		// depends on this subscription.
		controller.onTriggerEnterEvent += onTriggerEnterEvent;
		controller.onTriggerStayEvent += onTriggerStayEvent;

		PlayMakerFSM[] pmfsms = gameObject.GetComponents<PlayMakerFSM>();
		fsm_Control = pmfsms[0];
		fsm_Reaction = pmfsms[1];
	}

	public void SetUp(MonsterSpecies monsterId, int familiarity) {
		this.monsterId = monsterId;
		isReachedBoss = false;
		isPause = false;
		// The FSM starts out airborne until the next unpaused Update copies controller.isGrounded.
		fsm_Control.FsmVariables.GetFsmBool("is_ground").Value = false;
		if (MonsterSpeciesExt.IsWeather(monsterId)) {
			gameObject.tag = "MonsterLeader";
			IsLeaderMonster = true;
		}
		else {
			gameObject.tag = "MonsterNormal";
			IsLeaderMonster = false;
		}
		// Each call to SetUp multiplies runSpeed by 1.5 again when SPEED is confirmed.
		animController.SetFamiliarity(familiarity);
		animController.SetMonsterId(monsterId);

		SelectedItem confirmItem = GameSceneDataManager.Instance.confirmedItem;
		if (confirmItem != null) {
			if (confirmItem.itemId == ItemId.SPEED) {
				runSpeed *= 1.5f;
			}
			else if (confirmItem.itemId == ItemId.SHIELD) {
				animController.ActivateShield();
			}
		}
	}

	#region unity_events
	private void Update() {
		if (isPause) {
			return;
		}

		// This mirrors the controller's grounded state into the control FSM every unpaused frame.
		fsm_Control.FsmVariables.GetFsmBool("is_ground").Value = controller.isGrounded;

		if(PlayDataManager.Instance.gameStatus == GameSceneStatus.STATUS_PLAY) {
			if(Input.GetMouseButtonDown(0)) {
				// The monster's screen depth is used as the z for ScreenToWorldPoint, so the mouse
				// is unprojected onto the monster's plane.
				Vector3 transformPosScreen = tk2dCamera.camera.WorldToScreenPoint(gameObject.transform.position);
				Vector3 mousePosWorld = tk2dCamera.camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transformPosScreen.z));
				Vector2 mousePos2D = new Vector2(mousePosWorld.x, mousePosWorld.y);

				// OverlapPoint only checks that some collider lies under the click. The switch
				// then acts on the collider reported by a downward ray from the same point and
				// matches it by GameObject name.
				Collider2D hit = Physics2D.OverlapPoint(mousePos2D);
		        if(hit) {
		            RaycastHit2D rayHit = Physics2D.Raycast(mousePos2D, -Vector2.up);
		            if(rayHit) {
		                switch (rayHit.collider.gameObject.name) {
		                 	// Every monster's Update runs this same test for the same click, not
		                 	// only the tapped one's.
		                 	case "TapHitArea": {
		                 		// TapHitArea is a child object, so its parent carries the
		                 		// MonsterController.
		                 		MonsterController tappedMonster = rayHit.collider.gameObject.transform.parent.GetComponent<MonsterController>();
		                 		if (tappedMonster != null && tappedMonster.tapId == tapId) {
									if (tappedMonster.IsLeaderMonster) {
										tappedMonster.Weather();
									}
		                 		}
								break;
							}
		                 	case "MonsterPrefab(Clone)": {
		                 		MonsterController tappedMonster = rayHit.collider.gameObject.GetComponent<MonsterController>();
		                 		if (tappedMonster != null && tappedMonster.tapId == tapId) {
									if (tappedMonster.IsLeaderMonster) {
										tappedMonster.Weather();
									}
		                 		}
								break;
							}
		                 }
		            }
		        }
			}
		}
	}
	#endregion
	
	#region command
	/// <summary>
	/// The command runs only when the effect is ready and the tutorial allows it. DeactivateEffect
	/// runs before the command starts.
	/// </summary>
	public void Weather() {
		if (animController.IsEffectReady && GameTutorialController.CanUseWeatherCommand()) {
			animController.DeactivateEffect();
			ExecuteWeatherCommand();
		}
	}
	#endregion

	#region check
	/// <summary>
	/// CheckFalling runs before the blow-up return, so landing is still reported after a blow-up,
	/// while every other probe stops.
	/// </summary>
	void UpdateCollisionCheck() {
		CheckFalling();
		if (isBlowUp) {
			return;
		}

		CheckCollideCoin();
		CheckCollideBoss();
		CheckCollideRock();
		CheckCollideRockFall();
		CheckCollideHole();
		CheckCollideBrock();
		CheckCollideJaki();

		CheckUnimeDistance();
	}

	/// <summary>
	/// Worked example: a leader with live Unime at distances 15 and 9 keeps 9, and since 9 &lt; 12
	/// that one is flagged as the target. If the nearest were 15, the current target would be
	/// unflagged and dropped. The starting cap of 100 ignores anything farther away.
	/// </summary>
	private void CheckUnimeDistance() {
		if (IsLeaderMonster) {
			// This only runs for leaders, and it searches the whole scene by tag on every probe
			// call.
			GameObject[] unimeList = GameObject.FindGameObjectsWithTag("Unime");
			float minDist = 100f;
			GameObject nearestDefaultUnime = null;
			foreach (GameObject unimeGo in unimeList) {
				UnimeController unimeCon = unimeGo.GetComponent<UnimeController>();
				if (unimeCon != null && !unimeCon.isDead) {
					float dist = Vector3.Distance(unimeGo.transform.position, gameObject.transform.position);
					if (dist < minDist) {
						minDist = dist;
						nearestDefaultUnime = unimeGo;
					}
				}
			}
			
			if (minDist < 12f) {
				if (nearestDefaultUnime != null) {
					targetUnime = nearestDefaultUnime.GetComponent<UnimeController>();
					targetUnime.isPinch = true;
					targetUnime.isTarget = true;
				}
			}
			else {
				if (targetUnime != null) {
					targetUnime.isPinch = false;
					targetUnime.isTarget = false;
					targetUnime = null;
				}
			}
		}
	}

	/// <summary>
	/// Waits resumeTime, then polls frontCheck2 once per frame. It stops when nothing is there,
	/// when an OK rock that isn't falling is found, or after 2 seconds of unpaused time. Then it
	/// lets marching resume.
	/// </summary>
	IEnumerator WaitFallingRocks(float resumeTime) {
		yield return new WaitForSeconds(resumeTime);

		float time = 0f;
		while (time < 2.0f) {
			// The layers are distinct bits, so adding them gives the same mask as OR.
			int layerMask = (1 << LayerMask.NameToLayer("Rock")) + (1 << LayerMask.NameToLayer("Hole"))
				+ (1 << LayerMask.NameToLayer("Floor"));
			
			Collider2D[] frontHits = Physics2D.OverlapPointAll(frontCheck2.position, layerMask);
			if (frontHits == null || frontHits.Length == 0) {
				break;
			}

			bool isSettled = false;
			foreach (Collider2D hit in frontHits) {
				if (hit.tag == "Rock" || hit.tag == "Rock2x") {
					RockController rockController = hit.gameObject.GetComponent<RockController>();
					if (rockController != null) {
						if (rockController.status == RockStatus.STATUS_OK) {
							if (!rockController.IsFalling) {
								isSettled = true;
								break;
							}
						}
					}
				}
			}
			if (isSettled) {
				break;
			}

			yield return null;
			// Time only builds up while unpaused, so a pause stretches the 2 second limit in real
			// time.
			if (isPause == false) {
				time += Time.deltaTime;
			}
		}

		isWaitMarch = false;
	}

	/// <summary>
	/// Reads rocks at frontCheck2 and decides, per species, between pushing, breaking, jumping or
	/// waiting. For a single rock, the branch that sets isPushing true also clears rtn. A true
	/// return therefore needs several rocks or an isPushing left true by an earlier call.
	/// </summary>
	public bool CheckCollideRock() {
		bool rtn = false;
		// 障害物の取得
		int layerMask = (1 << LayerMask.NameToLayer("Rock")) + (1 << LayerMask.NameToLayer("Hole"))
			+ (1 << LayerMask.NameToLayer("Floor"));
		Collider2D[] frontHits = Physics2D.OverlapPointAll(frontCheck2.position, layerMask);
		bool isPossibleJump = false;
		foreach (Collider2D hit in frontHits) {
			if (hit.tag == "Rock" || hit.tag == "Rock2x") {
				// This is overwritten for each rock, so the last rock in the array becomes the
				// target that BreakRockStart and CheckTargetRockStatus use.
				targetRockController = hit.gameObject.GetComponent<RockController>();
				if (targetRockController != null) {
					if (targetRockController.status == RockStatus.STATUS_OK) {
						// 正面に岩
						rtn = true;
						if (MonsterSpeciesExt.IsNative(monsterId)) {
							if (targetRockController.isGrounded) {
								// 地上
								if (targetRockController.IsStackHorizontal) {
									// 積み上がって隙間がない
									isPossibleJump = true;
								}
								else if (targetRockController.IsStackCharacter) {
									// キャラ以外に引っかかっているので圧し続ける
									isPushing = false;
									rtn = true;
								}
								else {
									// 圧す
									isPushing = true;
									rtn = false;
								}
							}
							else {
								// 空中
								if (isPushing) {
									// A rock that leaves the ground mid-push stops marching, and
									// WaitFallingRocks waits for it to settle.
									isWaitMarch = true;
									StartCoroutine(WaitFallingRocks(0.12f));
								}
								isPushing = false;
							}
						}
						else if (MonsterSpeciesExt.IsDebu(monsterId)) {
							// This event is sent on every probe call while an OK rock is in front.
							fsm_Reaction.Fsm.Event("EVT_ROCK_BREAK");
						}
						else {
							isPossibleJump = true;
						}
					}
				}
			}
		}

		if (isPossibleJump) {
			// ジャンプしても絶対に飛び越えられない時は無視できるようにする
			bool isImpossibleJump = true;
			layerMask = (1 << LayerMask.NameToLayer("Rock")) + (1 << LayerMask.NameToLayer("Floor"));
			Collider2D[] jumpHits = Physics2D.OverlapPointAll(jumpCheck.position, layerMask);
			foreach (Collider2D hit in jumpHits) {
				if (hit.tag == "Block" || hit.tag == "Rock" || hit.tag == "Rock2x") {
					isImpossibleJump = false;
				}
			}
			if (isImpossibleJump) {
				rtn = false;
				animController.IsPushRock = false;
				// Turning the box collider into a trigger lets the monster pass through the rock
				// during the jump.
				GetComponent<BoxCollider2D>().isTrigger = true;
				fsm_Reaction.Fsm.Event("EVT_ROCK_JUMP");
			}
			else {
				// とんでも追加者のため1段ジャンプ
				fsm_Reaction.Fsm.Event("EVT_ROCK_TOOHIGH");
			}
		}

		// An empty probe ends any push, which the change check below then turns into a release.
		if (frontHits.Length == 0) {
			isPushing = false;
		}

		// isPushingを押してるときのみtriggerをはずす
		if (preIsPushing != isPushing && MonsterSpeciesExt.IsNative(monsterId)) {
			if (isPushing) {
				animController.IsPushRock = true;
				fsm_Reaction.Fsm.Event("EVT_ROCK_PUSH");
				GetComponent<BoxCollider2D>().isTrigger = false;
			}
			else {
				animController.IsPushRock = false;
				fsm_Reaction.Fsm.Event("EVT_ROCK_RELEASE");
				GetComponent<BoxCollider2D>().isTrigger = true;
			}
		}
		preIsPushing = isPushing;
		
		return (rtn && isPushing);
	}

	/// <summary>
	/// Returns whether a blocking rock is in front. For native species only horizontally stacked
	/// rocks count, so the last Rock or Rock2x in the array decides the result.
	/// </summary>
	public bool CheckCollideFront() {
		bool rtn = false;
		// 障害物の取得
		int layerMask = 1 << LayerMask.NameToLayer("Rock");
		Collider2D[] frontHits = Physics2D.OverlapPointAll(frontCheck2.position, layerMask);
		foreach (Collider2D hit in frontHits) {
			// 正面に岩
			if (hit.tag == "Rock") {
				rtn = true;
				if (MonsterSpeciesExt.IsNative(monsterId)) {
					if (!hit.gameObject.GetComponent<RockController>().IsStackHorizontal) {
						// 圧し岩以外は触らない
						rtn = false;
					}
				}
			}
			if (hit.tag == "Rock2x") {
				rtn = true;
				if (MonsterSpeciesExt.IsNative(monsterId)) {
					if (!hit.gameObject.GetComponent<RockController>().IsStackHorizontal) {
						// 圧し岩以外は触らない
						rtn = false;
					}
				}
			}
		}

		return rtn;
	}

	private void CheckCollideRockFall() {
		// 障害物の取得
		int layerMask = 1 << LayerMask.NameToLayer("Rock");
		// Every OK rock overlapping headCheck sends EVT_HIT_FALLROCK, once per rock per call.
		Collider2D[] hits = Physics2D.OverlapPointAll(headCheck.position, layerMask);
		foreach (Collider2D hit in hits) {
			if (hit.tag == "Rock" || hit.tag == "Rock2x") {
				targetRockController = hit.gameObject.GetComponent<RockController>();
				if (targetRockController.status == RockStatus.STATUS_OK) {
					fsm_Reaction.Fsm.Event("EVT_HIT_FALLROCK");
				}
			}
		}
	}

	public bool CheckCollideBrock() {
		bool rtn = false;
		// 障害物の取得
		int layerMask = 1 << LayerMask.NameToLayer("Floor");
		Collider2D[] hits1 = Physics2D.OverlapPointAll(frontCheck1.position, layerMask);
		bool isPossibleJump = false;
		foreach (Collider2D hit in hits1) {
			if (hit.tag == "Block") {
				rtn = true;
				isPossibleJump = true;
			}
		}
		if (hits1.Length == 0) {
			// frontCheck2 is read only when frontCheck1 finds no Floor-layer collider at all, even
			// one that isn't a Block.
			Collider2D[] hits2 = Physics2D.OverlapPointAll(frontCheck2.position, (1 << LayerMask.NameToLayer("Floor")));
			foreach (Collider2D hit in hits2) {
				if (hit.tag == "Block") {
					rtn = true;
					isPossibleJump = true;
				}
			}
		}
		
		if (isPossibleJump) {
			// ジャンプしても絶対に飛び越えられない時は無視できるようにする
			bool isImpossibleJump = true;
			layerMask = (1 << LayerMask.NameToLayer("Floor")) + (1 << LayerMask.NameToLayer("Rock"));
			Collider2D[] jumpHits = Physics2D.OverlapPointAll(jumpCheck.position, layerMask);
			foreach (Collider2D hit in jumpHits) {
				if (hit.tag == "Block" || hit.tag == "Rock" || hit.tag == "Rock2x") {
					isImpossibleJump = false;
				}
			}
			if (isImpossibleJump) {
				rtn = false;
				fsm_Reaction.Fsm.Event("EVT_SIMPLE_JUMP");
			}
			else {
				// とんでも追加者のため1段ジャンプ
				fsm_Reaction.Fsm.Event("EVT_BROCK_TOOHIGH");
			}
		}
		
		// 障害物の取得
		Collider2D[] downHits = Physics2D.OverlapPointAll(slopeCheck.position, layerMask);
		foreach (Collider2D hit in downHits) {
			if (hit.tag == "SlopeDown") {
				fsm_Reaction.Fsm.Event("EVT_SIMPLE_JUMP");
			}
		}
		
		return rtn;
	}

	private void CheckCollideHole() {
		// 障害物の取得
		int layerMask = 1 << LayerMask.NameToLayer("Hole");
		// Each Hole at the front probe sends one jump event.
		Collider2D[] hits1 = Physics2D.OverlapPointAll(frontCheck1.position, layerMask);
		foreach (Collider2D hit in hits1) {
			if (hit.tag == "Hole") {
				fsm_Reaction.Fsm.Event("EVT_SIMPLE_JUMP");
			}
		}

		if (hits1.Length == 0) {
			Collider2D[] hits2 = Physics2D.OverlapPointAll(frontCheck2.position, layerMask);
			foreach (Collider2D hit in hits2) {
				if (hit.tag == "Hole") {
					fsm_Reaction.Fsm.Event("EVT_SIMPLE_JUMP");
				}
			}
		}

		bool isSkip = false;

		// Digging needs a Kaiju species that isn't already acting and an untouched hole. Example:
		// with the hole at x = 10, a monster at 10.5 digs, while one at 10.8 is already past and
		// doesn't.
		Collider2D[] digHits = Physics2D.OverlapPointAll(digCheck.position, layerMask);
		foreach (Collider2D hit in digHits) {
			if (hit.tag == "Hole") {
				// 垂直方向
				if (IsActSkill == false && MonsterSpeciesExt.IsKaiju(monsterId)) {
					HoleController holeCon = hit.gameObject.GetComponent<HoleController>();
					if (holeCon.status == HoleStatus.DEFAULT) {
						// まだ開けてない穴
						Vector3 monsterPos = transform.position;
						// 0.79499996f is one float step below 0.795f.
						if (monsterPos.x <= holeCon.transform.position.x + 0.79499996f) {
							targetHoleController = holeCon;
							targetHoleController.DigHole();
							fsm_Reaction.Fsm.Event("EVT_HOLE_DIG");
							IsActSkill = true;
						}
					}
				}
			}
		}

		if (isSkip == false) {
			int layerMask2 = 1 << LayerMask.NameToLayer("HoleHit");
			Collider2D[] buryHits = Physics2D.OverlapPointAll(buryCheck.position, layerMask2);
			foreach (Collider2D hit in buryHits) {
				// HoleHit is a child of the hole, so the HoleController is read from the parent.
				// Burying needs a Worm, an EMPTY hole with no bury started, and the monster at or
				// left of the hole's center.
				if (MonsterSpeciesExt.IsWorm(monsterId) && hit.tag == "HoleHit") {
					targetHoleController = hit.gameObject.transform.parent.GetComponent<HoleController>();
					if (IsActSkill == false
						&& targetHoleController.status == HoleStatus.EMPTY
						&& targetHoleController.isBuryStart == false) {
						// 水平方向
						Vector3 monsterPos = transform.position;
						if (monsterPos.x <= targetHoleController.transform.position.x) {
							fsm_Reaction.Fsm.Event("EVT_HOLE_BURY");
							targetHoleController.BuryHoleStart();
							IsActSkill = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Example: three ungrounded calls with nothing at fallCheck count 1, 2, 3, and the third (3
	/// &gt; 2) starts the fall. Any hit, or an ongoing fall, resets the counter, and landing while
	/// falling sends EVT_FALL_COMP.
	/// </summary>
	void CheckFalling() {
		if (controller.isGrounded) {
			if (isFalling) {
				isFalling = false;
				fallBufferCount = 0;
				fsm_Reaction.Fsm.Event("EVT_FALL_COMP");
			}
		}
		else {
			int layerMask = (1 << LayerMask.NameToLayer("Hole"))
				+ (1 << LayerMask.NameToLayer("HoleHit"))
					+ (1 << LayerMask.NameToLayer("Floor"))
					+ (1 << LayerMask.NameToLayer("Rock"))
					+ (1 << LayerMask.NameToLayer("Block"));
			Collider2D[] hits = Physics2D.OverlapPointAll(fallCheck.position, layerMask);
			if (isFalling == false && hits.Length == 0) {
				fallBufferCount++;
				if (fallBufferCount > 2) {
					isFalling = true;
					fsm_Reaction.Fsm.Event("EVT_FALL_START");
				}
			}
			else {
				fallBufferCount = 0;
			}
		}
	}

	private static readonly string[] kTagsCoin = new string[] { "Coin" };
	private static readonly string[] kTagsItem = new string[] { "Kakera", "EnergyBall" };

	/// <summary>
	/// Only frogs that aren't dragging probe here. Floor or Block at coinCheck1 cancels everything,
	/// coins are tried before items, and coinCheck2 is read only when coinCheck1 finds neither.
	/// </summary>
	private void CheckCollideCoin() {
		if (MonsterSpeciesExt.IsFrog(monsterId) == false || isDragging) {
			return;
		}

		int layerMask = (1 << LayerMask.NameToLayer("Floor"));
		Collider2D[] hits1 = Physics2D.OverlapPointAll(coinCheck1.position, layerMask);
		foreach (Collider2D hit in hits1) {
			if (hit.tag == "Floor" || hit.tag == "Block") {
				return;
			}
		}

		if(CheckCollideCoinSub(coinCheck1.position) == false) {
			CheckCollideCoinSub(coinCheck2.position);
		}
	}

	private bool CheckCollideCoinSub(Vector3 position) {
		if (CheckCollideCoinSubSub(position,
				(1 << LayerMask.NameToLayer("Coin")), kTagsCoin, "EVT_DRAG_COIN")) {
			return true;
		}
		return CheckCollideCoinSubSub(position,
				(1 << LayerMask.NameToLayer("Items")), kTagsItem, "EVT_DRAG_ITEM");
	}

	private bool CheckCollideCoinSubSub(Vector3 position, int layerMask, string[] tags, string eventName) {
		Collider2D[] hits = Physics2D.OverlapPointAll(position, layerMask);
		foreach (Collider2D hit in hits) {
			// The first hit with a listed tag is recorded and ends the search, even when it can't
			// be dragged. That also stops the coinCheck2 fallback.
			if (Array.IndexOf(tags, hit.tag) >= 0) {
				hitItems.Clear();
				hitItems.Add(hit.gameObject);
				StageItemController item = hit.gameObject.GetComponent<StageItemController>();
				if (item != null && item.IsMovable && !item.IsGotten) {
					fsm_Reaction.Fsm.Event(eventName);
					isDragging = true;
				}
				return true;
			}
		}
		return false;
	}

	private void CheckCollideJaki() {
		// 障害物の取得
		int layerMask = 1 << LayerMask.NameToLayer("Jaki");
		// The first hit at jakiCheck1 returns right away, so jakiCheck2 is only checked when
		// jakiCheck1 finds none. There, every hit is handled. A ready shield absorbs a hit in
		// place of EVT_HIT_JAKI.
		Collider2D[] hits1 = Physics2D.OverlapPointAll(jakiCheck1.position, layerMask);
		foreach (Collider2D hit in hits1) {
			if (hit.tag == "Jaki") {
				hit.gameObject.GetComponent<JakiController>().ShowAttack();
				if (animController.IsShieldReady) {
					animController.DeactivateShield();
				}
				else {
					fsm_Reaction.Fsm.Event("EVT_HIT_JAKI");
				}
				return;
			}
		}
		
		Collider2D[] hits2 = Physics2D.OverlapPointAll(jakiCheck2.position, layerMask);
		foreach (Collider2D hit in hits2) {
			if (hit.tag == "Jaki") {
				hit.gameObject.GetComponent<JakiController>().ShowAttack();
				if (animController.IsShieldReady) {
					animController.DeactivateShield();
				}
				else {
					fsm_Reaction.Fsm.Event("EVT_HIT_JAKI");
				}
			}
		}
		
	}

	private void CheckCollideBoss() {
		// 64 is the fallback goal x when no gameComponentController is set. EVT_HIT_BOSS fires on
		// every call past the goal, but the controller is told only once.
		float minX = 64f;
		if (gameComponentController != null) {
			minX = gameComponentController.GetGoalPosX();
		}
		if (transform.position.x > minX) {
			fsm_Reaction.Fsm.Event("EVT_HIT_BOSS");
			if (isReachedBoss == false) {
				if (gameComponentController != null) {
					gameComponentController.CheckReachedGoalMonsters(gameObject);
				}
				isReachedBoss = true;
			}
		}
	}

	/// <summary>
	/// The same sequence as DeadEnd: unregister, notify onDead, then destroy the GameObject.
	/// </summary>
	public void JakiDead() {
		if (gameComponentController != null) {
			gameComponentController.RemoveMonster(gameObject);
		}
		if (onDead != null) {
			onDead(this);
		}
		GameObject.Destroy(gameObject);
	}

	public void DeadEnd() {
		if (gameComponentController != null) {
			gameComponentController.RemoveMonster(gameObject);
		}
		if (onDead != null) {
			onDead(this);
		}
		GameObject.Destroy(gameObject);
	}
	#endregion
	
	#region update_action
	// 特殊移動
	public void BlowUp() {
		// Nothing else sets isBlowUp, so from here on trigger pickups and every probe after
		// CheckFalling stop for this monster.
		isBlowUp = true;

		// ジャンプ感を駆ける
		GameObject go;
		Vector3 effectPos = gameObject.transform.position;
		effectPos.z = effectPos.z - 1;
		go = Instantiate(HitEffectPrefab, effectPos, Quaternion.identity) as GameObject;
		go.transform.parent = gameObject.transform.parent;

		// Random.Range returns a value between the bounds, so jumpVx lands in −16.5 to −15.5.
		// Vertical speed becomes sqrt(jumpVy × 1.2 × 25), which is 21.2 for jumpVy = 15 and 24.5
		// for jumpVy = 20.
		jumpVx = UnityEngine.Random.Range(-15.5f, -16.5f);
		jumpVy = UnityEngine.Random.Range(15f, 20f);

		velocity = controller.velocity;
		velocity.y = Mathf.Sqrt(jumpVy * jumpHeight * -gravity);
		controller.move(velocity * Time.deltaTime);
	}

	public void Update_BlowUp() {
		// ジャンプ
		velocity = controller.velocity;
		// The x speed eases toward the leftward jumpVx chosen in BlowUp while gravity keeps
		// acting.
		velocity.x = Mathf.Lerp(velocity.x, normalizedHorizontalSpeed * jumpVx, Time.deltaTime * inAirDamping);
		velocity.y += gravity * Time.deltaTime;
		controller.move(velocity * Time.deltaTime);
	}

	// 特殊移動
	public void DigHoleComp() {
		// This uses the hole chosen by CheckCollideHole.
		targetHoleController.DigHoleComp();
		IsActSkill = false;
	}

	public void BuryHole() {
		targetHoleController.BuryHole();
		IsActSkill = false;
	}

	public void BreakRockStart() {
		// This uses the last rock recorded by CheckCollideRock or CheckCollideRockFall.
		targetRockController.BreakeStart();
		IsActSkill = true;
	}

	public void BreakRockComp() {
		IsActSkill = false;
	}

	/// <summary>
	/// Returns true when there is no target rock or the target rock is broken.
	/// </summary>
	public bool CheckTargetRockStatus() {
		bool rtn = false;
		if (targetRockController == null) {
			rtn = true;
		}
		else {
			rtn = (targetRockController.status == RockStatus.STATUS_BROKEN);
		}
		return rtn;
	}

	public void DragDownCoin() {
		DragDownItem();
	}

	public void DragDownItem() {
		// Only the recorded item is dragged, and only when no other skill is active. isDragging is
		// cleared either way, so coin probing resumes.
		if (hitItems.Count > 0 && IsActSkill == false &&
			hitItems[0] != null) {
			StageItemController item = hitItems[0].GetComponent<StageItemController>();
			if (item != null) {
				item.DragDown();
				IsActSkill = true;
			}
		}
		isDragging = false;
	}

	public void DragDownComp() {
		IsActSkill = false;
	}

	public void AddCallBackAtPushing() {
	}

	public void AddCallBackAtWaiting() {
	}
	
	/// <summary>
	/// Each call adds another handler, and each added handler sends HOLE_FILLED when the hole
	/// reports it is filled.
	/// </summary>
	public void AddCallBackAtFall() {
		if (targetHoleController != null) {
			targetHoleController.BuryCallback += () => {
				fsm_Reaction.Fsm.Event("HOLE_FILLED");
			};
		}
	}
	#endregion

	/// コライダにあたった場合の処理
	public void onTriggerEnterEvent(Collider2D col) {
		if (this == null || gameObject == null) {
			UnityEngine.Debug.LogWarning("MonsterController#onTriggerEnterEvent, this=" + this + ", gameObject == null");
			UnityEngine.Debug.LogWarning("  col: " + col + ", tag=" + col.tag);
			return;
		}

		// Blown-up monsters and monsters that reached the goal don't collect items.
		if(isBlowUp || isReachedBoss) {
			return;
		}
		
		switch(col.tag) {
		   	// アイテム系の当たり判定
			case "Coin": {
				StageItemController item = col.gameObject.GetComponent<StageItemController>();
				// IsGotten stops the same item from being counted again.
				if (item != null && !item.IsGotten) {
					if (gameComponentController != null) {
						gameComponentController.GetCoin();
					}
					item.GetItem();
				}
				break;
			}
			case "Kakera": {
				KakeraController kakera = col.gameObject.GetComponent<KakeraController>();
				if (kakera != null && !kakera.IsGotten) {
					if (gameComponentController != null) {
						gameComponentController.GetKakera(kakera.indexInList);
					}
					kakera.GetItem();
				}
				break;
			}
			case "EnergyBall": {
				StageItemController item = col.gameObject.GetComponent<StageItemController>();
				if (item != null && !item.IsGotten) {
					if (gameComponentController != null) {
						gameComponentController.GetEnergyBall();
					}
					item.GetItem();
				}
				break;
			}
		}
	}
	
	public void onTriggerStayEvent (Collider2D col) {
		if(isBlowUp || isReachedBoss) {
			return;
		}
	}
	
	#region FSM_CallBack
	public void March_Start() {
		fsm_Control.Fsm.Event("MARCHING_START");
	}
	
	public void Move_Start() {
		fsm_Control.Fsm.Event("EVT_MOVE_START");
	}
	
	public void Move_End() {
		fsm_Control.Fsm.Event("EVT_MOVE_END");
	}

	public void PauseMove() {
		isPause = true;
		animController.PauseMove();
	}
	
	public void ResumeMove() {
		isPause = false;
		animController.ResumeMove();
	}
	#endregion

	#region weather_action
	private void ExecuteWeatherCommand() {
		SoundDataManager soundData = SoundDataManager.Instance;
		GameSceneDataManager gameSceneData = GameSceneDataManager.Instance;
		SelectedItem confirmItem = gameSceneData.confirmedItem;
		// The hit area is disabled before the species is checked, so even a monster that matches
		// no weather branch loses it.
		tapHitArea.SetActive(false);

		//汎用エフェクト生成
		Vector3 pos = gameObject.transform.position;
		// The effect goes to the main camera's viewport center but keeps the monster's z.
		Vector2 viewCenter = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 0.5f));
		pos.x = viewCenter.x;
		pos.y = viewCenter.y;

		if (MonsterSpeciesExt.IsSnail(monsterId)) {
			// 雨
			ExecuteRainCommand(pos, soundData, confirmItem);
		}
		else if (MonsterSpeciesExt.IsElephant(monsterId)) {
			// 地震
			ExecuteQuakeCommand(pos, soundData, confirmItem);
		}
		else if (MonsterSpeciesExt.IsKaze(monsterId)) {
			// 風
			ExecuteWindCommand(pos, soundData, confirmItem);
		}
		else if (MonsterSpeciesExt.IsTokage(monsterId)) {
			// 雷
			ExecuteThunderCommand(pos, soundData, confirmItem);
		}
	}

	/// <summary>
	/// The four weather commands share one pattern: reaction event, effect and sound, a hit on the
	/// targeted live Unime with item drops, optional magnet attraction, then timed cleanup. Rain
	/// waits 2.5 s, and the effect is destroyed 2.4 s later, at 4.9 s.
	/// </summary>
	private void ExecuteRainCommand(Vector3 pos, SoundDataManager soundData, SelectedItem confirmItem) {
		fsm_Reaction.Fsm.Event("EVT_WEATHER_START");
		
		GameObject command = AnimationCacheManager.Instance.GetEffectPrefab(WeatherEffect.EFFECT_AME);
		weatherCommandGO = Instantiate(command, pos, Quaternion.identity) as GameObject;
		soundData.PlayWetherAme(weatherCommandGO.gameObject.GetComponent<AudioSource>());

		if (targetUnime != null && !targetUnime.isDead) {
			targetUnime.DeadAme();
			if (gameComponentController != null) {
				gameComponentController.DropItemsAme(targetUnime.transform.position);
				if (confirmItem != null && confirmItem.itemId == ItemId.MAGNET) {
					StartCoroutine(attractDropItems());
				}
			}
		}

		// Quake, wind and thunder use 1.68, 1.4 and 3.4 seconds here.
		StartCoroutine(destroyWeatherGO(2.5f));
	}
	
	private void ExecuteQuakeCommand(Vector3 pos, SoundDataManager soundData, SelectedItem confirmItem) {
		fsm_Reaction.Fsm.Event("EVT_WEATHER_START");
		
		GameObject command = AnimationCacheManager.Instance.GetEffectPrefab(WeatherEffect.EFFECT_JISHIN);
		weatherCommandGO = Instantiate(command, pos, Quaternion.identity) as GameObject;
		soundData.PlayWetherJishin(weatherCommandGO.gameObject.GetComponent<AudioSource>());

		if (targetUnime != null && !targetUnime.isDead) {
			targetUnime.DeadJishin();
			if (gameComponentController != null) {
				gameComponentController.DropItemsJishin(targetUnime.transform.position);
				if (confirmItem != null && confirmItem.itemId == ItemId.MAGNET) {
					StartCoroutine(attractDropItems());
				}
			}
		}
		
		StartCoroutine(destroyWeatherGO(1.68f));
	}
	
	private void ExecuteWindCommand(Vector3 pos, SoundDataManager soundData, SelectedItem confirmItem) {
		fsm_Reaction.Fsm.Event("EVT_WEATHER_START");
		
		GameObject command = AnimationCacheManager.Instance.GetEffectPrefab(WeatherEffect.EFFECT_KAZE);
		weatherCommandGO = Instantiate(command, pos, Quaternion.identity) as GameObject;
		soundData.PlayWetherKaze(weatherCommandGO.gameObject.GetComponent<AudioSource>());

		if (targetUnime != null && !targetUnime.isDead) {
			targetUnime.DeadKaze();
			if (gameComponentController != null) {
				gameComponentController.DropItemsKaze(targetUnime.transform.position);
				if (confirmItem != null && confirmItem.itemId == ItemId.MAGNET) {
					StartCoroutine(attractDropItems());
				}
			}
		}
		
		StartCoroutine(destroyWeatherGO(1.4f));
	}
	
	private void ExecuteThunderCommand(Vector3 pos, SoundDataManager soundData, SelectedItem confirmItem) {
		fsm_Reaction.Fsm.Event("EVT_WEATHER_START");
		
		GameObject command = AnimationCacheManager.Instance.GetEffectPrefab(WeatherEffect.EFFECT_KAMINARI);
		weatherCommandGO = Instantiate(command, pos, Quaternion.identity) as GameObject;
		soundData.PlayWetherKaminari(weatherCommandGO.gameObject.GetComponent<AudioSource>());

		if (targetUnime != null && !targetUnime.isDead) {
			targetUnime.DeadKaminari();
			if (gameComponentController != null) {
				gameComponentController.DropItemsKaminari(targetUnime.transform.position);
				if (confirmItem != null && confirmItem.itemId == ItemId.MAGNET) {
					StartCoroutine(attractDropItems());
				}
			}
		}
		
		StartCoroutine(destroyWeatherGO(3.4f));
	}
	
	IEnumerator attractDropItems() {
		// The pull goes toward where the monster stands 3 seconds later, not where it stood when
		// the command started.
		yield return new WaitForSeconds(3f);
		gameComponentController.AttractDropItemsToTarget(gameObject.transform.position);
	}

	IEnumerator destroyWeatherGO(float waitDestroy) {
		yield return new WaitForSeconds(waitDestroy);
		// weatherCommandGO is read after the wait, so a newer command started in between would
		// have its effect scheduled for destruction instead.
		Destroy(weatherCommandGO, 2.4f);
		if (gameComponentController != null) {
			gameComponentController.SortWeatherReadyMonster();
		}
		fsm_Reaction.Fsm.Event("EVT_WEATHER_END");
	}
	#endregion

	public void JumpUp() {
		if (isPause) {
			return;
		}
		// Only the vertical speed is replaced, and Update_Jumping takes over the arc.
		velocity = controller.velocity;
		velocity.y = Mathf.Sqrt(jumpVy * jumpHeight * -gravity);
		controller.move(velocity * Time.deltaTime);
	}

	public void Update_Ideling() {
		if (isPause) {
			return;
		}
		
		// スケール調整
		if (transform.localScale.x < 0f) {
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}

		velocity = controller.velocity;
		// Idle keeps gravity but no horizontal drift.
		velocity.x = 0;
		velocity.y += gravity * Time.deltaTime;
		controller.move(velocity * Time.deltaTime);
		if (isWaitMarch == false) {
			UpdateCollisionCheck();
		}
	}
	
	public void Update_Walking() {
		if (isPause) {
			return;
		}
		
		// スケール調整
		if (transform.localScale.x < 0f) {
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}

		velocity = controller.velocity;
		velocity.y += gravity * Time.deltaTime;
		if (controller.isGrounded) {
			// On the ground x eases toward runSpeed × speedConvert. In the air it is zero, so the
			// monster drops straight down.
			velocity.x = Mathf.Lerp(velocity.x, normalizedHorizontalSpeed * runSpeed * speedConvert, Time.deltaTime * groundDamping);
		} else {
			velocity.x = 0;
		}

		if (isWaitMarch == false) {
			if (isPushing) {
				// While pushing, the monster moves by a fixed 1.26 units per second through the
				// transform, and its controller gets no horizontal speed.
				transform.position += new Vector3((1.26f * Time.deltaTime), 0.0f, 0.0f);
				velocity.x = 0;
				velocity.y += gravity * Time.deltaTime;
				controller.move(velocity * Time.deltaTime);
			}
			else {
				controller.move(velocity * Time.deltaTime);
			}
			UpdateCollisionCheck();
		}
	}

	public void Update_Jumping() {
		if (isPause) {
			return;
		}
		
		// ジャンプ
		velocity = controller.velocity;
		// The x speed eases toward normalizedHorizontalSpeed × jumpVx (1.6 by default) as gravity
		// bends the arc.
		velocity.x = Mathf.Lerp(velocity.x, normalizedHorizontalSpeed * jumpVx, Time.deltaTime * inAirDamping);
		velocity.y += gravity * Time.deltaTime;

		controller.move(velocity * Time.deltaTime);
	}
}
