/*
 * Holds a counted supply of arrows of one type and shows its count through a GUIText. Setup must
 * run first, because it fixes the type and finds the text object by name. Pressing the pickup
 * button for that type, or clicking the pool, calls PickupArrowFromPool. That method spawns an
 * arrow, lowers the count and hands the arrow to the board for dragging.
 */
using UnityEngine;

public class ArrowPool : MonoBehaviour {

	public GameObject prefabArrowGreen;
	public GameObject prefabArrowWhite;
	public GameObject prefabArrowBlack;
	public int cArrow;
	public Arrow.ArrowType type;
	public GUIText guitext;

	// Use this for initialization
	public void Setup (int cArrowIn, Arrow.ArrowType typeIn) {
		string nameGui;
		GameObject objGui = null;
		type = typeIn;
		cArrow = cArrowIn;
		// Any type other than green or black uses the white counter text.
		switch (type) {
			case Arrow.ArrowType.green:
				nameGui = "guiNumArrowGreen";
				break;
			case Arrow.ArrowType.black:
				nameGui = "guiNumArrowBlack";
				break;
			default:
				nameGui = "guiNumArrowWhite";
				break;
		}
		objGui = GameObject.Find(nameGui);
		guitext = (GUIText)objGui.GetComponent(typeof(GUIText));
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		bool fPickingUp = false;
		// The "PickupStriped" button serves green pools.
		if (Input.GetButtonDown("PickupStriped") && type == Arrow.ArrowType.green) {
			fPickingUp = true;
		}
		else if (Input.GetButtonDown("PickupWhite") && type == Arrow.ArrowType.white) {
			fPickingUp = true;
		}
		else if (Input.GetButtonDown("PickupBlack") && type == Arrow.ArrowType.black) {
			fPickingUp = true;
		}

		// A button pickup is ignored while the board is dragging, but OnMouseDown calls
		// PickupArrowFromPool without this check.
		if (fPickingUp && !Globals.board.IsDragging()) {
			PickupArrowFromPool();
		}
	}

	GameObject ArrowTypeToPrefab(Arrow.ArrowType arrowType) {
		GameObject prefabArrow = null;
		switch (arrowType) {
			case Arrow.ArrowType.green:
				prefabArrow = prefabArrowGreen;
				break;
			case Arrow.ArrowType.white:
				prefabArrow = prefabArrowWhite;
				break;
			default:
				prefabArrow = prefabArrowBlack;
				break;
		}
		return prefabArrow;
	}

	void OnMouseDown() {
		PickupArrowFromPool();
	}

	void PickupArrowFromPool() {
		// An empty pool (count 0) ignores pickups.
		if (cArrow > 0) {
			AudioSource audio = (AudioSource)GetComponent(typeof(AudioSource));
			audio.Play();
			Globals.controller.SetPause(true);
			GameObject instance = (GameObject)GameObject.Instantiate(ArrowTypeToPrefab(type), Input.mousePosition, Quaternion.identity);
			Arrow arrow = (Arrow)instance.GetComponent(typeof(Arrow));
			arrow.Set(type, Vector3.forward);
			// Set left the arrow in the placed state, so it is put back to dragstart for Update to
			// begin dragging.
			arrow.state = Arrow.ArrowState.dragstart;
			// The count is lowered before UpdateArrowCounts so the display shows the new value.
			cArrow--;
			Globals.board.UnselectArrow();
			Globals.board.UpdateArrowCounts();
			Globals.board.StartDragging(arrow);
		}
	}
}
