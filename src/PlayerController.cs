/*
 * Moves one player piece along a path of pointers from PointerManager and resolves what it
 * touches. Start builds three item-slot sprites and the effect and smoke objects, and three frames
 * later a chain of three trailing ghost slots. FixedUpdate runs a one-time setup once
 * GamePlayManager reports the start, then steps toward the current pointer and calls changePointer
 * on arrival. OnTriggerEnter handles finish and ghost-still tiles, pickups, enemies, switches,
 * bridges and fail tiles; an enemy either spends a matching item and runs the timed EnemyRemove
 * coroutine or ends the game through gameFailQuick. pointerArrNum picks the lineStatList entry
 * behind movement, clips and most fail markers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour {
	/// <summary>
	/// Values start at 1 and are compared as ints with the ghost's ghostColor and the finish tile's
	/// finishColor, so those enums have to number their colors the same way.
	/// </summary>
	public enum PLAYERCOLOR : int
	{
		BLACK = 1, RED, BLUE, PURPLE
	}
	/// <summary>
	/// NONE (-1) marks an empty slot; the others, from BONE = 0 to TANK = 5, double as indexes into
	/// gameManager.ItemIcon in getItem, so that array needs its icons in this order.
	/// </summary>
	public enum ITEMSLOT : int 
	{
		NONE = -1, BONE, FIREGUN, FROG, PAPER, PARASOL, TANK
	}

	/// <summary>
	/// Holds the item kept in each of the three slots; Start replaces it with a fresh three-entry
	/// array, as it does itemSlotObj.
	/// </summary>
	public ITEMSLOT[] itemSlot;

	public PLAYERCOLOR playerColor = PLAYERCOLOR.BLACK;
	public GamePlayManager gameManager;

	//리모컨 포인터 관리 스크립트
	[HideInInspector]
	public PointerManager pointerManager;
	public LineManager lineManager;

	/// <summary>
	/// Set when the last pointer is reached, or at start when there is no path to walk (fewer than
	/// two pointers).
	/// </summary>
	public bool bMoveEnd = false;
	/// <summary>
	/// One-shot latch so the start-of-game setup in FixedUpdate runs only on the first physics step
	/// after gameManager.gameStart turns true.
	/// </summary>
	public bool gameOn = false;

	/// <summary>
	/// Index of the next ghost slot that ghostSlotMoveOn will release; it returns to 0 once all
	/// slots are released.
	/// </summary>
	private int ghostNum = 0;

	//플레이어 이동
	public bool moveOn = false;

	//플레이어 이동속도
	private float speed = 2;
	/// <summary>
	/// Animator on a child object; Start offsets it by -0.2 in z, and its PlayerAni integer selects
	/// the walking and idle clips.
	/// </summary>
	public Animator anim;

	//포인터의 X좌표 리스트 인덱스 번호
	public int pointerX = 0;
	//포인터의 Z좌표 리스트 인덱스 번호
	public int pointerZ = 0;
	//포인터 리스트 인덱스 번호
	public int pointerArrNum = 0;
	//유령 슬롯 3개
	public GameObject ghostSlotObj;
	/// <summary>
	/// Followers built by makeGhostSlot: slot 0 follows this player and each later slot follows the
	/// one before it.
	/// </summary>
	[HideInInspector]
	public GameObject[] ghostSlot;
	/// <summary>
	/// Ghost carried in each slot, null when empty; makeGhostSlot only clears it, and the finish
	/// and ghost-still checks read it to find the last filled slot.
	/// </summary>
	[HideInInspector]
	public GameObject[] ghostObj;

	[HideInInspector]
	public int maxGhostNum = 3;

	//아이템 프리팹
	public GameObject[] itemSlotObj;

	/// <summary>
	/// While true, FixedUpdate replays the parasol effect clip for the current direction on each
	/// physics step; set by the sun branch of EnemyRemove and cleared on leaving a SunEnemy
	/// trigger.
	/// </summary>
	private bool bParasolOn = false;

	/// <summary>
	/// Set while the parasol or tank is in use, so touching further SunEnemy or WallEnemy triggers
	/// does not start another meetEnemy.
	/// </summary>
	private bool bItemUseOn = false;

	/// <summary>
	/// Set by a failed finish; the failure itself is deferred until the player next reaches a
	/// pointer, where changePointer calls gameFailQuick.
	/// </summary>
	private bool bGameFail = false;

	//아이템들
	private GameObject effectObj;
	/// <summary>
	/// effectObj and smokeObj are created in Start from gameManager's prefabs and parented to this
	/// player; effectObj shows item-use clips, smokeObj the smoke puff.
	/// </summary>
	private GameObject smokeObj;

	//초기화
	void Start () {
		// Both lookups go by object name, so the scene needs objects called GameManager and
		// LineManager carrying these components.
		gameManager = GameObject.Find("GameManager").GetComponent<GamePlayManager>();
		lineManager = GameObject.Find("LineManager").GetComponent<LineManager>();
		gameManager.playerList.Add(this);
		// Allocated here but filled by makeGhostSlot a few frames later; ghostSlot entries stay
		// null until then.
		ghostSlot = new GameObject[maxGhostNum];
		ghostObj = new GameObject[maxGhostNum];
		itemSlotObj = new GameObject[3];
		itemSlot = new ITEMSLOT[3];

		// Slot, effect and smoke positions below are taken from the animator child after this
		// offset is applied, so they line up with that child rather than the root.
		anim.gameObject.transform.localPosition = new Vector3(0, 0, -0.2f);

		//아이템 슬롯 생성
		for (int i = 0; i < itemSlotObj.Length; i++) {
			itemSlot[i] = ITEMSLOT.NONE;
			itemSlotObj[i] = new GameObject();
			itemSlotObj[i].AddComponent<SpriteRenderer>();
			itemSlotObj[i].GetComponent<SpriteRenderer>().sortingOrder = 100;
			// Slot 0 sits 1.4 units ahead in z, slots 1 and 2 sit 1.1 units ahead and 0.5 units to
			// either side, forming a small arc over the player.
			if (i == 0) {
				itemSlotObj[i].transform.position = anim.gameObject.transform.position + new Vector3(0, 0, 1.4f);
			} else if (i == 1) {
				itemSlotObj[i].transform.position = anim.gameObject.transform.position + new Vector3(-0.5f, 0, 1.1f);
			} else {
				itemSlotObj[i].transform.position = anim.gameObject.transform.position + new Vector3(0.5f, 0, 1.1f);
			}
			
			//플레이어 위로 방향 돌리기.
			itemSlotObj[i].transform.rotation = Quaternion.Euler(90,0,0);
			// Each slot is rotated 90 degrees about x so its sprite faces up, then parented so the
			// slots travel with the player.
			itemSlotObj[i].transform.localScale = new Vector3(2, 2, 0);
			itemSlotObj[i].transform.SetParent(gameObject.transform);
			itemSlotObj[i].name = "ItemSlot";
			itemSlotObj[i].layer = 9;
		}

		effectObj = Instantiate (gameManager.playerEffect);
		effectObj.transform.SetParent (gameObject.transform);
		effectObj.transform.position = anim.gameObject.transform.position;

		smokeObj = Instantiate (gameManager.smokeEffect);
		smokeObj.transform.position = anim.gameObject.transform.position;
		smokeObj.transform.SetParent (gameObject.transform);

		// The collider stays off until the game starts, so nothing triggers while the path is
		// still being set up; FixedUpdate turns it back on.
		gameObject.GetComponent<BoxCollider> ().enabled = false;

		// The ghost slots are built by a coroutine three frames from now instead of here.
		StartCoroutine (makeGhostSlot ());
	}

	//물리 함수
	void FixedUpdate () {
		//게임이 실제로 시작하면 실제적인 준비
		if (gameManager.gameStart && gameOn != true) {
			gameOn = true;
			lineManager.allObjectDragOff ();
			if (pointerManager.pointerList.Count > 1) {
				pointerManager.pointerImageChange ();
				// Index 0 is taken to be the start point, so movement aims at pointer 1 first; a
				// lone start piece is no path.
				pointerArrNum = 1;
				// Casting to int truncates toward zero, so a pointer at x = 3.0 gives 3 and one at
				// x = 2.99 gives 2; the movement test compares against these whole numbers.
				pointerX = (int)((pointerManager.pointerList [pointerArrNum]).transform.position.x);
				pointerZ = (int)((pointerManager.pointerList [pointerArrNum]).transform.position.z);
				// The collider is enabled only when there is a real path, and resized to 0.85 on
				// each axis.
				gameObject.GetComponent<BoxCollider> ().enabled = true;
				gameObject.GetComponent<BoxCollider> ().size = new Vector3 (0.85f,0.85f,0.85f);
				moveOn = true;

				// The sprite of the pointer now being walked to starts fading, and the ghost slots
				// are released one by one.
				StartCoroutine(fadeOutFuncPointer (pointerManager.pointerList [pointerArrNum].GetComponent<SpriteRenderer> ()));
				StartCoroutine (ghostSlotMoveOn ());
			} else {
				moveOn = false;
				bMoveEnd = true;
			}
		}

		// Picks the parasol clip from the direction at the current pointer; it is replayed on each
		// physics step while the flag stays set.
		if (bParasolOn) {
			if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.DOWN){
				effectObj.GetComponent<Animator> ().Play ("parasol_use_B");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.UP){
				effectObj.GetComponent<Animator> ().Play ("parasol_use_T");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.RIGHT){
				effectObj.GetComponent<Animator> ().Play ("parasol_use_R");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.LEFT){
				effectObj.GetComponent<Animator> ().Play ("parasol_use_L");
			}
		}
		//주인공 이동
		if (moveOn) {
			// Ghost slots are told to move on every step while the player moves; this needs
			// makeGhostSlot to have filled ghostSlot.
			for(int i =0;i < ghostSlot.Length; i++){
				ghostSlot[i].GetComponent<GhostSlotMove>().moveOn = true;
			}
			// Each branch moves along one axis by speed * Time.deltaTime, which inside FixedUpdate
			// is the fixed step; with speed 2 and a 0.02 s step that is 0.04 units per step.
			// Arrival counts once the player is within 0.05 of the target, with no snapping:
			// heading DOWN from z = 3 toward pointerZ = 1, it moves to about 1.04 and
			// changePointer runs on the next step. PlayerAni values 5 to 8 select the walking
			// clip.
			if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.DOWN){
				if (gameObject.transform.position.z > pointerZ + 0.05f) {
					gameObject.transform.position -= new Vector3 (0, 0, speed * Time.deltaTime);
					anim.SetInteger ("PlayerAni", 7);
				} else {
					changePointer ();
				}
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.UP){
				if (gameObject.transform.position.z < pointerZ - 0.05f) {
					gameObject.transform.position += new Vector3 (0, 0, speed * Time.deltaTime);
					anim.SetInteger ("PlayerAni", 8);
				} else {
					changePointer ();
				}
			}else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.RIGHT){
				if (gameObject.transform.position.x < pointerX - 0.05f) {
					gameObject.transform.position += new Vector3 (speed * Time.deltaTime, 0, 0);
					anim.SetInteger ("PlayerAni", 6);
				} else {
					changePointer ();
				}
			}else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.LEFT){
				if (gameObject.transform.position.x > pointerX + 0.05f) {
					gameObject.transform.position -= new Vector3 (speed * Time.deltaTime, 0, 0);
					anim.SetInteger ("PlayerAni", 5);
				} else {
					changePointer ();
				}
			}
		}
	}

	//포인터의 X좌표 Z좌표를 현재 이동해야 할 포인터로 갱신
	private void changePointer() {
		// A failed finish is only acted on here, so the player keeps walking to the next pointer
		// before the fail handling starts; the flag is cleared first so it fires once.
		if (bGameFail) {
			bGameFail = false;
			gameFailQuick ();
			return;
		}

		// Advances while a later pointer exists: with 5 pointers, index 4 is the last target, and
		// arriving there ends the walk. The next pointer's sprite starts fading before the index
		// moves on.
		if (pointerManager.pointerList.Count-1 > pointerArrNum) {
			StartCoroutine(fadeOutFuncPointer (pointerManager.pointerList [pointerArrNum + 1].GetComponent<SpriteRenderer> ()));
			pointerArrNum++;
			pointerX = (int)((pointerManager.pointerList [pointerArrNum]).transform.position.x);
			pointerZ = (int)((pointerManager.pointerList [pointerArrNum]).transform.position.z);
		} else {
			// End of path: bMoveEnd reports completion, and stopPlayer picks the idle clip from
			// the last direction.
			bMoveEnd = true;
			stopPlayer ();
			return;
		}
	}

	/// <summary>
	/// Handle of the running EnemyRemove coroutine, kept so enemyRoutineStop and failAniOn can stop
	/// it.
	/// </summary>
	private Coroutine enemymeetRoutine;

	//코루틴 멈춤
	public void enemyRoutineStop() {
		// The collider is turned off first, so no new trigger starts a fresh routine once this one
		// is stopped.
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		if (enemymeetRoutine != null) {
			StopCoroutine (enemymeetRoutine);
		}
	}

	//한붓그리기 끝나면 주인공이 멈추는 함수.
	//애니메이션 방향도 수정해줌.
	public void stopPlayer() {
		// Stops both the player and every ghost slot; used at path end, before item sequences, and
		// from meetEnemy and OnTriggerExit.
		moveOn = false;
		for(int i =0;i < ghostSlot.Length; i++){
			ghostSlot[i].GetComponent<GhostSlotMove>().moveOn = false;
		}

		//포인터가 아직 그려지지 않은 경우...
		//플레이어를 정면에 보이게
		if (pointerManager.lineStatList.Count == 0) {
			//정지상태
		} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.DOWN){
			// Idle clips use PlayerAni 1 to 4 for LEFT, RIGHT, DOWN and UP; with an empty
			// lineStatList the animator is left as it is.
			anim.SetInteger ("PlayerAni", 3);
		} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.UP){
			anim.SetInteger ("PlayerAni", 4);
		} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.RIGHT){
			anim.SetInteger ("PlayerAni", 2);
		} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.LEFT){
			anim.SetInteger ("PlayerAni", 1);
		}
	}

	/// <summary>
	/// Counterpart of stopPlayer that leaves the animator alone; EnemyRemove calls it to resume the
	/// walk after an item is used.
	/// </summary>
	private void runPlayer(){
		moveOn = true;
		for(int i =0;i < ghostSlot.Length; i++){
			ghostSlot[i].GetComponent<GhostSlotMove>().moveOn = true;
		}
	}

	//유령 슬롯을 딜레이 시간 두고 움직이게 함.
	IEnumerator ghostSlotMoveOn() {
		// Releases one slot every 0.2 s by restarting itself: slots 0, 1 and 2 start at 0.2, 0.4
		// and 0.6 s, and the run at 0.8 s resets ghostNum for the next use.
		yield return new WaitForSeconds (0.2f);
		if (ghostNum < maxGhostNum) {
			ghostSlot[ghostNum].GetComponent<GhostSlotMove>().actionStart = true;
			ghostNum++;
			StartCoroutine (ghostSlotMoveOn ());
		} else {
			ghostNum = 0;
		}
	}

	//유령슬롯 생성.
	//게임시작시 슬롯이 파괴되고 생성.
	IEnumerator makeGhostSlot() {
		// Three frames pass before the slots are built; until then ghostSlot holds only nulls.
		yield return null;
		yield return null;
		yield return null;

		for (int i = 0; i < maxGhostNum; i++) {
			ghostObj[i] = null;
			// Every slot starts on the player's position with the prefab's own rotation.
			ghostSlot[i] = Instantiate (ghostSlotObj, transform.position, ghostSlotObj.transform.rotation);
			// speed is a float, so each slot gets a copy of the current value; later changes to
			// speed here, such as during the brook jump, are not passed on.
			ghostSlot[i].GetComponent<GhostSlotMove> ().speed = speed;
			ghostSlot[i].GetComponent<GhostSlotMove> ().pointerManager = pointerManager;
			// Slot 0 follows the player and slot i follows slot i - 1, forming a chain.
			if (i == 0) {
				ghostSlot [i].GetComponent<GhostSlotMove> ().nextObj = gameObject;
			} else {
				ghostSlot[i].GetComponent<GhostSlotMove> ().nextObj = ghostSlot [i - 1];
			}
		}
	}

	//게임 실패 함수. 이동 컷.
	void gameFailQuick() {
		// Enemy routines are stopped in every case, even when the game has already ended.
		lineManager.allStopEnemyRoutine ();
		// If the level is not cleared, all players stop and the fail clip and popup show; if it is
		// cleared by now, all players stop and the clear button shows instead; once endGame is
		// set, nothing further happens.
		if (!gameManager.endGame && !gameManager.gameClearCheck()) {
			lineManager.allStopPlayer ();
			failAniOn ();
			gameManager.failPopUpOn ();
		} else if (!gameManager.endGame && gameManager.gameClearCheck()) {
			lineManager.allStopPlayer ();
			gameManager.clearGameBtn ();
		}
	}

	public void failAniOn() {
		// The animator is reset to noAnimation before the fail clip, and the effect and smoke
		// sprites are hidden so only the fail clip shows.
		anim.Play ("noAnimation");
		if (enemymeetRoutine != null) {
			StopCoroutine (enemymeetRoutine);
		}
		effectObj.GetComponent<SpriteRenderer> ().enabled = false;
		smokeObj.GetComponent<SpriteRenderer> ().enabled = false;

		// The fail clip faces the current direction; with no line data it falls back to fail_B,
		// the same clip as DOWN.
		if (pointerManager.lineStatList.Count == 0) {
			//정지상태
			anim.Play ("fail_B");
		} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.DOWN){
			anim.Play ("fail_B");
		} else if (pointerManager.lineStatList [pointerArrNum] == PointerManager.LINESTAT.UP) {
			anim.Play ("fail_T");
		} else if (pointerManager.lineStatList [pointerArrNum] == PointerManager.LINESTAT.RIGHT) {
			anim.Play ("fail_R");
		} else if (pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.LEFT) {
			anim.Play ("fail_L");
		}
	}


	/// <summary>
	/// Puts the item into the first empty slot, hides the pickup, plays the sound and shows the
	/// icon. With all three slots full nothing happens: the pickup stays active and no sound plays.
	/// </summary>
	private void getItem(Transform itemObj, ITEMSLOT item) {
		for(int i = 0; i < itemSlot.Length; i++){
			if (itemSlot [i] == ITEMSLOT.NONE) {
				SoundManager.Instance.playEFT(SoundManager.Instance.eft_getItem);
				itemObj.gameObject.SetActive (false);
				itemSlot [i] = item;
				itemSlotObj [i].GetComponent<SpriteRenderer> ().sprite = gameManager.ItemIcon [(int)item];
				return;
			}
		}
	}

	//충돌처리.
	void OnTriggerEnter(Collider col) {
		// Finish tile: the ghost checked is the last filled slot in the chain. With no ghost, or
		// with a ghost or player whose color differs from finishColor, a fail marker appears 0.4
		// units past the tile in its direction and bGameFail is set, so the failure comes at the
		// next pointer.
		if (col.tag == "Finish") {
			if (ghostObj [0] == null) {
				//방향 뿔쪽으로..
				if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.DOWN) {
					gameManager.failObjOn (col.transform.position + new Vector3 (0, 0, -0.4f));
				} else if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.UP) {
					gameManager.failObjOn (col.transform.position + new Vector3 (0, 0, 0.4f));
				} else if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.RIGHT) {
					gameManager.failObjOn (col.transform.position + new Vector3 (0.4f, 0, 0));
				} else if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.LEFT) {
					gameManager.failObjOn (col.transform.position + new Vector3 (-0.4f, 0, 0));
				}
				bGameFail = true;
			} else {
				// Finds the last filled slot: for [g0, g1, null], i = 1 is filled but not the last
				// slot and i = 2 is empty, so g1 is used; for [g0, g1, g2], i = 2 selects g2; for
				// [g0, null, null], i = 1 selects g0.
				for (int i = 1; i < maxGhostNum; i++) {
					//1,2번째 유령이 있는 경우	
					if (ghostObj [i] != null) {
						//마지막 유령 슬롯에 속해있는 유령인 경우
						if (i == maxGhostNum - 1) {
							//마지막에 맞는 슬롯에 유령이 있는 경우.
							if ((int)ghostObj [i].GetComponent<GhostMove> ().ghostColor == (int)col.transform.gameObject.GetComponent<FinishObj>().finishColor
								&& (int)playerColor == (int)col.transform.gameObject.GetComponent<FinishObj>().finishColor) {
								// ghostFinish is called on the chosen ghost whether or not the
								// colors match; only the mismatch path adds the fail marker and
								// flag.
								ghostObj [i].GetComponent<GhostMove> ().ghostFinish (col.transform.gameObject, pointerManager.lineStatList [pointerArrNum]);
								break;
							} else {
								ghostObj [i].GetComponent<GhostMove> ().ghostFinish (col.transform.gameObject, pointerManager.lineStatList [pointerArrNum]);
								//방향에 따라 y위치와 x위치를 붙여서 나옴.
								if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.DOWN) {
									gameManager.failObjOn (col.transform.position + new Vector3 (0, 0, -0.4f));
								} else if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.UP) {
									gameManager.failObjOn (col.transform.position + new Vector3 (0, 0, 0.4f));
								} else if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.RIGHT) {
									gameManager.failObjOn (col.transform.position + new Vector3 (0.4f, 0, 0));
								} else if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.LEFT) {
									gameManager.failObjOn (col.transform.position + new Vector3 (-0.4f, 0, 0));
								}
								bGameFail = true;
								break;
							}
						}
					} else {
						// Slot i is empty, so slot i - 1 holds the last ghost in the chain.
						if ((int)ghostObj [i - 1].GetComponent<GhostMove> ().ghostColor == (int)col.transform.gameObject.GetComponent<FinishObj>().finishColor
							&& (int)playerColor == (int)col.transform.gameObject.GetComponent<FinishObj>().finishColor) {
							ghostObj [i - 1].GetComponent<GhostMove> ().ghostFinish (col.transform.gameObject, pointerManager.lineStatList [pointerArrNum]);
							break;
						} else {
							ghostObj [i -1].GetComponent<GhostMove> ().ghostFinish (col.transform.gameObject, pointerManager.lineStatList [pointerArrNum]);
							//방향에 따라 y위치와 x위치를 붙여서 나옴.
							if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.DOWN) {
								gameManager.failObjOn (col.transform.position + new Vector3 (0, 0, -0.4f));
							} else if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.UP) {
								gameManager.failObjOn (col.transform.position + new Vector3 (0, 0, 0.4f));
							} else if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.RIGHT) {
								gameManager.failObjOn (col.transform.position + new Vector3 (0.4f, 0, 0));
							} else if (col.transform.gameObject.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.LEFT) {
								gameManager.failObjOn (col.transform.position + new Vector3 (-0.4f, 0, 0));
							}
							bGameFail = true;
							break;
						}
					}
				}
			}
		} 
		//적이 서 있는 상태로 피해가는 슬롯으로 유령이 닿음..
		else if (col.tag == "GhostStiller") {
			// Ghost-still tile: acts only while the tile is active and the player carries a ghost;
			// the tile is switched off and the last ghost in the chain, picked as for the finish
			// tile, is handed to it. No color check applies here.
			if (col.GetComponent<GhostStillObj> ().bStillOn) {
				if (ghostObj [0] == null) {
					return;
				} else {
					for (int i = 1; i < maxGhostNum; i++) {
						//1,2번째 유령이 있는 경우	
						if (ghostObj [i] != null) {
							//마지막 유령 슬롯에 속해있는 유령인 경우
							if (i == maxGhostNum - 1) {
								//마지막에 맞는 슬롯에 유령이 있는 경우.
								col.GetComponent<GhostStillObj> ().stillOff ();
								ghostObj [i].GetComponent<GhostMove> ().ghostStill (col.transform.gameObject, pointerManager.lineStatList [pointerArrNum]);
								break;
							}
						} else {
							col.GetComponent<GhostStillObj> ().stillOff ();
							ghostObj [i-1].GetComponent<GhostMove> ().ghostStill (col.transform.gameObject, pointerManager.lineStatList [pointerArrNum]);
                            break;
						}
					}
				}
			}
		}
		//아이템 획득
		else if (col.tag == "FrogItem") {
			// Each pickup tag maps to one item; getItem ignores the pickup when every slot is
			// full.
			getItem (col.transform, ITEMSLOT.FROG);
		} else if (col.tag == "ParasolItem") {
			getItem (col.transform, ITEMSLOT.PARASOL);
		} else if (col.tag == "PaperItem") {
			getItem (col.transform, ITEMSLOT.PAPER);
		} else if (col.tag == "TankItem") {
			getItem (col.transform, ITEMSLOT.TANK);
		} else if (col.tag == "FlameItem") {
			getItem (col.transform, ITEMSLOT.FIREGUN);
		} else if (col.tag == "BoneItem") {
			getItem (col.transform, ITEMSLOT.BONE);	
		} 
		//적과 만난경우.
		else if (col.tag == "FlowerEnemy") {
			// Each enemy tag names the item that defeats it. SunEnemy and WallEnemy are ignored
			// while bItemUseOn is set, so the parasol or tank in use is not spent again.
			meetEnemy (col.transform, ITEMSLOT.FIREGUN);
		} else if (col.tag == "DogEnemy") {
			meetEnemy (col.transform, ITEMSLOT.BONE);
		} else if (col.tag == "SunEnemy") {
			if (!bItemUseOn) {
				meetEnemy (col.transform, ITEMSLOT.PARASOL);
			}
		} else if (col.tag == "WallEnemy") {
			if (!bItemUseOn) {
				meetEnemy (col.transform, ITEMSLOT.TANK);
			}
		} else if (col.tag == "SphinxEnemy") {
			meetEnemy (col.transform, ITEMSLOT.PAPER);
		} else if (col.tag == "BrookEnemy") {
			meetEnemy (col.transform, ITEMSLOT.FROG);
		} 
		//스위치 작동
		else if (col.tag == "Switch") {
			// Switch triggers have switchClick called on every entry.
			col.GetComponent<SwitchObj> ().switchClick ();
		} 
		//브릿지
		else if (col.tag == "Bridge") {
			// An active bridge fails the game: the fail marker goes halfway between the player and
			// the bridge, and the bridge moves to layer 8, as a defeated enemy does in meetEnemy.
			if (col.transform.GetComponent<BridgeObj> ().bridgeOn) {
				gameManager.failObjOn(gameObject.transform.position + (col.transform.position-gameObject.transform.position)/2);
				col.gameObject.layer = 8;
				//그대로 빠지도록..
				gameFailQuick();
			}
		} else if (col.tag == "GameFail") {
			// Enemies handled by EnemyRemove are retagged GameFail, so later contact with them
			// also lands here.
			gameFailQuick();
		}
	}

	void OnTriggerExit(Collider col) {
		// Leaving the sun ends the parasol: the flags are cleared, the player stops and the effect
		// clip is reset. The sun branch of EnemyRemove resumes movement with runPlayer 1.2 s and
		// 3.5 s after the meeting.
		if (col.tag == "SunEnemy") {
			bItemUseOn = false;
			stopPlayer ();
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_change);
			smokeObj.GetComponent<Animator> ().Play ("smoke");
			bParasolOn = false;
			effectObj.GetComponent<Animator>().Play("noAnimation");
		}
	}

	//적만난 상태에서 아이템에 따라 처리들..
	private void meetEnemy(Transform enemy, ITEMSLOT needItem) {
		// Spends the first slot holding the needed item, clears its icon and starts EnemyRemove,
		// keeping the handle so it can be stopped later.
		for (int i = 0; i < itemSlot.Length; i++) {
			if (itemSlot [i] == needItem) {
				itemSlot [i] = ITEMSLOT.NONE;
				itemSlotObj [i].GetComponent<SpriteRenderer> ().sprite = null;
				stopPlayer ();
				enemymeetRoutine = StartCoroutine (EnemyRemove (enemy));
				return;
			}
		}
		// Without the item: for BrookEnemy and SphinxEnemy the fail marker goes 0.4 units ahead of
		// the player in its direction; for the others it goes halfway between player and enemy, so
		// a player at (2,0,3) and an enemy at (2,0,4) give (2,0,3.5).
		if (enemy.tag == "BrookEnemy" || enemy.tag == "SphinxEnemy") {
			if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.DOWN){
				gameManager.failObjOn (gameObject.transform.position + new Vector3(0,0,-0.4f));
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.UP){
				gameManager.failObjOn (gameObject.transform.position + new Vector3(0,0,0.4f));
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.RIGHT){
				gameManager.failObjOn (gameObject.transform.position + new Vector3(0.4f,0,0));
			}else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.LEFT){
				gameManager.failObjOn (gameObject.transform.position + new Vector3(-0.4f,0,0));
			}
		} else {
			gameManager.failObjOn (gameObject.transform.position + (enemy.position-gameObject.transform.position)/2);

		}
		// The enemy moves to layer 8 and the player stops before gameFailQuick runs.
		enemy.gameObject.layer = 8;
		stopPlayer ();
		gameFailQuick ();
	}

	/// <summary>
	/// Plays the defeat sequence for the enemy's tag once the item is spent. Most branches retag
	/// the enemy GameFail, pause with WaitForSeconds and resume with runPlayer; the times below
	/// count from the start of this coroutine.
	/// </summary>
	IEnumerator EnemyRemove(Transform enemy) {
		//불꽃
		if (enemy.tag == "FlowerEnemy") {
			enemy.tag = "GameFail";
			yield return new WaitForSeconds (0.2f);
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_fireGun);
			// Flame: firing starts at 0.2 s and burning at 0.4 s, and the flower is deactivated
			// with movement resumed at 2.2 s. Only the DOWN direction raises the flower's
			// sortingOrder to 10.
			if (pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.DOWN) {
				enemy.GetComponent<SpriteRenderer> ().sortingOrder = 10;
				effectObj.GetComponent<Animator> ().Play ("fire_use_B");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.UP){
				effectObj.GetComponent<Animator> ().Play ("fire_use_T");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.RIGHT){
				effectObj.GetComponent<Animator> ().Play ("fire_use_R");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.LEFT){
				effectObj.GetComponent<Animator> ().Play ("fire_use_L");
			}
			yield return new WaitForSeconds (0.2f);
			enemy.GetComponent<Animator> ().Play ("Remove");
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_flowerBurn);
			yield return new WaitForSeconds (1.8f);
			enemy.gameObject.SetActive (false);
			runPlayer ();
		} 
		//개와 만난 경우
		else if (enemy.tag == "DogEnemy") {
			// Dog: the bone is thrown at 0.5 s; facing UP drops the effect to sortingOrder 0, and
			// facing RIGHT or LEFT sets the dog's x scale to 2 or -2 to mirror it.
			enemy.tag = "GameFail";
			yield return new WaitForSeconds (0.5f);
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_throwItem);
			if (pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.DOWN) {
				effectObj.GetComponent<Animator> ().Play ("bone_use_B");
				anim.Play ("throw_B");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.UP){
				effectObj.GetComponent<Animator> ().Play ("bone_use_T");
				effectObj.GetComponent<SpriteRenderer> ().sortingOrder = 0;
				anim.Play ("throw_T");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.RIGHT){
				effectObj.GetComponent<Animator> ().Play ("bone_use_R");
				enemy.transform.localScale = new Vector3 (2, 2, 2);
				anim.Play ("throw_R");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.LEFT){
				effectObj.GetComponent<Animator> ().Play ("bone_use_L");
				enemy.transform.localScale = new Vector3 (-2, 2, 2);
				anim.Play ("throw_L");
			}
			yield return new WaitForSeconds (0.5f);
			anim.Play ("noAnimation");
			enemy.GetComponent<Animator> ().Play ("Remove");
			yield return new WaitForSeconds (0.5f);
			effectObj.GetComponent<Animator> ().Play ("noAnimation");
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_dogSound);
			yield return new WaitForSeconds (1.0f);
			// The effect's sortingOrder goes back to 10 here, undoing the UP case; the dog's
			// collider turns off and it fades before movement resumes at 3.0 s.
			effectObj.GetComponent<SpriteRenderer> ().sortingOrder = 10;
			enemy.GetComponent<BoxCollider> ().enabled = false;
			StartCoroutine (fadeOutFunc (enemy.GetComponent<SpriteRenderer> ()));
			yield return new WaitForSeconds (0.5f);
			runPlayer ();
		} 
		//태양과 만난 경우
		else if (enemy.tag == "SunEnemy") {
			// Sun: not retagged; bItemUseOn keeps further sun contact from spending items, and
			// bParasolOn drives the parasol clip in FixedUpdate until OnTriggerExit clears it.
			// runPlayer is called at 1.2 s and again at 3.5 s.
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_change);
			bItemUseOn = true;
			smokeObj.GetComponent<Animator> ().Play ("smoke");
			bParasolOn = true;
			yield return new WaitForSeconds (1.2f);
			runPlayer ();
			yield return new WaitForSeconds (2.3f);
			runPlayer ();
		} 
		//벽과 만난 경우
		else if (enemy.tag == "WallEnemy") {
			// Wall: the tank clip plays and movement resumes at 1.0 s, so the player drives on
			// while the wall breaks.
			enemy.tag = "GameFail";
			bItemUseOn = true;
			smokeObj.GetComponent<Animator> ().Play ("smoke");
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_change);
			anim.Play ("tankAni");
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_tankMove);
			yield return new WaitForSeconds (1.0f);
			runPlayer ();
			// The wall's "right" flag is true only when moving RIGHT; every other direction, UP
			// and DOWN included, sets it false.
			if (pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.RIGHT) {
				enemy.GetComponent<Animator> ().SetBool ("right", true);
			} else {
				enemy.GetComponent<Animator> ().SetBool ("right", false);
			}
			enemy.GetComponent<Animator> ().Play ("Remove");
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_breakWall);
			yield return new WaitForSeconds (0.9f);
			enemy.GetComponent<BoxCollider> ().enabled = false;
			StartCoroutine (fadeOutFunc (enemy.GetComponent<SpriteRenderer> ()));
			// At 1.9 s the wall's collider is off and fading, bItemUseOn clears and the player
			// stops; at 2.4 s the tank clip ends with smoke, and movement resumes at 3.4 s.
			bItemUseOn = false;
			stopPlayer ();

			yield return new WaitForSeconds (0.5f);
			anim.Play ("noAnimation");
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_change);
			smokeObj.GetComponent<Animator> ().Play ("smoke");
			effectObj.GetComponent<Animator>().Play("noAnimation");
			yield return new WaitForSeconds (1.0f);
			runPlayer ();
		} 
		//스핑크스와 만난경우
		else if (enemy.tag == "SphinxEnemy") {
			// Sphinx: moving RIGHT uses the right-hand clip and talkStart(false); every other
			// direction uses the left-hand clip and talkStart(true). The sphinx fades at 4 s and
			// movement resumes at 4.5 s.
			enemy.tag = "GameFail";
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_bookOpen);
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_talking);
			if (pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.RIGHT) {
				effectObj.GetComponent<Animator> ().Play ("paper_use_R");
				enemy.GetComponent<Animator> ().Play ("Remove");
				enemy.GetComponent<SphinxEnemy> ().talkStart (false);
			}else{
				effectObj.GetComponent<Animator> ().Play ("paper_use_L");
				enemy.GetComponent<Animator> ().Play ("Remove");
				enemy.GetComponent<SphinxEnemy> ().talkStart (true);
			} 
			yield return new WaitForSeconds (4f);
			effectObj.GetComponent<Animator> ().Play ("noAnimation");
			enemy.GetComponent<BoxCollider> ().enabled = false;
			StartCoroutine (fadeOutFunc (enemy.GetComponent<SpriteRenderer> ()));
			yield return new WaitForSeconds (0.5f);
			runPlayer ();
		} 
		//개천과 만난 경우
		else if (enemy.tag == "BrookEnemy") {
			// Brook: the jump needs at least two lineStatList entries beyond the current one; at
			// pointerArrNum = 2 that means a Count of 5 or more. Otherwise the frog is already
			// spent, a fail marker goes 0.4 units ahead and the game fails.
			if (pointerManager.lineStatList.Count < pointerArrNum + 3) {

				if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.DOWN){
					gameManager.failObjOn(gameObject.transform.position + new Vector3(0,0,-0.4f));
				} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.UP){
					gameManager.failObjOn(gameObject.transform.position + new Vector3(0,0,0.4f));
				} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.RIGHT){
					gameManager.failObjOn(gameObject.transform.position + new Vector3(0.4f,0,0));
				} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.LEFT){
					gameManager.failObjOn(gameObject.transform.position + new Vector3(-0.4f,0,0));
				}
				gameFailQuick ();
				yield break;
			}
			enemy.tag = "GameFail";
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_throwItem);
			if (pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.DOWN) {
				effectObj.GetComponent<Animator> ().Play ("frog_use_B");
					anim.Play ("throw_B");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.UP){
				effectObj.GetComponent<Animator> ().Play ("frog_use_T");
				// Facing UP sets the effect to sortingOrder 2 for the throw; it returns to 10 at
				// 1.5 s.
				effectObj.GetComponent<SpriteRenderer> ().sortingOrder = 2;
					anim.Play ("throw_T");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.RIGHT){
				effectObj.GetComponent<Animator> ().Play ("frog_use_R");
					anim.Play ("throw_R");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.LEFT){
				effectObj.GetComponent<Animator> ().Play ("frog_use_L");
					anim.Play ("throw_L");
			}
			yield return new WaitForSeconds (0.5f);
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_throwFrog);
			yield return new WaitForSeconds (1.0f);
			effectObj.GetComponent<SpriteRenderer> ().sortingOrder = 10;
			effectObj.GetComponent<Animator> ().Play ("noAnimation");
			enemy.GetComponent<Animator> ().Play ("Remove");
			yield return new WaitForSeconds (1.0f);
			if (pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.DOWN) {
				anim.Play ("jump_B");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.UP){
				anim.Play ("jump_T");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.RIGHT){
				anim.Play ("jump_R");
			} else if(pointerManager.lineStatList[pointerArrNum] == PointerManager.LINESTAT.LEFT){
				anim.Play ("jump_L");
			}
			yield return new WaitForSeconds (0.1f);
			// At 2.6 s the player runs at speed 3 during the jump and drops back to 2 at 3.5 s
			// while still moving; the ghost slots keep the speed copied when they were built.
			speed = 3f;
			runPlayer ();
			yield return new WaitForSeconds (0.4f);
			enemy.GetComponent<Animator> ().Play ("step");
			SoundManager.Instance.playEFT(SoundManager.Instance.eft_jumpFrog);
			yield return new WaitForSeconds (0.5f);
			speed = 2f;
			anim.Play ("noAnimation");
		}
		yield return null;
	}

	/// <summary>
	/// Fades a sprite by 0.2 alpha every 0.1 s by restarting itself, and deactivates its object
	/// once alpha reads below zero. If gameStart turns false meanwhile, the fade stops and leaves
	/// the sprite partly faded.
	/// </summary>
	IEnumerator fadeOutFunc(SpriteRenderer image) {
		yield return new WaitForSeconds (0.1f);
		if (!gameManager.gameStart) {
			yield break;
		}
		if (image.color.a >= 0) {
			image.color = image.color + new Color (0, 0, 0, -0.2f);
			StartCoroutine (fadeOutFunc (image));
		} else {
			image.transform.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Pointer fade: waits 0.15 s, then _fadeOutFuncPointer takes one 0.3 step after another 0.05 s
	/// and hands the rest to fadeOutFunc's 0.2 steps every 0.1 s.
	/// </summary>
	IEnumerator fadeOutFuncPointer(SpriteRenderer image) {
		yield return new WaitForSeconds (0.15f);
		StartCoroutine (_fadeOutFuncPointer (image));
	}
	IEnumerator _fadeOutFuncPointer(SpriteRenderer image) {
		yield return new WaitForSeconds (0.05f);
		if (!gameManager.gameStart) {
			yield break;
		}
		if (image.color.a >= 0) {
			image.color = image.color + new Color (0, 0, 0, -0.3f);
			StartCoroutine (fadeOutFunc (image));
		} else {
			image.transform.gameObject.SetActive (false);
		}
	}
}
