using UnityEngine;

public class InputTouch : MonoBehaviour
{
	// if widget is on screen touch mode cannot be used.
	public bool BLOCK_INPUT;

	public delegate void TouchScreen(Vector2 position);

	public static event TouchScreen OnTouchScreen;

	// Update is called once per frame
	void Update ()
	{
		// if shop is open do not propagate touch event
		if (GM.gm.shopm.SHOP_OPEN == true) {
			return;
		}
		// if reward is open do not propagate touch event
		if (GM.gm.cm.REWARD_OPEN == true) {
			return;
		}
		if (Application.isMobilePlatform) {
			// Mobile reads the mouse position, which Unity derives from the first touch. Y counts
			// up from the bottom, so taps in the top 35% are dropped: on a 1920 px screen, y above
			// 1248.
			if (Input.mousePosition.y > Screen.height * 0.65f) {
				// invalid position
				// do not propagate event
				return;
			}
			int fingerCount = Input.touchCount;
			if (fingerCount > 0) {
				// This runs every frame a finger is down, not just on the first frame, so the
				// potion check repeats while the finger is held.
				if (GM.gm.cm._currentHearths <= 0) {
					GM.gm.shopm.CheckIfPlayerIsOutOfPotions ();
					return;
				}
				Touch t = Input.GetTouch (0);
				switch (t.phase) {
				// Only Began dispatches, so a held finger yields one event.
				case TouchPhase.Began:
					// Android touch gets desynced and sends recent coordinate data.
					// Use finger position instead.
					Vector2 position = t.position;
					// propagate touch event
					if (OnTouchScreen != null) {
						OnTouchScreen (position);
					}
					break;
				}
							
			}
		} else {
			if (Input.GetMouseButtonDown (0)) {
				if (Input.mousePosition.y > Screen.height * 0.65f) {
					// invalid position
					// do not propagate event
					return;
				}
				Vector2 position = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
				if (OnTouchScreen != null) {
					// if youre out of potions do not dispatch event
					if (GM.gm.cm._currentHearths <= 0) {
						if (GM.gm.shopm.SHOP_OPEN == false) {
							GM.gm.shopm.CheckIfPlayerIsOutOfPotions ();
							return;
						}
					}
					OnTouchScreen (position);
				}
			}
		}


	}
}
