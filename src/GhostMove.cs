/*
 * Drives one collectible ghost through a state machine held in ghostStat. Start adds the ghost to
 * the manager's ghostList and creates an effect object as its child. OnTriggerEnter lets a
 * Player-tagged collider claim the ghost into the first free entry of the player's ghostObj array.
 * The ghost then waits in NOMOVE until its assigned slot object touches it, and after that it
 * copies the slot's position every frame. ghostFinish or ghostStill release the slot and send the
 * ghost walking to a finish or a still point, which Update moves it toward frame by frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GhostMove : MonoBehaviour {
	/// <summary>
	/// BLACK starts at 1 so these values can be compared as integers with FinishObj.finishColor in
	/// ghostFinish; a match there depends on both enums using the same numbers.
	/// </summary>
	public enum GHOSTCOLOR {BLACK=1,RED,BLUE,PURPLE}
	public GHOSTCOLOR ghostColor = GHOSTCOLOR.BLACK;
	public enum GHOSTROTATION {LEFT=1,RIGHT,UP,DOWN}
	public GHOSTROTATION ghostRotation = GHOSTROTATION.LEFT;
	/// <summary>
	/// Transitions in this class: IDLE to NOMOVE on pickup, NOMOVE to FOLLOW once the slot touches,
	/// FOLLOW to INTOFINISH or STILL through the release calls, INTOFINISH to CREAR on arrival,
	/// CREAR to IDLE after finishEventEnd's delay, and STILL to IDLE on arrival. This class never
	/// assigns FLY itself.
	/// </summary>
	public enum GHOSTSTAT {NOMOVE,IDLE,FOLLOW,INTOFINISH,CREAR,FLY,STILL}
	public GHOSTSTAT ghostStat = GHOSTSTAT.IDLE;

	private GamePlayManager gameManager;
	private Animator anim;
	private PlayerController player;
	public GameObject followObj;
	private GameObject effectObj;
	/// <summary>
	/// Index of this ghost in the player's ghostObj array, kept so the release calls can clear that
	/// entry.
	/// </summary>
	public int arrNum;

	/// <summary>
	/// Units per second for the INTOFINISH and STILL walks; Start resets it to 2, replacing any
	/// inspector value.
	/// </summary>
	public int speed = 2;
	public Vector3 stillPosition;
	private GameObject finishObj;
	/// <summary>
	/// Resting point 1.1 units past the finish on its facing side, walked to in CREAR; finishReady
	/// holds the finish's own position, which is reached first.
	/// </summary>
	public Vector3 finishPosition;
	public Vector3 finishReady;
	public Vector3 flyPosition;
	/// <summary>
	/// True when the ghost's colour matched the finish. It chooses the effect and sound, the 5 to 8
	/// or 1 to 4 walk animations in CREAR, and the "fail" clip afterwards.
	/// </summary>
	public bool bFinish;

	/// <summary>
	/// Grows by 0.1 every frame in FLY, so the climb accelerates at a rate tied to frame rate;
	/// nothing resets it.
	/// </summary>
	private float flySpeed = 0.5f;
	private PointerManager.LINESTAT playerRotate;
	private GhostStillObj stillObj;
	
	void Start () {
		speed = 2;
		// Needs an object named GameManager that carries GamePlayManager. The collider stays off
		// until Update sees gameStart.
		gameManager = GameObject.Find("GameManager").GetComponent<GamePlayManager> ();
		gameManager.ghostList.Add (this);
		anim = this.gameObject.GetComponent<Animator>();
		GetComponent<BoxCollider> ().enabled = false;
		// The effect is parented to the ghost so it moves with it; it plays heartAni on pickup and
		// finishAni on a matched finish.
		effectObj = Instantiate (gameManager.ghostFinishEffect);
		effectObj.transform.position = this.gameObject.transform.position;
		effectObj.transform.SetParent (this.gameObject.transform);

		// LEFT, RIGHT, UP and DOWN map to GhostAni 1 to 4. The movement code uses 5 to 8 for the
		// same directions (5 toward -x, 6 toward +x, 7 toward +z, 8 toward -z).
		if (ghostRotation == GHOSTROTATION.LEFT) {
			anim.SetInteger ("GhostAni", 1);
		} else if (ghostRotation == GHOSTROTATION.RIGHT) {
			anim.SetInteger ("GhostAni", 2);
		} else if (ghostRotation == GHOSTROTATION.UP) {
			anim.SetInteger ("GhostAni", 3);
		} else if (ghostRotation == GHOSTROTATION.DOWN) {
			anim.SetInteger ("GhostAni", 4);
		}
	}
	
	void Update () {
		// This re-enables the collider every frame while gameStart holds, except for a ghost
		// sent to a finish, which stays out of reach once ghostFinish has disabled it.
		if (gameManager.gameStart == true && finishObj == null) {
			GetComponent<BoxCollider>().enabled = true;
		}
		switch (ghostStat) {
		case GHOSTSTAT.NOMOVE:
			break;
		case GHOSTSTAT.IDLE:
			break;
		// While followObj is null the ghost simply stays where it is.
		case GHOSTSTAT.FOLLOW:
			if (followObj != null) {
				gameObject.transform.position = followObj.transform.position;
			}
			break;
		case GHOSTSTAT.INTOFINISH:
			// Moves one axis at a time with a 0.05 dead zone, so the path is L-shaped. Along a
			// LEFT or RIGHT line z is corrected before x; along UP or DOWN, x before z. Example:
			// from (0,0,0) to finishReady (1,0,0.5) on a RIGHT line, z rises to about 0.45, then x
			// rises until within 0.05, then the position snaps exactly.
			if (playerRotate == PointerManager.LINESTAT.RIGHT || playerRotate == PointerManager.LINESTAT.LEFT) {
				if (finishReady.z > transform.position.z + 0.05f) {
					gameObject.transform.position += new Vector3 (0, 0, 1f) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 7);
				} else if (finishReady.z < transform.position.z - 0.05f) {
					gameObject.transform.position += new Vector3 (0, 0, -1f) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 8);
				} else if (finishReady.x > transform.position.x + 0.05f) {
					gameObject.transform.position += new Vector3 (1f, 0, 0) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 6);
				} else if (finishReady.x < transform.position.x - 0.05f) {
					gameObject.transform.position += new Vector3 (-1f, 0, 0) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 5);
				} else {
					// On arrival, finishEventEnd's 1.2 second timer starts and the state becomes
					// CREAR in the same frame, so the CREAR walk lasts only until that timer sets
					// IDLE.
					gameObject.transform.position = finishReady;
					if (bFinish == true) {
						effectObj.GetComponent<Animator> ().Play ("finishAni");
						SoundManager.Instance.playEFT (SoundManager.Instance.eft_ghostEnd);
					}
					StartCoroutine (finishEventEnd ());
					// Sorting order 1 undoes the 6 that an UP segment in GhostSlotMove can give
					// the ghost while it is carried.
					GetComponent<SpriteRenderer> ().sortingOrder = 1;
					ghostStat = GHOSTSTAT.CREAR;
				}
			} else if (playerRotate == PointerManager.LINESTAT.UP || playerRotate == PointerManager.LINESTAT.DOWN) {
				if (finishReady.x > transform.position.x + 0.05f) {
					gameObject.transform.position += new Vector3 (1, 0, 0) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 6);
				} else if (finishReady.x < transform.position.x - 0.05f) {
					gameObject.transform.position += new Vector3 (-1, 0, 0) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 5);
				} else if (finishReady.z > transform.position.z + 0.05f) {
					gameObject.transform.position += new Vector3 (0, 0, 1f) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 7);
				} else if (finishReady.z < transform.position.z - 0.05f) {
					gameObject.transform.position += new Vector3 (0, 0, -1f) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 8);
				} else {
					gameObject.transform.position = finishReady;
					if (bFinish == true) {
						effectObj.GetComponent<Animator> ().Play ("finishAni");
						SoundManager.Instance.playEFT (SoundManager.Instance.eft_ghostEnd);
					}
					StartCoroutine (finishEventEnd ());
					GetComponent<SpriteRenderer> ().sortingOrder = 1;
					ghostStat = GHOSTSTAT.CREAR;
				}
			}
			break;
		case GHOSTSTAT.CREAR:
			// Each axis is checked on its own at a fixed 1 unit per second with no dead zone, so x
			// and z can both move in one frame, and the z animation then wins. The walk ends when
			// finishEventEnd sets IDLE, not on arrival.
			if (this.gameObject.transform.position.x < finishPosition.x) {
				this.gameObject.transform.position += new Vector3 (1, 0, 0) * Time.deltaTime * 1f;
				if (bFinish == true) {
					anim.SetInteger ("GhostAni", 6);
				} else {
					anim.SetInteger ("GhostAni", 2);
				}
			}
			if (this.gameObject.transform.position.x > finishPosition.x) {
				this.gameObject.transform.position += new Vector3 (-1, 0, 0) * Time.deltaTime * 1f;
				if (bFinish == true) {
					anim.SetInteger ("GhostAni", 5);
				} else {
					anim.SetInteger ("GhostAni", 1);
				}
			}
			if (this.gameObject.transform.position.z < finishPosition.z) {
				this.gameObject.transform.position += new Vector3 (0, 0, 1) * Time.deltaTime * 1f;
				if (bFinish == true) {
					anim.SetInteger ("GhostAni", 7);
				} else {
					anim.SetInteger ("GhostAni", 3);
				}
			}
			if (this.gameObject.transform.position.z > finishPosition.z) {
				this.gameObject.transform.position += new Vector3 (0, 0, -1) * Time.deltaTime * 1f;
				if (bFinish == true) {
					anim.SetInteger ("GhostAni", 8);
				} else {
					anim.SetInteger ("GhostAni", 4);
				}
			}
			break;
		case GHOSTSTAT.FLY:
			// Rises along +z until flyPosition.z, calling Play("ending") each frame while rising;
			// the ghost stays in FLY afterwards.
			if (this.gameObject.transform.position.z < flyPosition.z) {
				anim.Play ("ending");
				this.gameObject.transform.position += new Vector3 (0, 0, 1) * Time.deltaTime * flySpeed;
				flySpeed += 0.1f;
			} 
			break;
		case GHOSTSTAT.STILL:
			// Same L-shaped walk as INTOFINISH, but toward stillPosition and with the 1 to 4
			// animations.
			if (playerRotate == PointerManager.LINESTAT.RIGHT || playerRotate == PointerManager.LINESTAT.LEFT) {
				if (stillPosition.z > transform.position.z + 0.05f) {
					gameObject.transform.position += new Vector3 (0, 0, 1f) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 3);
				} else if (stillPosition.z < transform.position.z - 0.05f) {
					gameObject.transform.position += new Vector3 (0, 0, -1f) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 4);
				} else if (stillPosition.x > transform.position.x + 0.05f) {
					gameObject.transform.position += new Vector3 (1f, 0, 0) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 2);
				} else if (stillPosition.x < transform.position.x - 0.05f) {
					gameObject.transform.position += new Vector3 (-1f, 0, 0) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 1);
				} else {
					// The still object is told to change its sprite only while gameStart holds.
					// Because finishObj is still null, Update keeps the re-enabled collider on and
					// the ghost can be collected again.
					if (gameManager.gameStart == true) {
						stillObj.stillOffSprSetting ();
					}
					gameObject.transform.position = stillPosition;
					GetComponent<BoxCollider> ().enabled = true;
					ghostStat = GHOSTSTAT.IDLE;
				}
			} else if (playerRotate == PointerManager.LINESTAT.UP || playerRotate == PointerManager.LINESTAT.DOWN) {
				if (stillPosition.x > transform.position.x + 0.05f) {
					gameObject.transform.position += new Vector3 (1, 0, 0) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 2);
				} else if (stillPosition.x < transform.position.x - 0.05f) {
					gameObject.transform.position += new Vector3 (-1, 0, 0) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 1);
				} else if (stillPosition.z > transform.position.z + 0.05f) {
					gameObject.transform.position += new Vector3 (0, 0, 1f) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 3);
				} else if (stillPosition.z < transform.position.z - 0.05f) {
					gameObject.transform.position += new Vector3 (0, 0, -1f) * Time.deltaTime * speed;
					anim.SetInteger ("GhostAni", 4);
				} else {
					if (gameManager.gameStart == true) {
						stillObj.stillOffSprSetting ();
					}
					gameObject.transform.position = stillPosition;
					GetComponent<BoxCollider> ().enabled = true;
					ghostStat = GHOSTSTAT.IDLE;
				}
			}
			break;
		}
	}

	void OnTriggerEnter(Collider col) {
		// Pickup happens only for an IDLE ghost. The first null entry below player.maxGhostNum is
		// taken, and if every entry is filled nothing happens; maxGhostNum must not exceed the
		// lengths of ghostObj and ghostSlot.
		if (col.tag == "Player") {
					if (ghostStat == GHOSTSTAT.IDLE) {
						player = col.gameObject.GetComponent<PlayerController> ();
						for (int a = 0; a < player.maxGhostNum; a++) {
							if (player.ghostObj [a] == null) {
								player.ghostObj [a] = this.gameObject;
								followObj = player.ghostSlot [a];
								ghostStat = GHOSTSTAT.NOMOVE;
								arrNum = a;
								StartCoroutine (ghostGet ());
								effectObj.GetComponent<Animator> ().Play ("heartAni");
								break;
							}
						}
					}
		}else if(col.transform.gameObject == followObj){
			if (ghostStat != GHOSTSTAT.FOLLOW) {
				followObj.GetComponent<GhostSlotMove> ().ghostAni = anim;
				followObj.GetComponent<GhostSlotMove> ().ghostSpr = GetComponent<SpriteRenderer> ();
				StartCoroutine (ghostStatFollow ());
			}
		}
	}
	/// <summary>
	/// The NOMOVE check lets a release made during the 0.1 second wait keep its state.
	/// </summary>
	IEnumerator ghostStatFollow() {
		yield return new WaitForSeconds (0.1f);
		if (ghostStat == GHOSTSTAT.NOMOVE) {
			ghostStat = GHOSTSTAT.FOLLOW;
		}
	}

		/// <summary>
		/// Precondition: followObj and player must already be set, so this only works for a ghost
		/// that has been picked up. The line direction passed in chooses the axis order of the
		/// INTOFINISH walk.
		/// </summary>
		public void ghostFinish(GameObject finishPos, PointerManager.LINESTAT _playerRotate){
			playerRotate = _playerRotate;
			finishReady = finishPos.transform.position;
			finishObj = finishPos;
			GetComponent<BoxCollider> ().enabled = false;
			if ((int)ghostColor == (int)finishObj.GetComponent<FinishObj> ().finishColor) {
				bFinish = true;
			} else {
				bFinish = false;
			}
			followObj.GetComponent<GhostSlotMove> ().ghostAni = null;
		followObj.GetComponent<GhostSlotMove> ().ghostSpr = null;
			followObj = null;
			player.ghostObj [arrNum] = null;
			if (finishPos.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.UP) {
				// Example: a finish at (3,0,2) facing UP gives finishPosition (3,0,3.1). If the
				// direction matches none of the four cases, finishPosition keeps its previous
				// value.
				finishPosition = finishPos.transform.position + new Vector3 (0, 0, 1.1f);
				anim.SetInteger ("GhostAni", 7);
			} else if (finishPos.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.DOWN) {
				finishPosition = finishPos.transform.position + new Vector3 (0, 0, -1.1f);
				anim.SetInteger ("GhostAni", 8);
			} else if (finishPos.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.LEFT) {
				finishPosition = finishPos.transform.position + new Vector3 (-1.1f, 0, 0);
				anim.SetInteger ("GhostAni", 5);
			} else if (finishPos.GetComponent<FinishObj> ().direction == FinishObj.FINISHDIRECTION.RIGHT) {
				finishPosition = finishPos.transform.position + new Vector3 (1.1f, 0, 0);
				anim.SetInteger ("GhostAni", 6);
			}
			ghostStat = GHOSTSTAT.INTOFINISH;
		}

		/// <summary>
		/// Same slot release as ghostFinish, but the ghost walks to the still object's position and
		/// becomes collectible again on arrival.
		/// </summary>
		public void ghostStill(GameObject stillObj, PointerManager.LINESTAT _playerRotate){
			playerRotate = _playerRotate;
			stillPosition = stillObj.transform.position;
			this.stillObj = stillObj.GetComponent<GhostStillObj> ();
			GetComponent<BoxCollider> ().enabled = false;


			followObj.GetComponent<GhostSlotMove> ().ghostAni = null;
			followObj.GetComponent<GhostSlotMove> ().ghostSpr = null;
			followObj = null;
			player.ghostObj [arrNum] = null;
			GetComponent<SpriteRenderer> ().sortingOrder = 1;
			ghostStat = GHOSTSTAT.STILL;
		}

	/// <summary>
	/// Runs 1.2 seconds after the ghost reaches the finish: it sets the down animation (4), plays
	/// "fail" for an unmatched colour, and sets IDLE, which ends the CREAR walk.
	/// </summary>
	IEnumerator finishEventEnd() {
		yield return new WaitForSeconds (1.2f);
		anim.SetInteger ("GhostAni", 4);
		if (bFinish == false) {
			anim.Play ("fail");
		}
		ghostStat = GHOSTSTAT.IDLE;
	}

	/// <summary>
	/// All the work runs in the first step of StartCoroutine, before the single yield: it picks the
	/// 5 to 8 animation for the starting rotation and plays the pickup sound.
	/// </summary>
	IEnumerator ghostGet() {
		if (ghostRotation == GHOSTROTATION.LEFT) {
			anim.SetInteger ("GhostAni", 5);
		} else if (ghostRotation == GHOSTROTATION.RIGHT) {
			anim.SetInteger ("GhostAni", 6);
		} else if (ghostRotation == GHOSTROTATION.UP) {
			anim.SetInteger ("GhostAni", 7);
		} else if (ghostRotation == GHOSTROTATION.DOWN) {
			anim.SetInteger ("GhostAni", 8);
		}
		SoundManager.Instance.playEFT (SoundManager.Instance.eft_getGhost);
		yield return null;
	}
}
