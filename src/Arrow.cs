/*
 * Runs one arrow piece through a small state machine: dragstart, dragging, placed and selected.
 * While dragging, Update keeps the arrow under the mouse on Globals.board. A Select click places
 * it on the board, or returns it to the pool when the click is off the board. While selected, the
 * arrow shows a spawned selector object and takes a new direction from the direction buttons or
 * from where a click lands on that selector. Set then rotates the arrow and leaves it placed, and
 * the board and controller are told through Globals.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	public enum ArrowType {
		green = 0,
		white,
		black
	}

	public enum ArrowState {
		dragstart,
		dragging,
		placed,
		selected
	}

	public ArrowState state = ArrowState.dragstart;
	public ArrowType type = Arrow.ArrowType.green;
	public GameObject prefabSelector;


	GameObject instanceSelector;

	public Vector3 dir = Vector3.left;
	Quaternion quat = new Quaternion();
	public float relativeX = 0.0f;
	public float relativeY = 0.0f;

	// target size of the selector arrows
	float sizeSelectorArrows = 2.0f;
	// hit circle for X Z directions
	float widSelectorArrows = 1.8f;
	// size of the 'center' square that sets the object to the movement mode
	float sizeMiddleSpace = 1.5f;

	
	// Use this for initialization
	void Start () {
	}
	
	public void Set(ArrowType typeIn, Vector3 dirIn) {
		type = typeIn;
		// The model's resting facing is Vector3.left, so dirIn = Vector3.left gives the identity
		// rotation and other directions turn the arrow away from left.
		quat.SetFromToRotation (Vector3.left, dirIn);
		dir = dirIn;
		transform.rotation = quat;

		// Set always leaves the arrow in the placed state with no selector, so a caller that wants
		// dragging must set the state again after calling Set.
		SetSelected(false);
	}

	public void SetSelected(bool fSelected) {
		if (fSelected) {
			state = ArrowState.selected;
			// The selector is spawned at the arrow's position with no rotation, then raised 0.5
			// units on Y.
			instanceSelector = (GameObject)GameObject.Instantiate(prefabSelector, gameObject.transform.position, Quaternion.identity);
			instanceSelector.transform.Translate(0.0f, 0.5f, 0.0f);
		} else {
			state = ArrowState.placed;
			if (instanceSelector != null) {
				Object.Destroy(instanceSelector);
				instanceSelector = null;
			}
		}
	}

	public void StartDragging() {
		state = ArrowState.dragstart;
	}

	// Update is called once per frame
	void Update () {
		
		// dragstart lasts a single frame: the arrow snaps under the mouse if the mouse is over the
		// board, then moves to dragging.
		if (state == ArrowState.dragstart) {
			Vector3 realPos;
			if (Globals.board.GetPositionOfMouseOver(out realPos)) {
				transform.position = realPos;
			}
			state = ArrowState.dragging;
		}
		else if (state == ArrowState.dragging) {
			if (Input.GetButtonDown("DropCurrent")) {
				Globals.board.ReturnArrowToPool(type);
				Object.Destroy(this.gameObject);
			} else {
				Vector3 realPos;
				if (Globals.board.GetPositionOfMouseOver(out realPos)) {
					transform.position = realPos;
					if (Input.GetButtonDown("Select")) {
						if (Globals.board.IsOffTheBoard(realPos) == false) {
							int outx, outy;
							Globals.board.XYFromPosition(realPos, out outx, out outy);
							// Only a successful PlaceArrow consumes the click; if placement fails,
							// the arrow stays in dragging and follows the mouse.
							if (Globals.board.PlaceArrow(gameObject, outx , outy)) {
								Globals.board.SetSelectAlreadyHandled();
								Globals.controller.SetControlsRewindOnly();
							}
						} else {
							Globals.board.ReturnArrowToPool(type);
							Globals.board.SetSelectAlreadyHandled();
							Object.Destroy(this.gameObject);
						}
					}
				}
			}
		}
		else if (state == ArrowState.selected) {
			bool fSelected = false;
			// Because of short-circuit evaluation, SelectorHandleClick runs only on a frame where
			// Select was pressed.
			bool fEvent = Input.GetButtonDown("Select") && SelectorHandleClick();
			if (fEvent) {
				Globals.board.SetSelectAlreadyHandled();
			}
			else {
				// If several direction buttons are pressed in the same frame, only the first in
				// the order left, right, up, down is used.
				Vector3 dirNew = new Vector3();
				if (Input.GetButtonDown("SelectLeft")) {
					dirNew = Vector3.left;
					fSelected = true;
				}
				else if (Input.GetButtonDown("SelectRight")) {
					dirNew = Vector3.right;
					fSelected = true;
				}
				else if (Input.GetButtonDown("SelectUp")) {
					dirNew = Vector3.forward;
					fSelected = true;
				}
				else if (Input.GetButtonDown("SelectDown")) {
					dirNew = Vector3.back;
					fSelected = true;
				}
				if (fSelected) {
					Set (type, dirNew);
					Globals.board.UnselectArrow();
					Globals.controller.SetControlsRewindOnly();
				}
			}
		}
	}

	/// <summary>
	/// Returns true when a click lands on a selector arm or on the center square. Returns false
	/// when there is no selector, the ray hits nothing on layer 9 within 1000 units, or the hit is
	/// in a gap between regions.
	/// </summary>
	public bool SelectorHandleClick() {
		bool fHandledClick = false;
		bool fActOnEvent = false;
		if (instanceSelector != null) {
			Ray r = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			const int rayLengths = 1000;
			const int raymask = (1 << 9);
			if (Physics.Raycast (r, out hit, rayLengths, raymask)) {
				Vector3 dirNew = new Vector3();
				Vector3 loc = hit.point;
				// Offsets are the selector position minus the hit point, so a click 2.5 units
				// toward -x and 0.5 along z gives relativeX 2.5 > 2.0 and |0.5| < 1.8, which
				// selects Vector3.left.
				relativeX = instanceSelector.transform.position.x - loc.x;
				relativeY = instanceSelector.transform.position.z - loc.z;
				fHandledClick = true;
				fActOnEvent = true;
				if (relativeX < -sizeSelectorArrows && Mathf.Abs(relativeY) < widSelectorArrows) {
					dirNew = Vector3.right;
				}
				else if ( relativeX > sizeSelectorArrows && Mathf.Abs(relativeY) < widSelectorArrows) {
					dirNew = Vector3.left;
				}
				else if ( relativeY < -sizeSelectorArrows && Mathf.Abs(relativeX) < widSelectorArrows) {
					dirNew = Vector3.forward;
				}
				else if ( relativeY > sizeSelectorArrows && Mathf.Abs(relativeX) < widSelectorArrows) {
					dirNew = Vector3.back;
				}
				else if ( Mathf.Abs(relativeX) < sizeMiddleSpace && Mathf.Abs(relativeY) < sizeMiddleSpace) {
					fActOnEvent = false;	// unhandled!  don't play a noize
					int outx, outy;
					Globals.board.XYFromPosition(transform.position, out outx, out outy);
					Globals.board.PickupArrow(this, outx, outy);
				} else {
					fHandledClick = false;
					fActOnEvent = false;
				}

				if (fActOnEvent) {
					AudioSource audio = (AudioSource)GetComponent(typeof(AudioSource));
					audio.Play();
					Set(type, dirNew);
					Globals.board.UnselectArrow();
					Globals.controller.SetControlsRewindOnly();
				}
			}
		}
		return fHandledClick;
	}
}
