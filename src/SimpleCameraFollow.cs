/*
 * Moves the game camera after the ball each frame and plays short scripted close-ups. Update picks
 * a floor-level target from the ball or its holder and maps it to a camera x within ±6, depending
 * on which team holds the ball. It then eases position and rotation toward that target.
 * ChangeFocus switches to a Dunk, Shoot or Selfie shot around a player for a set time, and Update
 * counts that time down and returns to Normal.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class SimpleCameraFollow : MonoBehaviour {
	public enum FocusType {
		Normal,
		Dunk,
		Shoot,
		Selfie
	}

	private Transform thisTransform;
	public Transform targetTransform;
	private Vector3 offset;
	private Quaternion defaultRotation;
	float limitX;
	BallController ball;
	private float moveSpeed;
	private float rotateSpeed;
	private float focusDuration;
	private PlayerController focusPlayer;
	private Vector3 focusPosition;

	private FocusType focusType;

	void Awake () {
		thisTransform = transform;
		// The starting position is kept as the offset. Update uses only its y and z, adding them
		// to the scaled target.
		offset = thisTransform.position;
		defaultRotation = thisTransform.rotation;
		ball = targetTransform.GetComponent<BallController>();
		limitX = 6;
	}

	public void ChangeFocus ( FocusType type, float duration, PlayerController player ) {
		focusType = type;
		focusDuration = duration;
		focusPlayer = player;

		if (type == FocusType.Dunk || type == FocusType.Shoot) {
			// Dunk and Shoot pick a point with x in [-4, 16], y in [2, 12] and z in [-12, -4], and
			// Update mirrors x by the player's basket ID. Selfie picks x in [-3, 3] at height 3
			// and depth -6, relative to the player.
			focusPosition = new Vector3( Random.value * 20 - 4, Random.value * 10 + 2, (Random.value * 8 + 4 ) * -1 );
		} else if (type == FocusType.Selfie) {
			focusPosition = new Vector3( Random.value * 6 - 3, 3, -6 );
		}

		// This local hides the offset field. It shifts each axis of the focus point by roughly
		// -1.5 to 0.5.
		Vector3 offset = Random.insideUnitSphere - Vector3.one * 0.5f;
		focusPosition += offset;
	}

	void Update () {
		Vector3 targetPosition = targetTransform.position;
		// While the ball is held or dunked, the camera follows the holder, flattened to the floor
		// except during a dunk. Otherwise it uses the ball's floor position.
		if ( ball.currentStatusID == BallController.StatusID.Handled ||
			ball.currentStatusID == BallController.StatusID.Dunking ) {

			if (ball.ownerPlayer != null) {
				targetPosition = ball.ownerPlayer.thisTransform.position;
				if ( ball.currentStatusID != BallController.StatusID.Dunking ) {
					targetPosition.y = 0;
				}
			} else {
				targetPosition = ball.thisTransform.position;
				targetPosition.y = 0;
			}
		} else {
			targetPosition = ball.thisTransform.position;
			targetPosition.y = 0;
		}

		Vector3 position = thisTransform.position;
		Vector3 newPosition = position;
		
		float x = targetPosition.x * 1f;
		float y = targetPosition.y * 0.5f;
		float z = targetPosition.z * 0.25f;

		if (ball.currentStatusID == BallController.StatusID.LooseBall) {
			x = targetPosition.x;
		} else {
			if (ball.teamID >= 1) {
				// Court x is rescaled so the attacking side gets more room. With limitX 6, x =
				// -bounds maps to -6, 0 maps to 1.5 and +bounds maps to 9, which the clamp cuts to
				// 6. The other team mirrors this, and team 0 keeps the raw x.
				x = ((0 - BSGameplaySettings.COURT_BOUNDS_X) - x) / (0 - BSGameplaySettings.COURT_BOUNDS_X) * (limitX * 1.25f) - limitX;
			}
			if (ball.teamID <= -1) {
				x = (BSGameplaySettings.COURT_BOUNDS_X - x) / (BSGameplaySettings.COURT_BOUNDS_X) * ((0 - limitX) * 1.25f) + limitX;
			}

		}

		if (x > limitX) {
			x = limitX;
		}
		if (x < -limitX) {
			x = -limitX;
		}

		newPosition.x = x;
		newPosition.y = y + offset.y;
		newPosition.z = z + offset.z;

		float speed = 5;
		float rotSpeed = 5;

		if (focusType == FocusType.Normal) {
			if ( ball.currentStatusID == BallController.StatusID.Dunking ) {
				Quaternion targetRotation = Quaternion.LookRotation( targetPosition - thisTransform.position );
				thisTransform.rotation = Quaternion.Lerp( thisTransform.rotation, targetRotation, Time.deltaTime * rotSpeed * 1.0f );
			} else {
				thisTransform.rotation = Quaternion.Lerp( thisTransform.rotation, defaultRotation, Time.deltaTime * rotSpeed * 1.0f );
			}
		} else {
			// When the time runs out the type becomes Normal, so none of the shot branches below
			// runs in that frame.
			if (focusDuration > 0) {
				focusDuration -= Time.deltaTime;
			} else {
				focusType = FocusType.Normal;
			}

			if (focusType == FocusType.Dunk) {
				newPosition.x = focusPlayer.courtBasketID * focusPosition.x;
				newPosition.y = focusPosition.y;
				newPosition.z = focusPosition.z;
				speed = 2.5f;
				rotSpeed = 7.5f;
				Quaternion targetRotation = Quaternion.LookRotation( focusPlayer.position + Vector3.up - thisTransform.position );
				thisTransform.rotation = Quaternion.Lerp( thisTransform.rotation, targetRotation, Time.deltaTime * rotSpeed * 1.0f );
			} else if (focusType == FocusType.Shoot) {
				newPosition.x = focusPlayer.courtBasketID * focusPosition.x;
				newPosition.y = focusPosition.y;
				newPosition.z = focusPosition.z;

				speed = 1.25f;
				rotSpeed = 10;

				Quaternion targetRotation = Quaternion.LookRotation( Vector3.Lerp(focusPlayer.ball.position, focusPlayer.basketController.fixedBasketPosition, 0.5f) - thisTransform.position );
				thisTransform.rotation = Quaternion.Lerp( thisTransform.rotation, targetRotation, Time.deltaTime * rotSpeed * 1.0f );
			} else if (focusType == FocusType.Selfie) {
				newPosition.x = focusPlayer.position.x + focusPosition.x;
				newPosition.y = focusPlayer.position.y + focusPosition.y;
				newPosition.z = focusPlayer.position.z + focusPosition.z;

				speed = 7.5f;
				rotSpeed = 2.5f;

				Quaternion targetRotation = Quaternion.LookRotation( focusPlayer.position + Vector3.up - thisTransform.position );
				thisTransform.rotation = Quaternion.Lerp( thisTransform.rotation, targetRotation, Time.deltaTime * rotSpeed * 1.0f );
			}

		}

		// Each frame moves deltaTime × speed of the remaining distance. For example, at 60 fps
		// with speed 5 that is about 8%, so lower speeds give slower, smoother shots.
		position = Vector3.Lerp(position, newPosition, Time.deltaTime * speed );
		thisTransform.position = position;
	}



}
