/*
 * Locks the player onto an enemy and turns the player and camera toward it. Update reads the
 * player's state from gg_anims when Players carries one, else from gg_anim, and runs the same
 * steps either way. "Perekl" toggles sticky lock, and actions and states set or clear najat. Only
 * while standing still with najat 1 does it collect enemies in range with GetTarget and let
 * "Smena" or LeftAlt switch between them. PlayerRotate and CameraRotate then turn toward
 * currentTarget each frame, while "Tik" or najat 0 switches off FreeLookCam's rot.
 */
using UnityEngine;

public class TargetSystem : MonoBehaviour {

	public Transform player;
	public GameObject Players;
	public int najat;
	public bool vibr;
	/// <summary>
	/// Null whenever no lock is held; Update clears it whenever the lock conditions fail.
	/// </summary>
	private GameObject currentTarget;
	public float range = 15f;
	public int enemyLayer=9;
	public float aimSize = 50f;
	/// <summary>
	/// Set by whichever "Perekl" branch runs first and reset at the end of Update, so one press
	/// cannot turn vibr on and straight back off in the same frame.
	/// </summary>
	bool ds;
	public Transform cam;
	public Texture2D aim;
	/// <summary>
	/// Filled by GetTarget; it starts empty so the length checks in Update work before the first
	/// search.
	/// </summary>
	Collider[] colls = new Collider[0];
	/// <summary>
	/// Picks a random collider from colls other than the current target, counting those first to
	/// size the array.
	/// </summary>
	void RandomTarget(){
		GameObject[] gooods = new GameObject[0];
		int i = 0;
		foreach (Collider col in colls) {
			if (currentTarget != col.gameObject) {
				i++;
			}
		}
		GameObject[] arr = new GameObject[i];
		i = 0;
		foreach (Collider col in colls) {
			if (currentTarget != col.gameObject) {
				arr [i] = col.gameObject;
				i++;
			}
		}
		gooods = new GameObject[arr.Length];
		for (int j = 0; j < gooods.Length; j++) {
			gooods [j] = arr [j];
		}
		// Random.Range with int arguments excludes the upper bound, so the index stays inside
		// gooods.
		currentTarget = gooods [Random.Range (0, gooods.Length)];
	}
		void PlayerRotate(){
		if (!Players.GetComponent<gg_anims> ()) {
			if (currentTarget && !Players.GetComponent<gg_anim> ().onWall && Players.layer == 8) {
				// The target point takes the player's own height, so the look direction is
				// horizontal and the player turns only about the vertical axis.
				Vector3 targetPostition = new Vector3 (currentTarget.transform.position.x,
					                          player.position.y,
					                          currentTarget.transform.position.z) - player.position;
				Quaternion targetRotation = Quaternion.LookRotation (targetPostition);
				// Interpolating by 10 * Time.deltaTime each frame eases the turn; at 60 frames per
				// second each step covers about a sixth of the remaining angle.
				player.rotation = Quaternion.Lerp (player.rotation, targetRotation, 10 * Time.deltaTime);
			}
		}
		if (Players.GetComponent<gg_anims> ()) {
			if (currentTarget && !Players.GetComponent<gg_anims> ().onWall && Players.layer == 8) {
				Vector3 targetPostition = new Vector3 (currentTarget.transform.position.x,
					                          player.position.y,
					                          currentTarget.transform.position.z) - player.position;
				Quaternion targetRotation = Quaternion.LookRotation (targetPostition);
				player.rotation = Quaternion.Lerp (player.rotation, targetRotation, 10 * Time.deltaTime);
			}
		}

	}
	void CameraRotate(){
		// The camera only follows the target while "Tik" is not held. onWall is read from gg_anims
		// when Players carries it, else from gg_anim.
		if (currentTarget && !(Players.GetComponent<gg_anims> () ? Players.GetComponent<gg_anims> ().onWall : Players.GetComponent<gg_anim> ().onWall) && Players.layer == 8 && CnControls.CnInputManager.GetButton ("Tik") == false) {
			Vector3 targetPostition = new Vector3 (currentTarget.transform.position.x,
				                          cam.position.y,
				                          currentTarget.transform.position.z) - cam.position;
			Quaternion targetRotation = Quaternion.LookRotation (targetPostition);
			cam.rotation = Quaternion.Slerp (cam.rotation, targetRotation, 10 * Time.deltaTime);
			// rot is switched on and m_LookAngle is kept equal to the camera's yaw while locked;
			// Update switches rot off again when "Tik" is held or najat is 0.
			if (cam.gameObject.GetComponent<UnityStandardAssets.Cameras.FreeLookCam> ().rot == false) {
				cam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam> ().rot = true;
			}
			cam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam> ().m_LookAngle = cam.transform.eulerAngles.y;

		}
	}
	void OnGUI() {
		if (currentTarget) {
			// WorldToScreenPoint counts y up from the bottom while GUI coordinates count down from
			// the top, so y is flipped with Screen.height.
			Vector2 aimPosition = new Vector2 (Camera.main.WorldToScreenPoint (currentTarget.transform.position).x, Screen.height - Camera.main.WorldToScreenPoint (currentTarget.transform.position).y);
			Vector2 tPos = new Vector2 (-aimSize / 2, -aimSize / 2);
		}
	}
	void Update () {
		if (!Players.GetComponent<gg_anims> ()) {
			// The first press turns sticky lock on and forces najat to 1; the next condition then
			// sees ds set and leaves vibr alone this frame.
			if (CnControls.CnInputManager.GetButtonDown ("Perekl") && vibr == false && ds == false) {
				vibr = true;
				Players.GetComponent<gg_anim> ().viibr = true;
				najat = 1;
				ds = true;
			}
			// A later press turns sticky lock off. Since && binds tighter than ||, mertv being
			// true turns it off every frame regardless of input.
			if (CnControls.CnInputManager.GetButtonDown ("Perekl") && vibr && ds == false || Players.GetComponent<gg_anim> ().mertv == true) {
				vibr = false;
				Players.GetComponent<gg_anim> ().viibr = false;
				ds = true;
			}
			// Any of these actions off the wall requests a lock. Otherwise jumping, picking up,
			// moving (dvig 1), being on a wall, dying or one of the three named animation states
			// drops it, unless sticky lock holds najat.
			if (CnControls.CnInputManager.GetButtonDown ("Mohud") && Players.GetComponent<gg_anim> ().onWall == false ||
			    CnControls.CnInputManager.GetButtonDown ("Udar") && Players.GetComponent<gg_anim> ().onWall == false ||
			    CnControls.CnInputManager.GetButtonDown ("Zahit") && Players.GetComponent<gg_anim> ().onWall == false ||
			    CnControls.CnInputManager.GetButtonDown ("Smena") && Players.GetComponent<gg_anim> ().onWall == false) {
				najat = 1;
			} else {
				if (CnControls.CnInputManager.GetButtonDown ("Jumping") || CnControls.CnInputManager.GetButtonDown ("Podbor") || Players.GetComponent<gg_anim> ().dvig == 1 || Players.GetComponent<gg_anim> ().onWall == true || Players.GetComponent<gg_anim> ().mertv == true || Players.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (1).IsName ("Unarmed-Roll-Backward") || Players.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (1).IsName ("Standing Dodge Backward") || Players.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (11).IsName ("Stealth Assassination")) {
					if (vibr == false) {
						najat = 0;
					}
				}
			}
			// Targets are searched and kept only while najat is 1 and the player stands still:
			// dvig 0, otp false and every keyboard and on-screen axis exactly 0. Any movement
			// clears the target.
			if (najat == 1 && Players.GetComponent<gg_anim> ().dvig == 0 && Players.GetComponent<gg_anim> ().otp == false && Input.GetAxis ("Horizontal") == 0 && CnControls.CnInputManager.GetAxis ("Horizontal") == 0 && Input.GetAxis ("Vertical") == 0 && CnControls.CnInputManager.GetAxis ("Vertical") == 0) {
				GetTarget ();
				if (colls.Length > 1) {
					if (CnControls.CnInputManager.GetButtonDown ("Smena")) {
						NearTarget ();
					} else if (Input.GetKeyDown (KeyCode.LeftAlt)) {
						RandomTarget ();
					}
				}
				// When colls is not empty, GetTarget has already set currentTarget, so the
				// distance check can read it; a target that has moved out of range is dropped.
				if (colls.Length == 0) {
					currentTarget = null;
				} else {
					float distance = Vector3.Distance (player.position, currentTarget.transform.position);
					if (distance > range) {
						currentTarget = null;
					}
				}
			} else {
				currentTarget = null;
			}
			PlayerRotate ();
			CameraRotate ();
			ds = false;
			// Releasing rot leaves the camera to FreeLookCam whenever the lock is paused or
			// dropped.
			if (CnControls.CnInputManager.GetButton ("Tik") || najat == 0) {
				if (cam.gameObject.GetComponent<UnityStandardAssets.Cameras.FreeLookCam> ().rot == true) {
					cam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam> ().rot = false;
				}
			}
		}
		// Mirrors the gg_anim branch for gg_anims; exactly one of the two branches runs each
		// frame.
		if (Players.GetComponent<gg_anims> ()) {
			if (CnControls.CnInputManager.GetButtonDown ("Perekl") && vibr == false && ds == false) {
				vibr = true;
				Players.GetComponent<gg_anims> ().viibr = true;
				najat = 1;
				ds = true;
			}
			if (CnControls.CnInputManager.GetButtonDown ("Perekl") && vibr && ds == false || Players.GetComponent<gg_anims> ().mertv == true) {
				vibr = false;
				Players.GetComponent<gg_anims> ().viibr = false;
				ds = true;
			}
			if (CnControls.CnInputManager.GetButtonDown ("Mohud") && Players.GetComponent<gg_anims> ().onWall == false ||
			    CnControls.CnInputManager.GetButtonDown ("Udar") && Players.GetComponent<gg_anims> ().onWall == false ||
			    CnControls.CnInputManager.GetButtonDown ("Zahit") && Players.GetComponent<gg_anims> ().onWall == false ||
			    CnControls.CnInputManager.GetButtonDown ("Smena") && Players.GetComponent<gg_anims> ().onWall == false) {
				najat = 1;
			} else {
				if (CnControls.CnInputManager.GetButtonDown ("Jumping") || CnControls.CnInputManager.GetButtonDown ("Podbor") || Players.GetComponent<gg_anims> ().dvig == 1 || Players.GetComponent<gg_anims> ().onWall == true || Players.GetComponent<gg_anims> ().mertv == true || Players.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (1).IsName ("Unarmed-Roll-Backward") || Players.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (1).IsName ("Standing Dodge Backward") || Players.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (11).IsName ("Stealth Assassination")) {
					if (vibr == false) {
						najat = 0;
					}
				}
			}
			if (najat == 1 && Players.GetComponent<gg_anims> ().dvig == 0 && Players.GetComponent<gg_anims> ().otp == false && Input.GetAxis ("Horizontal") == 0 && CnControls.CnInputManager.GetAxis ("Horizontal") == 0 && Input.GetAxis ("Vertical") == 0 && CnControls.CnInputManager.GetAxis ("Vertical") == 0) {
				GetTarget ();
				if (colls.Length > 1) {
					if (CnControls.CnInputManager.GetButtonDown ("Smena")) {
						NearTarget ();
					} else if (Input.GetKeyDown (KeyCode.LeftAlt)) {
						RandomTarget ();
					}
				}
				if (colls.Length == 0) {
					currentTarget = null;
				} else {
					float distance = Vector3.Distance (player.position, currentTarget.transform.position);
					if (distance > range) {
						currentTarget = null;
					}
				}
			} else {
				currentTarget = null;
			}
			PlayerRotate ();
			CameraRotate ();
			ds = false;
			// Holding "Tik" or dropping the lock releases FreeLookCam's rotation, as in the gg_anim
			// branch.
			if (Players.GetComponent<gg_anims> ()) {
				if (CnControls.CnInputManager.GetButton ("Tik") || najat == 0) {
					if (cam.gameObject.GetComponent<UnityStandardAssets.Cameras.FreeLookCam> ().rot == true) {
						cam.GetComponent<UnityStandardAssets.Cameras.FreeLookCam> ().rot = false;
					}
				}
			}
		}
	}
	/// <summary>
	/// Chooses the collider in colls closest to the player, skipping the current target when there
	/// is one, so "Smena" moves the lock to the nearest other enemy.
	/// </summary>
	void NearTarget(){
		if (colls.Length > 0) {
			Collider currentCollider = null;
			float distance = Mathf.Infinity;
			foreach (Collider collider in colls) {
				float cDistance = Vector3.Distance (player.position, collider.transform.position);
				if (currentTarget) {
					if (cDistance < distance && currentTarget != collider.gameObject) {
						currentCollider = collider;
						distance = cDistance;
					}
				} else {
					if (cDistance < distance) {
						currentCollider = collider;
						distance = cDistance;
					}
				}
			}
			currentTarget = currentCollider.gameObject;
		}


	}
	void GetTarget(){
	
	
		colls = new Collider[0];
		// The mask has only bit enemyLayer set. With the default 9 it is 1 << 9 = 512, so only
		// colliders on layer 9 within range are found.
		colls = Physics.OverlapSphere(player.position,range,1<<enemyLayer);
		// An existing target is kept even when a nearer enemy appears; only an empty lock is
		// filled with the nearest.
		if (currentTarget) {
			return;
		} else {
			NearTarget ();
		}
	}
}
