/*
 * Moves a slot object that carries a collected ghost along the pointer path of a PointerManager,
 * pacing itself by its distance to nextObj. Setting actionStart starts a walk from pointer 1, and
 * changePointer advances it through pointerList until the last pointer. While a ghost's animator
 * and sprite are handed in, the slot sets their facing and sorting from the current segment.
 */
using UnityEngine;

public class GhostSlotMove : MonoBehaviour {
	/// <summary>
	/// Beyond maxDistance from nextObj the speed is 1.5 times the base (3 with the base of 2).
	/// Under minDistance it is 0, so the slot waits; otherwise it is the base.
	/// </summary>
	public float maxDistance = 1f;
	public float minDistance = 0.5f;
	public GameObject nextObj;
	public PointerManager pointerManager;
	public bool moveOn;
	public bool actionStart;
	public float speed;
	private float mySpeed;
	public int pointerX;
	public int pointerZ;
	public int pointerArrNum;
	private float distance;
	[HideInInspector]
	public Animator ghostAni;
	[HideInInspector]
	public SpriteRenderer ghostSpr;

	// Use this for initialization
	void Start () {
		speed = 2f;
		mySpeed = speed;
	}
	
	// Update is called once per frame
	void Update () {
		if (nextObj == null) {
			// Destroy takes effect after this frame, so the rest of Update still runs with the
			// last distance.
			Destroy (gameObject);
		} else {
			distance = Vector3.Distance (nextObj.transform.position, transform.position);
		}
		if (distance > maxDistance) {
			speed = mySpeed * 1.5f;
		} else if (distance < minDistance) {
			speed = 0f;
		} else {
			speed = mySpeed;
		}

		if (actionStart == true) {
			actionStart = false;
			if (pointerManager.pointerList.Count > 1) {
						// Starts at index 1: pointer 0 is taken as the starting point, so the
						// first target is the next pointer; a lone start piece is no path.
						pointerArrNum = 1;
						// Targets are truncated toward zero by the int cast: a pointer at x 2.7
						// gives 2, and one at -1.5 gives -1.
						pointerX = (int)pointerManager.pointerList [pointerArrNum].transform.position.x;
						pointerZ = (int)pointerManager.pointerList [pointerArrNum].transform.position.z;
						GetComponent<BoxCollider> ().enabled = true;
						moveOn = true;
			} else {
				moveOn = false;
			}
		}

		if (moveOn == true) {
			if (ghostAni != null) {
				// lineStatList is read with the same index as pointerList, as the direction of
				// travel toward that pointer. UP gives the ghost sorting order 6; the other
				// directions give 1.
				if (pointerManager.lineStatList [pointerArrNum] == PointerManager.LINESTAT.RIGHT) {
					ghostAni.SetInteger ("GhostAni", 6);
					ghostSpr.sortingOrder = 1;
				} else if (pointerManager.lineStatList [pointerArrNum] == PointerManager.LINESTAT.LEFT) {
					ghostAni.SetInteger ("GhostAni", 5);
					ghostSpr.sortingOrder = 1;
				} else if (pointerManager.lineStatList [pointerArrNum] == PointerManager.LINESTAT.UP) {
					ghostAni.SetInteger ("GhostAni", 7);
					ghostSpr.sortingOrder = 6;
				} else if (pointerManager.lineStatList [pointerArrNum] == PointerManager.LINESTAT.DOWN) {
					ghostAni.SetInteger ("GhostAni", 8);
					ghostSpr.sortingOrder = 1;
				}
			}

			// A segment ends once the coordinate reaches or passes the target, with no snap, so an
			// overshoot of up to speed times deltaTime carries into the next segment. At speed 0
			// the slot holds its place.
			if (pointerManager.lineStatList [pointerArrNum] == PointerManager.LINESTAT.DOWN) {
				if (this.gameObject.transform.position.z > pointerZ) {
					this.gameObject.transform.position -= new Vector3 (0, 0, speed * Time.deltaTime);
				} else {
					changePointer ();
				}
			} else if (pointerManager.lineStatList [pointerArrNum] == PointerManager.LINESTAT.UP) {
				if (this.gameObject.transform.position.z < pointerZ) {
					this.gameObject.transform.position += new Vector3 (0, 0, speed * Time.deltaTime);
				} else {
					changePointer ();
				}
			} else if (pointerManager.lineStatList [pointerArrNum] == PointerManager.LINESTAT.RIGHT) {
				if (this.gameObject.transform.position.x < pointerX) {
					this.gameObject.transform.position += new Vector3 (speed * Time.deltaTime, 0, 0);
				} else {
					changePointer ();
				}
			} else if (pointerManager.lineStatList [pointerArrNum] == PointerManager.LINESTAT.LEFT) {
				if (this.gameObject.transform.position.x > pointerX) {
					this.gameObject.transform.position -= new Vector3 (speed * Time.deltaTime, 0, 0);
				} else {
					changePointer ();
				}
			}
		}
	}


	/// <summary>
	/// Advances to the next pointer, or stops at the last one; moveOn then stays false until
	/// actionStart is set again.
	/// </summary>
	void changePointer(){
		if (pointerManager.pointerList.Count - 1 > pointerArrNum) {
			pointerArrNum += 1;
			pointerX = (int)pointerManager.pointerList [pointerArrNum].transform.position.x;
			pointerZ = (int)pointerManager.pointerList [pointerArrNum].transform.position.z;
		} else {
			stopPlayer ();
			return;
		}
	}
	void stopPlayer() {
		moveOn = false;
	}
}
