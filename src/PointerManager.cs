/*
 * Lets the player draw a path of sprite pieces across road tiles, starting from the player's tile,
 * by pressing and dragging the mouse. Update reads presses, releases and drags; each step onto a
 * neighbouring road tile appends a piece to pointerList, its TileInfo to tileList and its
 * direction to lineStatList, and stepping back onto the previous tile pops the last entry through
 * removePointer. The three lists are kept the same length and in the same order, and the tile edge
 * flags closed by a step are reopened before each pop. A hint string replays the same stepping
 * logic, one character per hintStart call. Sprites are picked by player colour once
 * startPlayerSetting finds the player, and calls into LineManager decide which of several such
 * managers stays selected when taps overlap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each instance claims one Player-tagged object in startPlayerSetting and renames it "Player", so
/// other instances searching afterwards skip it.
/// </summary>
public class PointerManager : MonoBehaviour {

	#region variables
	/// <summary>
	/// 플레이어.
	/// </summary>
	public GameObject player;
	/// <summary>
	/// 플레이어의 처음 위치.
	/// </summary>
	public Vector3 playerPos;
	/// <summary>
	/// 포인터의 상태.
	/// </summary>
	LINESTAT linestat;

	/// <summary>
	/// Four colour sets of eight sprites each are assigned in the inspector. startPlayerSetting
	/// copies one set into the private fields below, chosen by the player's colour.
	/// </summary>
	public Sprite black_lineTex;
	public Sprite black_turnTex;
	public Sprite black_pointerTex;
	public Sprite black_startTex;

	/// <summary>
	/// The dot variants are swapped in by pointerImageChange and swapped back by
	/// _pointerSetActiveTrue, which match them by reference against the active sprites.
	/// </summary>
	public Sprite black_dot_lineTex;
	public Sprite black_dot_turnTex;
	public Sprite black_dot_pointerTex;
	public Sprite black_dot_startTex;

	public Sprite blue_lineTex;
	public Sprite blue_turnTex;
	public Sprite blue_pointerTex;
	public Sprite blue_startTex;
	
	public Sprite blue_dot_lineTex;
	public Sprite blue_dot_turnTex;
	public Sprite blue_dot_pointerTex;
	public Sprite blue_dot_startTex;
	
	public Sprite red_lineTex;
	public Sprite red_turnTex;
	public Sprite red_pointerTex;
	public Sprite red_startTex;
	
	public Sprite red_dot_lineTex;
	public Sprite red_dot_turnTex;
	public Sprite red_dot_pointerTex;
	public Sprite red_dot_startTex;

	public Sprite purple_lineTex;
	public Sprite purple_turnTex;
	public Sprite purple_pointerTex;
	public Sprite purple_startTex;
	
	public Sprite purple_dot_lineTex;
	public Sprite purple_dot_turnTex;
	public Sprite purple_dot_pointerTex;
	public Sprite purple_dot_startTex;

	/// <summary>
	/// The active sprite set. pointerImageChange and _pointerSetActiveTrue compare a renderer's
	/// sprite to these by reference, so each role needs a distinct sprite or the wrong replacement
	/// is chosen.
	/// </summary>
	private Sprite lineTex;
	private Sprite turnTex;
	private Sprite pointerTex;
	private Sprite startTex;
	
	private Sprite dot_lineTex;
	private Sprite dot_turnTex;
	private Sprite dot_pointerTex;
	private Sprite dot_startTex;

	/// <summary>
	/// 만들어진 포인터 오브젝트.
	/// </summary>
	public GameObject pointerObj;

	/// <summary>
	/// 움직일 수 있는 범위를 보여줄 오브젝트.
	/// </summary>
	public GameObject dragAreaObj;

	/// <summary>
	/// 최근에 선택되었는가.
	/// </summary>
	public bool RecentlySelected;

	/// <summary>
	/// 만들어진 포인터들.
	/// </summary>
	public List<GameObject> pointerList = new List<GameObject>();

	/// <summary>
	/// 만들어진 포인터들 중 최근에 누른 포인터의 위치 하단에 있는 타일들의 정보.
	/// </summary>
	[HideInInspector]
	public List<TileInfo> tileList = new List<TileInfo>();

	/// <summary>
	/// 만들어진 포인터들의 상태를 저장하고 있는 리스트.
	/// </summary>
	public List<LINESTAT> lineStatList = new List<LINESTAT>();

	/// <summary>
	/// 포인터가 움직일 수 있는 상태 인지.
	/// </summary>
	public bool dragOn;

	/// <summary>
	/// Transform of the tile or piece last hit by a raycast; the drag code compares the head
	/// piece's position against it.
	/// </summary>
	private Transform box;
	/// <summary>
	/// Position of the tile under the head piece. Neighbour rays for the next step are cast from
	/// here, so it must change whenever the head changes.
	/// </summary>
	private Vector3 recentPos;
	/// <summary>
	/// The last piece in pointerList, which is the one moved, replaced or destroyed by each step.
	/// </summary>
	private GameObject recentPointer;
	/// <summary>
	/// TileInfo of the head's tile; it matches the last entry of tileList and its edge flags are
	/// closed when a step leaves it.
	/// </summary>
	private TileInfo recentTile;

	private LineManager _lineManager;
	private GamePlayManager gameManager;

	/// <summary>
	/// Press and release positions, compared only on x and z. Several branches set startPos to
	/// (-10,0,-10) so a later release does not match the press tile.
	/// </summary>
	private Vector3 startPos;
	private Vector3 endPos;

	/// <summary>
	/// 포인터가 움직이면 안되는 상태인지.
	/// </summary>
	public bool noMovePointer;

	/// <summary>
	/// 포인터가 선택된 상태인지.
	/// </summary>
	[HideInInspector]
	public bool pointerReady;
	private GameUIManager uiManager;
	/// <summary>
	/// Keeps its sign between frames, so the player's scale swings back and forth between 1.1 and
	/// 1.3 while the path is selected.
	/// </summary>
	private float sizeChange;
	/// <summary>
	/// Characters of the hint string; charLength indexes into it across successive hintStart calls.
	/// </summary>
	private char[] hintChar;

	/// <summary>
	/// 힌트에서 현재 처리 중인 글자의 위치.
	/// </summary>
	public int charLength;

	/// <summary>
	/// dummy 오브젝트.
	/// </summary>
	public GameObject dummyObj;

	/// <summary>
	/// dummyObj의 스크립트.
	/// </summary>
	[HideInInspector]
	public DummyScript dummyScript;
	#endregion

	/// <summary>
	/// 포인터의 상태.
	/// </summary>
	public enum LINESTAT
	{
        /// <summary>
        /// START marks the first piece of a path; the other values record the direction of the step
        /// that created each later piece.
        /// </summary>
        START,
		RIGHT,
		LEFT,
		UP,
		DOWN
	}

	/// <summary>
	/// Finds the shared managers by exact object name, so scenes must contain objects named
	/// LineManager, GameManager and GameUI. The drag area field is replaced by a hidden instance of
	/// the assigned prefab, and playerPos holds (100,100,100) until startPlayerSetting copies the
	/// player's real position.
	/// </summary>
	void Awake ()
	{
		_lineManager = GameObject.Find ("LineManager").GetComponent<LineManager> ();
		gameManager = GameObject.Find ("GameManager").GetComponent<GamePlayManager> ();
		uiManager = GameObject.Find ("GameUI").GetComponent<GameUIManager> ();
		dragAreaObj = Instantiate (dragAreaObj);
		dragAreaObj.SetActive(false);
		playerPos = new Vector3 (100, 100, 100);
	}

	// Use this for initialization
	void Start ()
	{
		// The coroutine waits two frames before searching, giving player objects time to appear
		// and be tagged.
		StartCoroutine (startPlayerSetting());
	}

	/// <summary>
	/// 포인터 움직이는 코드 (Click on, off, or 지우기 처리).
	/// </summary>
	void Update ()
	{
		// Input is handled only before play starts, before the game ends, with no pause popup open
		// and while no hint is running.
		if (!gameManager.gameStart && !gameManager.endGame && (!uiManager.bPausePopOn) && !_lineManager.hintOn()) {
			if (Input.GetMouseButtonDown (0)) {
				// player stays null when this manager found no unclaimed player, and then presses
				// are ignored.
				if (player != null) { 
					RaycastHit[] hit;
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				
					hit = Physics.RaycastAll (ray);
					// The first raycast hit decides the press position; a press that hits nothing
					// gets (-10,0,-10). startPos is also set to that later, as a position no tile
					// is expected to match, so the release check that compares start and end
					// positions does not end the drag.
					startPos = hit.Length != 0 ? hit [0].transform.position : new Vector3 (-10, 0, -10);
					// pointerOverlapNum counts hits that are this manager's own pieces, while
					// pointerCount counts every hit tagged Pointer, including pieces of other
					// managers. bLastPointer becomes true if one of this manager's hit pieces is
					// the head.
					int pointerOverlapNum = 0;
					int pointerCount = 0;
					bool bLastPointer = false;

					for (int i = 0; i < hit.Length; i++) {
						// A hit on a ghost stiller toggles it and uses up the whole press, even if
						// pieces were also hit.
						if (hit [i].transform.tag == "GhostStiller") {
							hit [i].transform.GetComponent<GhostStillObj> ().stillOnOff ();
							return;
						}
						
						if (hit [i].transform.tag == "Pointer") { // 포인터를 클릭했으면
							for (int j = 0; j < pointerList.Count; j++) {
								if (hit [i].transform.gameObject == pointerList [j]) {
									if (hit [i].transform.gameObject == pointerList [pointerList.Count - 1]) {
										bLastPointer = true;
									}
									pointerOverlapNum++;
									break;
								} 
							}
							pointerCount++; // 선택된 포인터 갯수 세주기
						}
					}
					
					// A new path starts only when there is none yet and the press hit something at
					// the player's x and z. The downward ray starts one unit below playerPos and
					// uses this object's down axis to find the tile under the player.
					if (startPos.x == playerPos.x && startPos.z == playerPos.z && pointerList.Count == 0) { // 포인터리스트의 0번째가 없고 내가 캐릭터의 진행방향을 클릭했으면 1번
						RaycastHit hit2;
						if (Physics.Raycast (playerPos + new Vector3 (0, -1, 0), -transform.up, out hit2)) {
							if (hit2.collider.tag == "Box") {

								// The tile must sit exactly under the player on x and z; float
								// equality means a player that is even slightly off the tile grid
								// cannot start a path.
								if (hit2.transform.position.x == player.transform.position.x) { // 포인터리스트의 0번째가 생김
									if (hit2.transform.position.z == player.transform.position.z) {
										box = hit2.transform; // 쿼드를 담는 풀의 쿼드를 가져온다 // 로드타일을 가져온다. 
										recentTile = box.gameObject.GetComponent<TileInfo> ();
										tileList.Add (recentTile); // 포인터리스트의 0번째 타일 추가
										recentPos = box.position; // 타일 위치 받아옴
										// Only road tiles can start a path. The start piece gets
										// no sprite, so it stays invisible until the first step
										// gives it startTex.
										if (box.gameObject.GetComponent<TileInfo> ().bRoad == true) {
											recentPointer = Instantiate (pointerObj, box.position + new Vector3 (0, 1, 0), Quaternion.Euler (90, 180, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = null; // start 타일 초기화
											pointerList.Add (recentPointer);
											linestat = LINESTAT.START; // 상태값
											lineStatList.Add (LINESTAT.START);
											
											_lineManager.oneObjectDragOn (this);
											return;
										}
										return;
									}
								}
							}
						}
					} else if (pointerOverlapNum>2) { // 여러번 겹쳐서 클릭했을 때, 상황에 따라 처리방식이 다르지만 일단 모두 선택 해제 처리
						// More than two of this manager's pieces under one press clears the
						// selection of every path through LineManager.
						_lineManager.allObjectDragOff();
					} else if (pointerOverlapNum==2) { // 내가 중간 포인터를 클릭했다면 뒤로 돌림
						// With exactly two own pieces under the press, drag resumes only if one of
						// them is the head; the path is highlighted either way.
						if (bLastPointer) {
							dragOn = true;
						} 
						selectColorChange();
						startPos = new Vector3 (-10, 0, -10);
						return;
					} else if (pointerCount==1) { // 마지막 포인터 라인 다시 무을 수 있도록
						// A fresh single raycast takes the nearest hit to decide which piece was
						// tapped, since the RaycastAll results above are not searched for that.
						RaycastHit hit2;
						Ray ray2 = Camera.main.ScreenPointToRay (Input.mousePosition);
						Physics.Raycast (ray2, out hit2);
						if (pointerList.Count > 0) {
							// Tapping the head resumes dragging from it and highlights the path.
							if (hit2.transform.gameObject == pointerList [pointerList.Count - 1]) {
								dragOn = true;
								selectColorChange ();
								startPos = new Vector3 (-10, 0, -10);
							} else {
								for (int i = 0; i < pointerList.Count; i++) {
									if (hit2.transform.gameObject == pointerList [i]) { // 마지막이 아닌 경우, 그 다음 것 지우기 시작, 다만 처음의 경우는 다 지우게끔.
										// Tapping the start piece trims the path back to the start
										// alone. Example: with 5 pieces, k runs 0 to 3, so 4 pops
										// leave 1 piece. tileReset runs before each removePointer
										// because it reads linestat, which removePointer then
										// changes to the new head's direction.
										if (i == 0) {
											for (int j = pointerList.Count, k = 0; k < j-1; k++) {
												tileReset();
												removePointer();
												dragOn = true;
												selectColorChange();
											}
										} else { // 중간을 클릭할 경우
											// Tapping a middle piece of a selected path cuts it
											// back to that piece. Example: 5 pieces and i = 2 give
											// k = 2 and 3, so 2 pops leave 3 pieces and index 2
											// becomes the head. noMovePointer holds the drag until
											// the cursor ray hits a position other than startPos.
											if (pointerReady) {
												dragOn = true;
												noMovePointer = true;
												for(int j = pointerList.Count, k = i; k < j-1; k++) {
													tileReset();
													removePointer();
												}
												startPos = new Vector3 (-10, 0, -10);
											} else {
												// A middle piece of an unselected path is only
												// highlighted, without trimming.
												selectColorChange();
												startPos = new Vector3 (-10, 0, -10);
											}
										}

										break;
									} else if (i == pointerList.Count - 1) {
										dragOn = false;
										unSelectColorChange ();
									}
								}
							}
						}
					} else if (pointerCount == 2) { // 열어둔 2개 이상의 포인터 중 하나라도 터치시 
						// When two Pointer-tagged objects are hit, LineManager picks which manager
						// should respond; a result other than this manager stops this one's drag.
						PointerManager _pointerManager = _lineManager.twoPointerSelected(hit);

						
						if (_pointerManager != null) {
							if (_pointerManager == this) {
								pointerSelect(true);
							} else {
								dragOn = false;
							}
						} else {
							// With no manager picked and this one not recently selected, the hit
							// pieces are checked against this list, and pointerSelect is told
							// whether the matched piece is the head.
							if (RecentlySelected == false) {
								for (int i = 0; i < hit.Length; i++) {
			
									if (hit [i].transform.tag == "Pointer" && pointerList.Count > 0) {
										for (int j = 0; j < pointerList.Count; j++)
										{
											if (hit [i].transform.gameObject == pointerList[j]) {
												if (j == pointerList.Count-1) { // 마지막 포인터인 경우
													pointerSelect(true);
												} else {
													pointerSelect(false);
												}
											}
										}
									}
								}
							} else {
								dragOn = false;
							}
						}
					} else {
						// A press that matched none of the cases above: an active drag is paused
						// until the cursor leaves the press tile, a selected path keeps its
						// selection, and otherwise the path is dimmed.
						if (dragOn == true) {
							noMovePointer = true;
						} else if (pointerReady == true) {
							dragOn = false;
						} else {
							dragOn = false;
							unSelectColorChange();
						}
					}
				}
			} else if (Input.GetMouseButtonUp (0)) { // 버튼 뗐을 때
				// A release while only the start piece exists discards the path, removing that
				// entry from all three lists so they stay in step.
				if (pointerList.Count == 1) { // 터치하고 그 자리에서 뗄 경우
					Destroy (recentPointer);
					pointerList.RemoveAt (0);
					tileList.RemoveAt(0);
					lineStatList.RemoveAt(0);
					dragOn = false;
					unSelectColorChange();
				} else {
					// endPos keeps its previous value when this ray hits nothing; the off-board
					// check below then ends the drag before endPos is compared.
					RaycastHit hit;
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					if (Physics.Raycast (ray, out hit)) {
						endPos = hit.transform.position;
					}

					// A release off the board (no hit, or not a tile or piece), or on the same
					// tile as the press, ends the drag and dims the path.
					if (hit.transform == null || hit.transform.tag != "Box" && hit.transform.tag != "Pointer") {
						dragOn = false;

						unSelectColorChange();
					} else if (startPos.x == endPos.x && startPos.z == endPos.z) {// 시작한 곳이랑 끝난 곳이 같으면 드래그 오프
						dragOn = false;

						unSelectColorChange();
					}
				}
			}

			// Dragging: each frame the cursor ray finds the tile or piece under the mouse, and the
			// head's scale is reset to (2,2,0), undoing any mirroring left from a turn.
			if (dragOn == true && noMovePointer == false) {
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				
				if (Physics.Raycast (ray, out hit)) { // 레이를 쏴서 Quad 인지  확인
					if (hit.collider.tag == "Box" || hit.collider.tag == "Pointer") {
						box = hit.transform;
						recentPointer.transform.localScale = new Vector3 (2, 2, 0);
						// Steps are taken only while the cursor target is within 3 units of the
						// head on both x and z. The four direction checks below run one after
						// another in the same frame, each against the updated head, so a diagonal
						// offset can add two steps at once.
						if (recentPointer.transform.position.z > box.position.z - 3.0f && recentPointer.transform.position.z < box.position.z + 3.0f) {
							if (recentPointer.transform.position.x > box.position.x - 3.0f && recentPointer.transform.position.x < box.position.x + 3.0f) {
								
								// Cursor right of the head: the neighbour is found by a 1-unit ray
								// from recentPos along this object's right axis. If the last step
								// was LEFT, moving right returns to the previous tile, so both
								// edges are reopened and the head is popped.
								if (recentPointer.transform.position.x < box.position.x) { // 마우스 포인터 상태에 따라 바뀜
									RaycastHit hit2;
									if (Physics.Raycast (recentPos, transform.right, out hit2, 1.0f) && hit2.collider.tag == "Box" && linestat == LINESTAT.LEFT && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true) {//마지막 포인터 상태에 따라
										tileList [tileList.Count - 1].bRIGHT = true;
										tileList [tileList.Count - 2].bLEFT = true;
										removePointer ();
									} else if (Physics.Raycast (recentPos, transform.right, out hit2, 1.0f) && hit2.collider.tag == "Box" && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true && hit2.transform.gameObject.GetComponent<TileInfo> ().bLEFT == true && recentTile.bRIGHT == true) {
										recentTile.bRIGHT = false;
										recentTile = hit2.transform.gameObject.GetComponent<TileInfo> ();
										tileList.Add (recentTile);
										recentPos = hit2.transform.position;
										recentTile.bLEFT = false;
										// Continuing straight, or leaving the start: the old head
										// becomes a start or line sprite facing the step, and a
										// new head with pointerTex is created one unit above the
										// new tile.
										if (linestat == LINESTAT.RIGHT || linestat == LINESTAT.START) {
											if (linestat == LINESTAT.START) { // 선인 경우
												recentPointer.transform.rotation = Quaternion.Euler (90, -90, 0);
												recentPointer.GetComponent<SpriteRenderer> ().sprite = startTex;
											} else { // 선이 아닌 경우
												recentPointer.transform.rotation = Quaternion.Euler (90, -90, 0);
												recentPointer.GetComponent<SpriteRenderer> ().sprite = lineTex;
											}
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, -90, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer); // 경로를 담은 어레이
											linestat = LINESTAT.RIGHT;
											lineStatList.Add (LINESTAT.RIGHT);
											// The index passed is that of the new head, so the
											// dummy is placed on the newest piece.
											_lineManager.dummyMove(pointerList.Count - 1, this);
										} else if (linestat == LINESTAT.UP) {
											recentPointer.transform.rotation = Quaternion.Euler (90, 180, 0);
											recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, -90, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer); // 경로를 담은 어레이
											linestat = LINESTAT.RIGHT;
											lineStatList.Add (LINESTAT.RIGHT);
											_lineManager.dummyMove(pointerList.Count - 1, this);
										} else if (linestat == LINESTAT.DOWN) {
											recentPointer.transform.rotation = Quaternion.Euler (90, 0, 0);
											recentPointer.transform.localScale = new Vector3 (-2, 2, 0);
											recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, -90, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer); // 경로를 담은 어레이
											linestat = LINESTAT.RIGHT;
											lineStatList.Add (LINESTAT.RIGHT);
											_lineManager.dummyMove(pointerList.Count - 1, this);
										}
									}
								}
								
								// Cursor left of the head: mirror of the case above, using the
								// negative right axis; a previous RIGHT step means this move is a
								// step back.
								if (recentPointer.transform.position.x > box.position.x) {
									RaycastHit hit2;
									if (Physics.Raycast (recentPos, -transform.right, out hit2, 1.0f) && hit2.collider.tag == "Box" && linestat == LINESTAT.RIGHT && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true) {
										tileList [tileList.Count - 1].bLEFT = true;
										tileList [tileList.Count - 2].bRIGHT = true;
										removePointer ();
									} else if (Physics.Raycast (recentPos, -transform.right, out hit2, 1.0f) && hit2.collider.tag == "Box" && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true && hit2.transform.gameObject.GetComponent<TileInfo> ().bRIGHT == true && recentTile.bLEFT == true) {
										recentTile.bLEFT = false;
										recentTile = hit2.transform.gameObject.GetComponent<TileInfo> ();
										tileList.Add (recentTile);
										recentPos = hit2.transform.position;
										recentTile.bRIGHT = false;
										if (linestat == LINESTAT.LEFT || linestat == LINESTAT.START) {
											if (linestat == LINESTAT.START) {
												recentPointer.transform.rotation = Quaternion.Euler (90, 90, 0);
												recentPointer.GetComponent<SpriteRenderer> ().sprite = startTex;
											} else {
												recentPointer.transform.rotation = Quaternion.Euler (90, 90, 0);
												recentPointer.GetComponent<SpriteRenderer> ().sprite = lineTex;
											}
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 90, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer);
											linestat = LINESTAT.LEFT;
											lineStatList.Add (LINESTAT.LEFT);
											_lineManager.dummyMove(pointerList.Count - 1, this);
										} else if (linestat == LINESTAT.UP) {
											recentPointer.transform.rotation = Quaternion.Euler (90, 180, 0);
											recentPointer.transform.localScale = new Vector3 (-2, 2, 0);
											recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 90, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer); // 경로를 담은 어레이
											linestat = LINESTAT.LEFT;
											lineStatList.Add (LINESTAT.LEFT);
											_lineManager.dummyMove(pointerList.Count - 1, this);
										} else if (linestat == LINESTAT.DOWN) {
											recentPointer.transform.rotation = Quaternion.Euler (90, 0, 0);
											recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 90, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer); // 경로를 담은 어레이
											linestat = LINESTAT.LEFT;
											lineStatList.Add (LINESTAT.LEFT);
											_lineManager.dummyMove(pointerList.Count - 1, this);
										}
									}
								} 
								
								// Cursor ahead on z: uses the forward axis; a previous DOWN step
								// makes this a step back. The advance ray reaches 1.5 units, while
								// the step-back ray and the other directions reach 1.0.
								if (recentPointer.transform.position.z < box.position.z) {
									RaycastHit hit2;
									if (Physics.Raycast (recentPos, transform.forward, out hit2, 1.0f) && hit2.collider.tag == "Box" && linestat == LINESTAT.DOWN && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true) {
										tileList [tileList.Count - 1].bUP = true;
										tileList [tileList.Count - 2].bDOWN = true;
										removePointer ();
									} else if (Physics.Raycast (recentPos, transform.forward, out hit2, 1.5f) && hit2.collider.tag == "Box" && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true && hit2.transform.gameObject.GetComponent<TileInfo> ().bDOWN == true && recentTile.bUP == true) {
										recentTile.bUP = false;

										recentTile = hit2.transform.gameObject.GetComponent<TileInfo> ();
										tileList.Add (recentTile);
										recentPos = hit2.transform.position;
										recentTile.bDOWN = false;
										if (linestat == LINESTAT.UP || linestat == LINESTAT.START) {
											if (linestat == LINESTAT.START) {
												recentPointer.transform.rotation = Quaternion.Euler (-90, 0, 0);
												recentPointer.GetComponent<SpriteRenderer> ().sprite = startTex;
											} else {
												recentPointer.transform.rotation = Quaternion.Euler (-90, 0, 0);
												recentPointer.GetComponent<SpriteRenderer> ().sprite = lineTex;
											}
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 180, 0));

											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer);
											linestat = LINESTAT.UP;
											lineStatList.Add (LINESTAT.UP);
											_lineManager.dummyMove(pointerList.Count - 1, this);
										} else if (linestat == LINESTAT.LEFT) {
											recentPointer.transform.rotation = Quaternion.Euler (90, 90, 0);
											recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 180, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer); // 경로를 담은 어레이
											linestat = LINESTAT.UP;
											lineStatList.Add (LINESTAT.UP);
											_lineManager.dummyMove(pointerList.Count - 1, this);
										} else if (linestat == LINESTAT.RIGHT) {
											recentPointer.transform.rotation = Quaternion.Euler (90, -90, 0);
											recentPointer.transform.localScale = new Vector3 (-2, 2, 0);
											recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 180, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer); // 경로를 담은 어레이
											linestat = LINESTAT.UP;
											lineStatList.Add (LINESTAT.UP);
											_lineManager.dummyMove(pointerList.Count - 1, this);
										}
									}
								} 
								
								// Cursor behind on z: uses the negative forward axis; a previous
								// UP step makes this a step back.
								if (recentPointer.transform.position.z > box.position.z) {
									RaycastHit hit2;
									if (Physics.Raycast (recentPos, -transform.forward, out hit2, 1.0f) && hit2.collider.tag == "Box" && linestat == LINESTAT.UP && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true) {
										tileList [tileList.Count - 1].bDOWN = true;
										tileList [tileList.Count - 2].bUP = true;
										removePointer ();
									} else if (Physics.Raycast (recentPos, -transform.forward, out hit2, 1.0f) && hit2.collider.tag == "Box" && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true && hit2.transform.gameObject.GetComponent<TileInfo> ().bUP == true && recentTile.bDOWN == true) {
										recentTile.bDOWN = false;
										recentTile = hit2.transform.gameObject.GetComponent<TileInfo> ();

										tileList.Add (recentTile); // 라인에 해당하는 타일도 저장되는.
										recentPos = hit2.transform.position;
										recentTile.bUP = false;
										if (linestat == LINESTAT.DOWN || linestat == LINESTAT.START) {
											if (linestat == LINESTAT.START) {
												recentPointer.transform.rotation = Quaternion.Euler (90, 0, 0);
												recentPointer.GetComponent<SpriteRenderer> ().sprite = startTex;
											} else {
												recentPointer.transform.rotation = Quaternion.Euler (90, 0, 0);
												recentPointer.GetComponent<SpriteRenderer> ().sprite = lineTex;
											}
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 0, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer);
											linestat = LINESTAT.DOWN;
											lineStatList.Add (LINESTAT.DOWN);
											_lineManager.dummyMove(pointerList.Count - 1, this);
										} else if (linestat == LINESTAT.LEFT) {
											recentPointer.transform.rotation = Quaternion.Euler (90, 90, 0);
											recentPointer.transform.localScale = new Vector3 (-2, 2, 0);
											recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 0, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer);
											linestat = LINESTAT.DOWN;
											lineStatList.Add (LINESTAT.DOWN);
											_lineManager.dummyMove(pointerList.Count - 1, this);
										} else if (linestat == LINESTAT.RIGHT) {
											recentPointer.transform.rotation = Quaternion.Euler (90, 270, 0);
											recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
											
											recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 0, 0));
											recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
											pointerList.Add (recentPointer); // 경로를 담은 어레이
											linestat = LINESTAT.DOWN;
											lineStatList.Add (LINESTAT.DOWN);
											_lineManager.dummyMove(pointerList.Count - 1, this);
										} 
									}
								}


							}
						}
					}
				}

			} else if (noMovePointer == true) {
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hit)) {
					// The pause ends once the cursor ray hits an object whose x or z differs from
					// startPos.
					if (hit.transform.position.x != startPos.x || hit.transform.position.z != startPos.z) {
						noMovePointer = false;
					}
				}
			}

			// While the path is selected the player pulses: above 1.3 it shrinks and below 1.1 it
			// grows at 0.4 per second, and in between it keeps the previous direction. Example: at
			// 60 fps each frame changes the scale by about 0.0067, so crossing from 1.3 to 1.1
			// takes about half a second.
			if (pointerReady) {
				if (player!=null) { // 플레이어 존재
					if (!gameManager.gameStart && !gameManager.endGame && (!uiManager.bPausePopOn)) { // 게임 시작
						if (player.transform.localScale.x > 1.3f) {
							sizeChange = -0.4f*Time.deltaTime;
						} else  if (player.transform.localScale.x < 1.1f) {
							sizeChange = 0.4f*Time.deltaTime;
						}

						player.transform.localScale += new Vector3(sizeChange, sizeChange, sizeChange);
					}
				}
				if (!dragAreaObj.activeSelf) {
					dragAreaObj.SetActive(true);
				}
				// The drag area marker follows the head, one unit above it.
				if (pointerList.Count != 0) {
					dragAreaObj.transform.position = pointerList[pointerList.Count-1].transform.position + new Vector3(0,1,0);
				}
			} else if (dragOn == false && pointerReady == false) {
				if (player!=null) {
					if (player.transform.localScale.x > 1.0f) {
						float sizeSet = 2.0f*Time.deltaTime;
						player.transform.localScale -= new Vector3(sizeSet, sizeSet, sizeSet);
					}
				}
				if (dragAreaObj.activeSelf) {
					dragAreaObj.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Reopens the two tile edges closed by the step into the head, picked by linestat; a START
	/// head changes nothing. It must run before removePointer, which replaces linestat, and it
	/// needs at least two tiles in tileList.
	/// </summary>
	private void tileReset() {
		if (linestat == LINESTAT.UP) {
			tileList [tileList.Count - 1].bDOWN = true;
			tileList [tileList.Count- 2].bUP = true;
		} else if (linestat == LINESTAT.DOWN) {
			tileList [tileList.Count - 1].bUP = true;
			tileList [tileList.Count - 2].bDOWN = true;
		} else if (linestat == LINESTAT.RIGHT) {
			tileList [tileList.Count - 1].bLEFT = true;
			tileList [tileList.Count - 2].bRIGHT = true;
		} else if (linestat == LINESTAT.LEFT) {
			tileList [tileList.Count - 1].bRIGHT = true;
			tileList [tileList.Count - 2].bLEFT = true;
		}
	}

	/// <summary>
	/// 포인터의 선택 온.
	/// 포인터가 선택되었다는 걸 표시하기 위해서 이 함수로 작업.
	/// 색상을 진하게 변경.
	/// </summary>
	public void selectColorChange() {
		for (int i = 0; i < pointerList.Count; i++) {
			pointerList [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
		}
		pointerReady = true;
		if (pointerList.Count >= 1) {
			_lineManager.dummyMove (pointerList.Count - 1, this);
		}

		dummyScript.setActiveFalse();
	}

	/// <summary>
	/// 포인터의 선택 오프.
	/// 포인터가 선택되었다는 걸 표시하기 위해서 이 함수로 작업.
	/// 색상을 연하게 변경.
	/// </summary>
	public void unSelectColorChange() {
		for (int i = 0; i < pointerList.Count; i++) {
			if (gameManager.gameStart == false) {
				pointerList [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			} else {
				pointerList [i].GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
			}
		}
		pointerReady = false;

		// The dummy is turned off through LineManager rather than through dummyScript as in
		// selectColorChange.
		_lineManager.dummyActiveFalse ();
	}

	/// <summary>
	/// 포인터 지우기
	/// </summary>
	private void removePointer() {
		tileList.RemoveAt (tileList.Count - 1);
		recentTile = tileList [tileList.Count - 1];
		Destroy (recentPointer);
		recentPointer = pointerList [pointerList.Count - 2];
		pointerList.RemoveAt (pointerList.Count - 1);
		// recentPos is rebuilt from the piece's x and z with y set to 0, not from the tile's own
		// position as when stepping forward.
		recentPos = new Vector3 (recentPointer.transform.position.x, 0, recentPointer.transform.position.z);
		lineStatList.RemoveAt (lineStatList.Count - 1);
		linestat = lineStatList [lineStatList.Count - 1];
		if (linestat == LINESTAT.UP) {
			recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
			recentPointer.transform.rotation = Quaternion.Euler (90, 180, 0);
		} else if (linestat == LINESTAT.DOWN) {
			recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
			recentPointer.transform.rotation = Quaternion.Euler (90, 0, 0);
		} else if (linestat == LINESTAT.RIGHT) {
			recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
			recentPointer.transform.rotation = Quaternion.Euler (90, -90, 0);
		} else if (linestat == LINESTAT.LEFT) {
			recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
			recentPointer.transform.rotation = Quaternion.Euler (90, 90, 0);
		} else if (linestat == LINESTAT.START) {
			recentPointer.GetComponent<SpriteRenderer> ().sprite = null;
		}
		_lineManager.dummyMove (pointerList.Count - 1, this);
	}

	/// <summary>
	/// Trims the path back to the entry at arrStartNum, then resumes dragging. Example: 6 pieces
	/// and arrStartNum 2 give 3 pops, leaving 3 pieces with index 2 as the head.
	/// </summary>
	IEnumerator centerArrRemove(int arrStartNum) {
		int listNum = pointerList.Count;

		for (int i = arrStartNum; i < listNum-1; i++) {

			tileReset ();
			removePointer ();
		}

		dragOn = true;
		yield return null;
	}

	/// <summary>
	/// LineManager is told that this manager was chosen and whether the tapped piece is the head;
	/// startPos is reset so the next release does not end the drag.
	/// </summary>
	private void pointerSelect(bool bLastPointer) {
		_lineManager.lastSelectedPointer (this, bLastPointer);
		startPos = new Vector3 (-10, 0, -10);
	}

	/// <summary>
	/// 플레이어 찾는 함수
	/// </summary>
	public void playerSettingStart() {
		StartCoroutine (playerSetting());
	}

	/// <summary>
	/// Waits two frames, then claims the first Player-tagged object not yet named "Player", renames
	/// it so other managers skip it, picks the sprite set and dummy image index by colour (BLACK 0,
	/// RED 1, BLUE 2, PURPLE 3) and records the player's position. If the last object examined is
	/// already named "Player", this manager deactivates itself; with no tagged objects, nothing
	/// happens.
	/// </summary>
	IEnumerator startPlayerSetting() {
		yield return null;
		yield return null;

		GameObject[] playerObj = GameObject.FindGameObjectsWithTag ("Player");
		for (int i=0; i<playerObj.Length; i++) {
				if (playerObj [i].name != "Player") {
					player = playerObj [i];
					player.name = "Player";
					player.GetComponent<PlayerController> ().pointerManager = this;
					if (player.GetComponent<PlayerController> ().playerColor == PlayerController.PLAYERCOLOR.RED) {
						lineTex = red_lineTex;
						turnTex = red_turnTex;
						pointerTex = red_pointerTex;
						startTex = red_startTex;
						
						dot_lineTex = red_dot_lineTex;
						dot_turnTex = red_dot_turnTex;
						dot_pointerTex = red_dot_pointerTex;
						dot_startTex = red_dot_startTex;

						// The dummy prefab reference is replaced by a hidden instance that points
						// back to this manager.
						dummyObj = Instantiate (dummyObj);
						dummyScript = dummyObj.GetComponent<DummyScript> ();
						dummyScript.imageSetting(1);
						dummyScript.pointerManager = this;
						dummyObj.SetActive (false);
					} else if (player.GetComponent<PlayerController> ().playerColor == PlayerController.PLAYERCOLOR.BLUE) {
						lineTex = blue_lineTex;
						turnTex = blue_turnTex;
						pointerTex = blue_pointerTex;
						startTex = blue_startTex;
						
						dot_lineTex = blue_dot_lineTex;
						dot_turnTex = blue_dot_turnTex;
						dot_pointerTex = blue_dot_pointerTex;
						dot_startTex = blue_dot_startTex;

						dummyObj = Instantiate (dummyObj);
						dummyScript = dummyObj.GetComponent<DummyScript> ();
						dummyScript.imageSetting(2);
						dummyScript.pointerManager = this;
						dummyObj.SetActive (false);
					} else if (player.GetComponent<PlayerController> ().playerColor == PlayerController.PLAYERCOLOR.BLACK) {
						lineTex = black_lineTex;
						turnTex = black_turnTex;
						pointerTex = black_pointerTex;
						startTex = black_startTex;
						
						dot_lineTex = black_dot_lineTex;
						dot_turnTex = black_dot_turnTex;
						dot_pointerTex = black_dot_pointerTex;
						dot_startTex = black_dot_startTex;

						dummyObj = Instantiate (dummyObj);
						dummyScript = dummyObj.GetComponent<DummyScript> ();
						dummyScript.imageSetting(0);
						dummyScript.pointerManager = this;
						dummyObj.SetActive (false);
					} else if (player.GetComponent<PlayerController> ().playerColor == PlayerController.PLAYERCOLOR.PURPLE) {
						lineTex = purple_lineTex;
						turnTex = purple_turnTex;
						pointerTex = purple_pointerTex;
						startTex = purple_startTex;
						
						dot_lineTex = purple_dot_lineTex;
						dot_turnTex = purple_dot_turnTex;
						dot_pointerTex = purple_dot_pointerTex;
						dot_startTex = purple_dot_startTex;

						dummyObj = Instantiate (dummyObj);
						dummyScript = dummyObj.GetComponent<DummyScript> ();
						dummyScript.imageSetting(3);
						dummyScript.pointerManager = this;
						dummyObj.SetActive (false);
					}
					playerPos = player.transform.position;
					yield break;
				} else {
					if (i == playerObj.Length-1) {
						this.gameObject.SetActive(false);
					}
				}
		}
	}

	/// <summary>
	/// Waits three frames, then links every Player-tagged object whose position exactly equals
	/// playerPos to this manager; if several match, the last one becomes player, and if none match,
	/// player is left unchanged.
	/// </summary>
	public IEnumerator playerSetting() {
		yield return null;
		yield return null;
		yield return null;
		GameObject[] playerArr = GameObject.FindGameObjectsWithTag ("Player");
		for (int i=0; i<playerArr.Length; i++) {
			if (playerArr [i].transform.position == playerPos) {
				playerArr [i].name = "Player";
				player = playerArr [i];
				playerArr [i].GetComponent<PlayerController> ().pointerManager = this;
			}
		}
	}
	
	/// <summary>
	/// Pieces of an inactive manager are restored through a coroutine, so the work happens one
	/// frame later.
	/// </summary>
	public void pointerSetActiveTrue() {  // pointerMange들이 activeFalse 되어있을 때 true로 바꾸는 함수다
		StartCoroutine (_pointerSetActiveTrue());
	}

	/// <summary>
	/// Dims the path, swaps any dot sprites back to their solid versions at half opacity and
	/// reactivates hidden pieces.
	/// </summary>
	IEnumerator _pointerSetActiveTrue() {
		yield return null;
		unSelectColorChange ();
		for (int i = 0; i < pointerList.Count; i++) {
			SpriteRenderer spr = pointerList[i].GetComponent<SpriteRenderer>();
			if (spr.sprite == dot_lineTex) {
				spr.sprite = lineTex;
			} else if (spr.sprite == dot_startTex) {
				spr.sprite = startTex;
			} else if (spr.sprite == dot_turnTex) {
				spr.sprite = turnTex;
			} else if (spr.sprite == dot_pointerTex) {
				spr.sprite = pointerTex;
			}
			spr.color = new Color (1, 1, 1, 0.5f);

			if (pointerList[i].activeSelf == false) {
				pointerList[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// An empty hint does nothing. Otherwise input is blocked with the no-touch panel and
	/// noMovePointer, and a lone start piece is removed from all three lists so a '0' in the hint
	/// can create it again.
	/// </summary>
	public void hintSetting(string road) {
		if (road.Length == 0) {
			return;
		}
		hintChar = road.ToCharArray ();
		noMovePointer = true;
		uiManager.noTouchPanel.SetActive (true);
		if (pointerList.Count == 1) {
			Destroy (recentPointer);
			pointerList.RemoveAt (0);
			tileList.RemoveAt(0);
			lineStatList.RemoveAt(0);
		}

		StartCoroutine (hintStart());
	}

	/// <summary>
	/// Replays one hint character per call, reusing the drag step logic: '0' creates the start
	/// piece, '1' steps along the right axis, '2' along the negative right axis, '3' along the
	/// forward axis and '4' along the negative forward axis. Steps that meet a closed edge or
	/// non-road tile do nothing, and any other character also does nothing but still advances.
	/// </summary>
	IEnumerator hintStart() {
		// The start case waits four frames, then casts down at most 2.2 units from playerPos;
		// unlike a pressed start, it checks neither the Box tag nor the road flag.
		if (hintChar [charLength] == '0') {
			yield return null;
			yield return null;
			yield return null;
			yield return null;
			RaycastHit hitPointer;
			if (Physics.Raycast (playerPos, -transform.up, out hitPointer, 2.2f)) {
				box = hitPointer.transform; // 쿼드를 담는 풀의 쿼드를 가져온다 // 로드타일을 가져온다. 
				recentTile = box.gameObject.GetComponent<TileInfo> ();
				tileList.Add (recentTile); // 포인터리스트의 0번째 타일 추가
				recentPos = box.position; // 타일 위치 받아옴

				recentPointer = Instantiate (pointerObj, box.position + new Vector3 (0, 1, 0), Quaternion.Euler (90, 180, 0));
				recentPointer.GetComponent<SpriteRenderer> ().sprite = null; // start 타일 초기화
				pointerList.Add (recentPointer);
				linestat = LINESTAT.START; // 상태값
				lineStatList.Add (LINESTAT.START);
			}
		} else if (hintChar [charLength] == '1') {
			// Characters other than '0' use recentPointer, so the hint needs a start piece in
			// place before them.
			recentPointer.transform.localScale = new Vector3 (2, 2, 0);
			RaycastHit hit2;
			if (Physics.Raycast (recentPos, transform.right, out hit2, 1.0f) && hit2.collider.tag == "Box" && linestat == LINESTAT.LEFT && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true) {//마지막 포인터 상태에 따라
				tileList [tileList.Count - 1].bRIGHT = true;
				tileList [tileList.Count - 2].bLEFT = true;
				removePointer ();
			} else if (Physics.Raycast (recentPos, transform.right, out hit2, 1.0f) && hit2.collider.tag == "Box" && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true && hit2.transform.gameObject.GetComponent<TileInfo> ().bLEFT == true && recentTile.bRIGHT == true) {
				recentTile.bRIGHT = false;
				recentTile = hit2.transform.gameObject.GetComponent<TileInfo> ();
				tileList.Add (recentTile);
				recentPos = hit2.transform.position;
				recentTile.bLEFT = false;
				if (linestat == LINESTAT.RIGHT || linestat == LINESTAT.START) {
					if (linestat == LINESTAT.START) {// 선인 경우
						recentPointer.transform.rotation = Quaternion.Euler (90, -90, 0);
						recentPointer.GetComponent<SpriteRenderer> ().sprite = startTex;
					} else { // 선이 아닌 경우
						recentPointer.transform.rotation = Quaternion.Euler (90, -90, 0);
						recentPointer.GetComponent<SpriteRenderer> ().sprite = lineTex;
					}
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, -90, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer); // 경로를 담은 어레이
					linestat = LINESTAT.RIGHT;
					lineStatList.Add (LINESTAT.RIGHT);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				} else if (linestat == LINESTAT.UP) {
					recentPointer.transform.rotation = Quaternion.Euler (90, 180, 0);
					recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, -90, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer); // 경로를 담은 어레이
					linestat = LINESTAT.RIGHT;
					lineStatList.Add (LINESTAT.RIGHT);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				} else if (linestat == LINESTAT.DOWN) {
					recentPointer.transform.rotation = Quaternion.Euler (90, 0, 0);
					recentPointer.transform.localScale = new Vector3 (-2, 2, 0);
					recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, -90, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer); // 경로를 담은 어레이
					linestat = LINESTAT.RIGHT;
					lineStatList.Add (LINESTAT.RIGHT);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				}
			}
		} else if (hintChar [charLength] == '2') {
			recentPointer.transform.localScale = new Vector3 (2, 2, 0);
			RaycastHit hit2;
			if (Physics.Raycast (recentPos, -transform.right, out hit2, 1.0f) && hit2.collider.tag == "Box" && linestat == LINESTAT.RIGHT && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true) {
				tileList [tileList.Count - 1].bLEFT = true;
				tileList [tileList.Count - 2].bRIGHT = true;
				removePointer ();
			} else if (Physics.Raycast (recentPos, -transform.right, out hit2, 1.0f) && hit2.collider.tag == "Box" && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true && hit2.transform.gameObject.GetComponent<TileInfo> ().bRIGHT == true && recentTile.bLEFT == true) {
				recentTile.bLEFT = false;
				recentTile = hit2.transform.gameObject.GetComponent<TileInfo> ();
				tileList.Add (recentTile);
				recentPos = hit2.transform.position;
				recentTile.bRIGHT = false;
				if (linestat == LINESTAT.LEFT || linestat == LINESTAT.START) {
					if (linestat == LINESTAT.START) {
						recentPointer.transform.rotation = Quaternion.Euler (90, 90, 0);
						recentPointer.GetComponent<SpriteRenderer> ().sprite = startTex;
					} else {
						recentPointer.transform.rotation = Quaternion.Euler (90, 90, 0);
						recentPointer.GetComponent<SpriteRenderer> ().sprite = lineTex;
					}
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 90, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer);
					linestat = LINESTAT.LEFT;
					lineStatList.Add (LINESTAT.LEFT);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				} else if (linestat == LINESTAT.UP) {
					recentPointer.transform.rotation = Quaternion.Euler (90, 180, 0);
					recentPointer.transform.localScale = new Vector3 (-2, 2, 0);
					recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 90, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer); // 경로를 담은 어레이
					linestat = LINESTAT.LEFT;
					lineStatList.Add (LINESTAT.LEFT);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				} else if (linestat == LINESTAT.DOWN) {
					recentPointer.transform.rotation = Quaternion.Euler (90, 0, 0);
					recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 90, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer); // 경로를 담은 어레이
					linestat = LINESTAT.LEFT;
					lineStatList.Add (LINESTAT.LEFT);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				}
			}
		} else if (hintChar [charLength] == '3') {
			recentPointer.transform.localScale = new Vector3 (2, 2, 0);
			RaycastHit hit2;
			if (Physics.Raycast (recentPos, transform.forward, out hit2, 1.0f) && hit2.collider.tag == "Box" && linestat == LINESTAT.DOWN && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true) {
				tileList [tileList.Count - 1].bUP = true;
				tileList [tileList.Count - 2].bDOWN = true;
				removePointer ();
			} else if (Physics.Raycast (recentPos, transform.forward, out hit2, 1.5f) && hit2.collider.tag == "Box" && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true && hit2.transform.gameObject.GetComponent<TileInfo> ().bDOWN == true && recentTile.bUP == true) {
				recentTile.bUP = false;
				recentTile = hit2.transform.gameObject.GetComponent<TileInfo> ();
				tileList.Add (recentTile);
				recentPos = hit2.transform.position;
				recentTile.bDOWN = false;
				if (linestat == LINESTAT.UP || linestat == LINESTAT.START) {
					if (linestat == LINESTAT.START) {
						recentPointer.transform.rotation = Quaternion.Euler (-90, 0, 0);
						recentPointer.GetComponent<SpriteRenderer> ().sprite = startTex;
					} else {
						recentPointer.transform.rotation = Quaternion.Euler (-90, 0, 0);
						recentPointer.GetComponent<SpriteRenderer> ().sprite = lineTex;
					}
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 180, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer);
					linestat = LINESTAT.UP;
					lineStatList.Add (LINESTAT.UP);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				} else if (linestat == LINESTAT.LEFT) {
					recentPointer.transform.rotation = Quaternion.Euler (90, 90, 0);
					recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 180, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer); // 경로를 담은 어레이
					linestat = LINESTAT.UP;
					lineStatList.Add (LINESTAT.UP);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				} else if (linestat == LINESTAT.RIGHT) {
					recentPointer.transform.rotation = Quaternion.Euler (90, -90, 0);
					recentPointer.transform.localScale = new Vector3 (-2, 2, 0);
					recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 180, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer); // 경로를 담은 어레이
					linestat = LINESTAT.UP;
					lineStatList.Add (LINESTAT.UP);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				}
			}
		} else if (hintChar [charLength] == '4') {
			recentPointer.transform.localScale = new Vector3 (2, 2, 0);
			RaycastHit hit2;
			if (Physics.Raycast (recentPos, -transform.forward, out hit2, 1.0f) && hit2.collider.tag == "Box" && linestat == LINESTAT.UP && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true) {
				tileList [tileList.Count - 1].bDOWN = true;
				tileList [tileList.Count - 2].bUP = true;
				removePointer ();
			} else if (Physics.Raycast (recentPos, -transform.forward, out hit2, 1.0f) && hit2.collider.tag == "Box" && hit2.transform.gameObject.GetComponent<TileInfo> ().bRoad == true && hit2.transform.gameObject.GetComponent<TileInfo> ().bUP == true && recentTile.bDOWN == true) {
				recentTile.bDOWN = false;
				recentTile = hit2.transform.gameObject.GetComponent<TileInfo> ();
				tileList.Add (recentTile); // 라인에 해당하는 타일도 저장되는.
				recentPos = hit2.transform.position;
				recentTile.bUP = false;
				if (linestat == LINESTAT.DOWN || linestat == LINESTAT.START) {
					if (linestat == LINESTAT.START) {
						recentPointer.transform.rotation = Quaternion.Euler (90, 0, 0);
						recentPointer.GetComponent<SpriteRenderer> ().sprite = startTex;
					} else {
						recentPointer.transform.rotation = Quaternion.Euler (90, 0, 0);
						recentPointer.GetComponent<SpriteRenderer> ().sprite = lineTex;
					}
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 0, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer);
					linestat = LINESTAT.DOWN;
					lineStatList.Add (LINESTAT.DOWN);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				} else if (linestat == LINESTAT.LEFT) {
					recentPointer.transform.rotation = Quaternion.Euler (90, 90, 0);
					recentPointer.transform.localScale = new Vector3 (-2, 2, 0);
					recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 0, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer);
					linestat = LINESTAT.DOWN;
					lineStatList.Add (LINESTAT.DOWN);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				} else if (linestat == LINESTAT.RIGHT) {
					recentPointer.transform.rotation = Quaternion.Euler (90, 270, 0);
					recentPointer.GetComponent<SpriteRenderer> ().sprite = turnTex;
					
					recentPointer = Instantiate (pointerObj, recentPos + new Vector3 (0, 1, 0), Quaternion.Euler (90, 0, 0));
					recentPointer.GetComponent<SpriteRenderer> ().sprite = pointerTex;
					pointerList.Add (recentPointer); // 경로를 담은 어레이
					linestat = LINESTAT.DOWN;
					lineStatList.Add (LINESTAT.DOWN);
					_lineManager.dummyMove(pointerList.Count - 1, this);
				} 
			}
		}

		// Each character is followed by a 0.02 second wait. Example: hint "0113" takes four calls,
		// and after the fourth charLength returns to 0 and the panel hides.
		yield return new WaitForSeconds(0.02f);

		if (charLength == hintChar.Length - 1) {
			charLength = 0;
			uiManager.noTouchPanel.SetActive (false);
			yield break;
		} else {
			charLength ++;
		}
		// The next character runs in a new coroutine instead of a loop, so charLength carries the
		// position between calls.
		StartCoroutine (hintStart ());
	}

	/// <summary>
	/// Hides the start piece, swaps each solid sprite for its dot version by reference at full
	/// opacity and hides the drag area. The lists are left unchanged, so _pointerSetActiveTrue can
	/// reverse this.
	/// </summary>
	public void pointerImageChange() {
		for (int i = 0; i < pointerList.Count; i++) {
			SpriteRenderer spr = pointerList[i].GetComponent<SpriteRenderer>();
			if (i == 0) {
				pointerList[i].SetActive(false);
			}
			if (spr.sprite == lineTex) {
				spr.sprite = dot_lineTex;
			} else if (spr.sprite == startTex) {
				spr.sprite = dot_startTex;
			} else if (spr.sprite == turnTex) {
				spr.sprite = dot_turnTex;
			} else if (spr.sprite == pointerTex) {
				spr.sprite = dot_pointerTex;
			}
			spr.color = new Color (1, 1, 1, 1);
		}
        if(dragAreaObj.activeSelf==true)
        {
            dragAreaObj.SetActive(false);
        }
	}

	/// <summary>
	/// Hides every piece but keeps all three lists, so the path can be shown again later.
	/// </summary>
	public void pointerSetActiveFalse() {
		for(int i=0; i<pointerList.Count; i++) {
			if (pointerList[i].activeSelf == true) {
				pointerList[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Trims the path back to the start piece alone. Example: 4 pieces give 3 pops; with 0 or 1
	/// pieces the loop does not run.
	/// </summary>
	public void removeAllPointer() {
		for (int i = pointerList.Count, x = 0; x < i-1; x++) {
			tileReset ();
			removePointer ();
		}
	}

}
