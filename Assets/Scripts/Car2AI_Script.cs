/// <summary>
/// Drives an AI traffic car forward along z on the active track and makes one lane change toward or
/// away from the road's centre x. Start caches the player bike, the track and the road collider's
/// x, and Update applies torque each frame, starting a lane-change coroutine once the car has moved
/// GameControl.distanceToCover from startPoint. Each coroutine makes one steering decision and
/// yields, so Update restarts it every frame until turned is set. The coroutines write inputSteer
/// and call setSpeed, and Update turns inputSteer into a steer angle. setPosition resets this state
/// so the car can be reused in another lane.
/// </summary>
[System.Serializable]
public class Car2AI_Script : UnityEngine.MonoBehaviour {
	public UnityEngine.WheelCollider FrontLeftWheel;
	public UnityEngine.WheelCollider FrontRightWheel;
	/// <summary>
	/// Steering input set by the navigation coroutines and multiplied by 20 into degrees in Update.
	/// </summary>
	private float inputSteer;
	private float inputTorque;
	/// <summary>
	/// Z position from which distanceCovered is measured; set in Start and again in setPosition.
	/// </summary>
	private float startPoint;
	private float distanceCovered;
	/// <summary>
	/// Set when a lane change finishes, which stops Update from starting another one.
	/// </summary>
	private bool turned;
	/// <summary>
	/// Stays false until the bike first comes within GameControl.viewDistance; until then the
	/// rigidbody is put to sleep every frame.
	/// </summary>
	private bool activated;
	private CarPosition carPosition;
	private UnityEngine.RaycastHit hit;
	private UnityEngine.GameObject bike;
	private UnityEngine.GameObject bridge;
	/// <summary>
	/// World x of the road collider, used by the navigation coroutines as the road's centre.
	/// </summary>
	private float bridgePos;
	private float bridgeWidth;
	public Car2AI_Script() {
		inputTorque = 20f;
		carPosition = CarPosition.Normal;
	}
	public virtual void Start() {
		// Lowering the centre of mass to -1.5 in y makes the car harder to roll over.
		var centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = -1.5f;
		rigidbody.centerOfMass = centerOfMass;
		startPoint = ((UnityEngine.Component)this).transform.position.z;
		bike = UnityEngine.GameObject.Find(GameControl.PlayerBike);
		bridge = UnityEngine.GameObject.Find(GameControl.ActiveTrack);
		// Needs the active track to have a Colliders child with a RoadCollider child; Start
		// depends on these names.
		bridgePos = ((UnityEngine.Component)((UnityEngine.Component)bridge.transform.Find("Colliders")).transform.Find("RoadCollider")).transform.position.x;
		UnityEngine.BoxCollider bridgeCollider = ((UnityEngine.Component)((UnityEngine.Component)bridge.transform.Find("Colliders")).transform.Find("RoadCollider")).collider as UnityEngine.BoxCollider;
		bridgeWidth = bridgeCollider.size.x;
	}
	public virtual void Update() {
		if (!(AI_Enhanced.stopAICar2)) {
			var rotation = transform.rotation;
			// Zeroes the quaternion's z component, not an Euler angle, and writes the rotation
			// back.
			rotation.z = 0;
			transform.rotation = rotation;
			// Full torque is reapplied each frame, so a coroutine's setSpeed(true) halves it only
			// for this frame: 20 becomes 10 while turning.
			FrontLeftWheel.motorTorque = inputTorque;
			FrontRightWheel.motorTorque = inputTorque;			
			distanceCovered = ((UnityEngine.Component)this).transform.position.z - startPoint;					
			// Runs once the car has covered the distance and the lane change is not done; a car in
			// the Normal lane only straightens.
			if (!(turned) && !(distanceCovered < GameControl.distanceToCover)) {
				if (carPosition == CarPosition.Right) {
					// Started by string name, so the method name must match exactly.
					StartCoroutine("NavigateRightToMiddle");
				}
				else if (carPosition == CarPosition.Left) {
					StartCoroutine("NavigateLeftToMiddle");
				}
				else if (carPosition == CarPosition.CenterLeft) {
					StartCoroutine("NavigateMiddleToLeft");
				}
				else if (carPosition == CarPosition.Normal) {
					rotation = transform.rotation;
					rotation.y = 0;
					transform.rotation = rotation;
					FrontLeftWheel.steerAngle = (float)0;
					FrontRightWheel.steerAngle = (float)0;
				}
			}
			else {
				rotation = transform.rotation;
				rotation.y = 0;
				transform.rotation = rotation;
				FrontLeftWheel.steerAngle = (float)0;
				FrontRightWheel.steerAngle = (float)0;
			}
			// Overrides the zero steer angles set above, so the coroutine's inputSteer takes
			// effect: -0.3 gives -6 degrees.
			FrontLeftWheel.steerAngle = 20 * inputSteer;
			FrontRightWheel.steerAngle = 20 * inputSteer;
			// Deactivates the car once the bike is GameControl.destroyAfterDistance or more ahead
			// in z.
			if (bike.transform.position.z - ((UnityEngine.Component)this).transform.position.z >= GameControl.destroyAfterDistance) {
				((UnityEngine.Component)this).gameObject.SetActive(false);
			}
			if (!(activated)) {
				if (UnityEngine.Mathf.Abs(((UnityEngine.Component)this).transform.position.z - bike.transform.position.z) < GameControl.viewDistance) {
					activated = true;
				}
				else {
					((UnityEngine.Component)this).rigidbody.Sleep();
				}
			}
			// A hit within 50 units ahead on an object named Collider1 or Collider2 makes this car
			// copy that rigidbody's velocity, so it keeps pace.
			if (UnityEngine.Physics.Raycast(((UnityEngine.Component)this).transform.position, ((UnityEngine.Component)this).transform.TransformDirection(UnityEngine.Vector3.forward), out hit, (float)50)) {
				if ((((UnityEngine.Object)((UnityEngine.Component)hit.collider).gameObject).name == "Collider1") || (((UnityEngine.Object)((UnityEngine.Component)hit.collider).gameObject).name == "Collider2")) {
					((UnityEngine.Component)this).rigidbody.velocity = hit.rigidbody.velocity;
				}
			}
		}
		else {
			((UnityEngine.Component)this).rigidbody.velocity = new UnityEngine.Vector3((float)0, (float)0, (float)0);
		}
	}
	public virtual void OnCollisionEnter(UnityEngine.Collision collision) {
		foreach (var contact in collision.contacts) {
			// Touching a collider named BodyCollider freezes this car's y position and x rotation.
			if ((((UnityEngine.Object)contact.otherCollider).name.Equals("BodyCollider"))) {
				((UnityEngine.Component)this).rigidbody.constraints = UnityEngine.RigidbodyConstraints.FreezePositionY | UnityEngine.RigidbodyConstraints.FreezeRotationX;
			}
		}
	}
	/// <summary>
	/// Prepares the car for reuse in a lane. Clearing activated puts it back to sleep until the
	/// rider is near; its lane change starts afresh from here.
	/// </summary>
	public virtual void setPosition(CarPosition position) {
		carPosition = position;
		((UnityEngine.Component)this).transform.rotation = UnityEngine.Quaternion.identity;
		if (!(((UnityEngine.Component)this).gameObject.activeSelf)) {
			((UnityEngine.Component)this).gameObject.SetActive(true);
		}
		// Clearing turned lets the lane change run again after distanceToCover.
		activated = false;
		turned = false;
		setSpeed(false);
		inputSteer = 0;
		startPoint = ((UnityEngine.Component)this).transform.position.z;
	}
	/// <summary>
	/// Steers from a left lane to the centre x. distanceLeft is signed and positive when the car's
	/// x is below centre, and only that side is handled. The percentage takes 25 units as 100, so 1
	/// unit is 4: a car 8 units off gives 32, the 14 to 44 band. Within each band, steer depends on
	/// yaw in [0, 360): small right steer near 0, harder right when yawed back toward 330. Above
	/// 44, or with nothing matched, inputSteer keeps its last value.
	/// </summary>
	public virtual System.Collections.IEnumerator NavigateLeftToMiddle() {
		float carX = ((UnityEngine.Component)this).transform.position.x;
		float distanceLeft = bridgePos - carX;
		int distanceToCoverInPer = (int)(UnityEngine.Mathf.Abs(distanceLeft * 100 / 25));
		if (carX != bridgePos) {
				if (distanceLeft > 0) {
					if ((distanceToCoverInPer > 14) && (distanceToCoverInPer <= 44)) {
						setSpeed(true);
						if (((UnityEngine.Component)this).transform.eulerAngles.y < 5) {
							inputSteer = 0.5f;
						}
						else if (((UnityEngine.Component)this).transform.eulerAngles.y > 5 && ((UnityEngine.Component)this).transform.eulerAngles.y < 40) {
							inputSteer = 0.2f;
						}
						else if (((UnityEngine.Component)this).transform.eulerAngles.y > 355 && ((UnityEngine.Component)this).transform.eulerAngles.y < 360) {
							inputSteer = 0.2f;
						}
						else if (((UnityEngine.Component)this).transform.eulerAngles.y > 330 && ((UnityEngine.Component)this).transform.eulerAngles.y < 355) {
							inputSteer = 0.6f;
						}
					}
					else if ((distanceToCoverInPer > 5) && (distanceToCoverInPer <= 14)) {
						setSpeed(true);
						if (((UnityEngine.Component)this).transform.eulerAngles.y < 5) {
							inputSteer = 0.5f;
						}
						else if (((UnityEngine.Component)this).transform.eulerAngles.y > 5 && ((UnityEngine.Component)this).transform.eulerAngles.y < 7) {
							inputSteer = 0.2f;
						}
						else if (((UnityEngine.Component)this).transform.eulerAngles.y > 355 && ((UnityEngine.Component)this).transform.eulerAngles.y < 360) {
							inputSteer = 0.2f;
						}
						else if (((UnityEngine.Component)this).transform.eulerAngles.y > 330 && ((UnityEngine.Component)this).transform.eulerAngles.y < 355) {
							inputSteer = 0.6f;
						}
					}
					else if ((distanceToCoverInPer <= 5) && (distanceToCoverInPer > 2)) {
						setSpeed(true);
						if (((UnityEngine.Component)this).transform.eulerAngles.y > 8 && ((UnityEngine.Component)this).transform.eulerAngles.y <= 330) {
							inputSteer = -0.6f;
						}
						else if (((UnityEngine.Component)this).transform.eulerAngles.y > 5 && ((UnityEngine.Component)this).transform.eulerAngles.y <= 8) {
							inputSteer = -0.2f;
						}
						else if (((UnityEngine.Component)this).transform.eulerAngles.y > 355 && ((UnityEngine.Component)this).transform.eulerAngles.y < 360) {
							inputSteer = 0.3f;
						}
						else if (((UnityEngine.Component)this).transform.eulerAngles.y > 330 && ((UnityEngine.Component)this).transform.eulerAngles.y < 355) {
							inputSteer = 0.6f;
						}
					}
					else if (distanceToCoverInPer <= 2) {
						turned = true;
						setSpeed(false);
						inputSteer = 0;
						var rotation = transform.rotation;
						rotation.y = 0;
						transform.rotation = rotation;
					}
				}
		}
		yield return null;
	}
	/// <summary>
	/// Steers away from the centre x using the absolute distance. It steers left while within 30
	/// percent (7.5 units) and counter-steers at 31 to 34 percent. Because 30 falls in the second
	/// band, the finishing branch only catches 35 or more: at 9 units, 36, the move ends. A car
	/// exactly on centre x does nothing.
	/// </summary>
	public virtual System.Collections.IEnumerator NavigateMiddleToLeft() {
		float carX = ((UnityEngine.Component)this).transform.position.x;
		float distanceLeft = UnityEngine.Mathf.Abs(bridgePos - carX);
		int distanceToCoverInPer = (int)(distanceLeft * 100 / 25);
		if (carX != bridgePos) {
				if (distanceLeft >= 0) {
					if ((distanceToCoverInPer >= 0) && (distanceToCoverInPer <= 10)) {
						setSpeed(true);
						inputSteer = -0.5f;
					}
					else if ((distanceToCoverInPer > 10) && (distanceToCoverInPer <= 30)) {
						setSpeed(true);
						inputSteer = -0.3f;
					}
					else if ((distanceToCoverInPer >= 30) && (distanceToCoverInPer < 35)) {
						setSpeed(true);
						inputSteer = 0.7f;
					}
					else if (distanceToCoverInPer > 30) {
						turned = true;
						setSpeed(false);
						var rotation = transform.rotation;
						rotation.y = 0;
						transform.rotation = rotation;
						inputSteer = 0;
					}
				}
		}
		yield return null;
	}
	/// <summary>
	/// Steers back to the centre x from either side using absolute distance: left steer from 16 to
	/// 45 percent, lighter from 11 to 15, right counter-steer from 3 to 10. Beyond 45 percent, more
	/// than 11.25 units away, no branch matches.
	/// </summary>
	public virtual System.Collections.IEnumerator NavigateRightToMiddle() {
		float carX = ((UnityEngine.Component)this).transform.position.x;
		float distanceLeft = UnityEngine.Mathf.Abs(bridgePos - carX);
		// The step finishes once the truncated percentage is 2 or less, that is, within 0.75 units
		// of centre.
		int distanceToCoverInPer = (int)(distanceLeft * 100 / 25);
		if (carX != bridgePos) {
				if (distanceLeft > 0) {
					if ((distanceToCoverInPer > 15) && (distanceToCoverInPer <= 45)) {
						setSpeed(true);
						inputSteer = -0.3f;
					}
					else if ((distanceToCoverInPer > 10) && (distanceToCoverInPer <= 15)) {
						setSpeed(true);
						inputSteer = -0.1f;
					}
					else if ((distanceToCoverInPer > 2) && (distanceToCoverInPer <= 10)) {
						setSpeed(true);
						inputSteer = 0.3f;
					}
					else if (distanceToCoverInPer <= 2) {
						turned = true;
						setSpeed(false);
						var rotation = transform.rotation;
						rotation.y = 0;
						transform.rotation = rotation;
						inputSteer = 0;
					}
				}
		}
		yield return null;
	}
	/// <summary>
	/// True brakes at 20 and halves the current motor torque while turning. False restores drag
	/// 0.1, releases brakes and restores inputTorque.
	/// </summary>
	public virtual void setSpeed(bool steering) {
		if (steering) {
			FrontLeftWheel.brakeTorque = (float)(20);
			FrontRightWheel.brakeTorque = (float)(20);
			FrontLeftWheel.motorTorque = FrontLeftWheel.motorTorque * 0.5f;
			FrontRightWheel.motorTorque = FrontRightWheel.motorTorque * 0.5f;
		} else {
			((UnityEngine.Component)this).rigidbody.drag = 0.1f;
			FrontLeftWheel.brakeTorque = (float)0;
			FrontRightWheel.brakeTorque = (float)0;
			FrontLeftWheel.motorTorque = inputTorque;
			FrontRightWheel.motorTorque = inputTorque;
		}
	}
	public virtual void Main() {
	}
}
