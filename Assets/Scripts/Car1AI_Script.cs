/*
 * Drives one AI traffic car forward along the road's z axis. Every frame Update applies motor
 * torque, and once the car has gone GameControl.distanceToCover past its start point, it runs one
 * step of the lane-change coroutine that carPosition selects. Each Navigate coroutine measures the
 * x gap to the road collider's centre, turns it into a banded count, picks a steering value and
 * brake state, and sets turned when the target band is reached. setPosition places the car in a
 * lane and resets the state that drives both the manoeuvre and the sleep-until-near behaviour.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class Car1AI_Script : MonoBehaviour {

	public WheelCollider FrontLeftWheel, FrontRightWheel;
	/// <summary>
	/// inputSteer is a factor that Update turns into a wheel angle of 20 degrees per unit.
	/// inputTorque is the full motor torque that setSpeed(false) restores.
	/// </summary>
	private float inputSteer, inputTorque = 50f, startPoint, distanceCovered;
	/// <summary>
	/// turned stops further lane-change steps. activated latches once the bike has come within view
	/// distance, so the car is no longer put to sleep.
	/// </summary>
	private bool turned = false, activated = false;
	/// <summary>
	/// Normal keeps the car straight and never starts a coroutine.
	/// </summary>
	private CarPosition carPosition = CarPosition.Normal;
	private RaycastHit hit;
	private GameObject bike, bridge;
	private float bridgePos;
	private BoxCollider roadCollider;
	private float bridgeWidth;

	// Use this for initialization
	public virtual void  Start () {
		// Lowering the centre of mass to a local y of -1.5 makes the body harder to tip over.
		Vector3 centerOfMass = GetComponent<Rigidbody>().centerOfMass;
		centerOfMass.y = -1.5f;
		GetComponent<Rigidbody>().centerOfMass = centerOfMass;
		startPoint = transform.position.z;

		bike = GameObject.Find(GameControl.PlayerBike);
		bridge = GameObject.Find(GameControl.ActiveTrack);
		// The road collider's x is the reference centre that every Navigate coroutine measures
		// against.
		bridgePos = bridge.transform.Find("Colliders").transform.Find("RoadCollider").transform.position.x;
		roadCollider = bridge.transform.Find("Colliders").transform.Find("RoadCollider").GetComponent<Collider>() as BoxCollider;
		bridgeWidth = roadCollider.size.x;
	}

	// Update is called once per frame
	public virtual void  Update () {
		if(!AI_Enhanced.stopAICar1){
			{Quaternion tmp= transform.rotation;
			// Sets the z component of the rotation quaternion to zero before writing it back.
			tmp.z = 0;
			transform.rotation = tmp;}
			// Full torque is reapplied every frame. If a coroutine then calls setSpeed(true), the
			// torque for that frame drops to 50 * 0.4 = 20.
			FrontLeftWheel.motorTorque = inputTorque;
			FrontRightWheel.motorTorque = inputTorque;
			// This is measured along z from the point recorded in Start and again by setPosition.
			distanceCovered = transform.position.z - startPoint;
			if((!turned) && (distanceCovered >= GameControl.distanceToCover)){
				switch(carPosition){
					case CarPosition.Right:
						StartCoroutine ("NavigateRightToMiddle");
						break;
					case CarPosition.Left:
						StartCoroutine ("NavigateLeftToMiddle");
						break;
					case CarPosition.CenterLeft:
						StartCoroutine ("NavigateMiddleToLeft");
						break;
					case CarPosition.CenterRight:
						StartCoroutine ("NavigateMiddleToRight");
						break;
					case CarPosition.Normal:
						{Quaternion tmp= transform.rotation;
						tmp.y = 0;
						transform.rotation = tmp;}
						FrontLeftWheel.steerAngle = 0f;
						FrontRightWheel.steerAngle = 0f;
						break;
				}
			}else{
				{Quaternion tmp= transform.rotation;
				tmp.y = 0;
				transform.rotation = tmp;}
				FrontLeftWheel.steerAngle = 0f;
				FrontRightWheel.steerAngle = 0f;
			}
			// This is the angle that actually applies each frame, because it replaces the zeroing
			// above. For example, an inputSteer of 0.5 gives 10 degrees.
			FrontLeftWheel.steerAngle = 20 * inputSteer;
			FrontRightWheel.steerAngle = 20 * inputSteer;

			// The car deactivates once the bike is at least destroyAfterDistance ahead of it in z.
			// setPosition reactivates it.
			if((bike.transform.position.z - transform.position.z) >= GameControl.destroyAfterDistance)
				gameObject.SetActive(false);

			// Until the bike first comes within viewDistance along z, the rigidbody is put to
			// sleep every frame.
			if(!activated)
				if(Mathf.Abs(transform.position.z - bike.transform.position.z) >= GameControl.viewDistance){
					GetComponent<Rigidbody>().Sleep();
				}else
					activated = true;		
			// When a car body named Collider1 or Collider2 is within 50 units straight ahead, this
			// car copies that body's velocity.
			if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 50)){
				if(hit.collider.gameObject.name == "Collider1" || hit.collider.gameObject.name == "Collider2"){
					GetComponent<Rigidbody>().velocity = hit.rigidbody.velocity;
				}
			}
		}else{
			// When the global stop flag is set, the car is held still and none of the driving
			// logic runs.
			GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
		}
	}

	public virtual void  OnCollisionEnter ( Collision collision  ){
		foreach(ContactPoint contact in collision.contacts){
			if(contact.otherCollider.name.Equals("BodyCollider")){
				// Assigning the constraints replaces any that were set before.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX;
			}
		}
	}

	/// <summary>
	/// This is called when the car is placed in a lane. It resets the heading, makes the car
	/// visible, puts it back to sleep until the bike is near, and starts its lane change afresh
	/// from here.
	/// </summary>
	public virtual void  setPosition ( CarPosition position  ){
		carPosition = position;
		transform.rotation = Quaternion.identity;
		if(!gameObject.activeSelf)
		gameObject.SetActive(true);
		activated = false;
		turned = false;
		// Clears the brakes and restores full torque, so a car placed in the middle of a manoeuvre
		// does not keep braking.
		setSpeed(false);
		inputSteer = 0;
		startPoint = transform.position.z;
	}

	public virtual IEnumerator  NavigateLeftToMiddle (){
		float carPos = transform.position.x;
		float distance = bridgePos - carPos;
		// The gap is converted at 4 counts per unit and truncated. For example, 3.9 units gives
		// 15.
		int disInPer = (int) Mathf.Abs(distance *100/ 25);
		
		// Acting only when distance > 0 means this routine only steers while the centre lies at a
		// larger x than the car.
		if(carPos != bridgePos){
			if(distance>0){
				// This band covers gaps of 3.75 units up to, but not including, 11.25 units. Gaps
				// of 11.25 units or more match no band, so that step changes nothing.
				if(disInPer >14 && disInPer <= 44){
					setSpeed(true);
					if(transform.eulerAngles.y >=5){
						if(transform.eulerAngles.y <=5 || transform.eulerAngles.y >=40){
							inputSteer = 0.2f;
						}else if(transform.eulerAngles.y <=355 || transform.eulerAngles.y >=360)
						{
							inputSteer = 0.2f;
						}else if(transform.eulerAngles.y <=330 || transform.eulerAngles.y >=355)
						{
							inputSteer = 0.6f;
						}
					}else
						inputSteer = 0.5f;
				}else if(disInPer >5 && disInPer<=14){
					setSpeed(true);
					if(transform.eulerAngles.y >=5){
						if(transform.eulerAngles.y <=5 || transform.eulerAngles.y >=7){;
							inputSteer = 0.2f;
						}else if(transform.eulerAngles.y <=355 || transform.eulerAngles.y >=360)
						{
							inputSteer = 0.2f;
						}else if(transform.eulerAngles.y <=330 || transform.eulerAngles.y >=355)
						{
							inputSteer = 0.6f;
						}
					}else
						inputSteer = 0.5f;
				}else if(disInPer<=5 && disInPer>2){
					setSpeed(true);
					if(transform.eulerAngles.y<=8){
						inputSteer = -0.8f;
					}else{
						if(transform.eulerAngles.y <=5 || transform.eulerAngles.y >8){;
							inputSteer = -0.2f;
						}else if(transform.eulerAngles.y <=355 || transform.eulerAngles.y >=360)
						{
							inputSteer = 0.3f;
						}else if(transform.eulerAngles.y <=330 || transform.eulerAngles.y >=355)
						{
							inputSteer = 0.6f;
						}
					}
				}else if(disInPer<=2){
					// Reaching the middle ends the manoeuvre. Once turned is true, Update stops
					// starting navigation until setPosition clears it.
					turned = true;
					setSpeed(false);
					inputSteer = 0;
					{Quaternion tmp= transform.rotation;
					tmp.y = 0;
					transform.rotation = tmp;}
				}
				
			}
		}
		// Each coroutine makes one decision and ends. Steering is continuous only because Update
		// starts another step each frame.
		yield return null;
	}

	/// <summary>
	/// disInPer here grows as the car moves away from the middle. The manoeuvre ends once it reaches
	/// 30, which is 7.5 units or more from bridgePos.
	/// </summary>
	public virtual IEnumerator  NavigateMiddleToLeft (){
		float carPos = transform.position.x;
		float distance = Mathf.Abs(bridgePos - carPos);
		// The absolute gap is used here, so the car can be on either side of the centre.
		int disInPer = (int)(distance *100/ 25);
		
		if(carPos != bridgePos){
			if(distance>=0){
				// A count of 0 to 10 means the car is less than 2.75 units from the centre, and it
				// steers negative to move off the middle.
				if(disInPer >=0 && disInPer <= 10){
					setSpeed(true);
					if(transform.eulerAngles.y >355 || transform.eulerAngles.y == 0){
						inputSteer = -0.5f;
					}else if(transform.eulerAngles.y <=355 || transform.eulerAngles.y >=350)
					{
						inputSteer = -0.2f;
					}
				}else if(disInPer >10 && disInPer<=15){
					setSpeed(true);
					if(transform.eulerAngles.y <=355){
						inputSteer = 0.8f;
					}else{
						if(transform.eulerAngles.y >=355 || transform.eulerAngles.y >=345){;
							inputSteer = 0.2f;
						}else if(transform.eulerAngles.y <=5 || transform.eulerAngles.y <=0)
						{
							inputSteer = -0.2f;
						}else if(transform.eulerAngles.y <=5 || transform.eulerAngles.y >=30)
						{
							inputSteer = -0.6f;
						}
					}
				}else if(disInPer >=15 && disInPer<30){
					// A count of 15 to 29 means the car is 3.75 up to 7.5 units out, and positive
					// steering brings the heading back before the stop at 30.
					setSpeed(true);
					if(transform.eulerAngles.y >=350){
						inputSteer = 0.8f;
					}else{
						if(transform.eulerAngles.y <=355 || transform.eulerAngles.y <352){;
							inputSteer = 0.4f;
						}else if(transform.eulerAngles.y <=0 || transform.eulerAngles.y >=5)
						{
							inputSteer = -0.3f;
						}else if(transform.eulerAngles.y <=5 || transform.eulerAngles.y >=30)
						{
							inputSteer = -0.6f;
						}
					}
				}else if(disInPer>=30){
					turned = true;
					setSpeed(false);
					{Quaternion tmp= transform.rotation;
					tmp.y = 0;
					transform.rotation = tmp;}
					inputSteer = 0;
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// The bands narrow toward the middle. The manoeuvre ends once the truncated gap is 2 or less,
	/// meaning less than 0.75 units.
	/// </summary>
	public virtual IEnumerator  NavigateRightToMiddle (){
		float carPos = transform.position.x;
		float distance = Mathf.Abs(bridgePos - carPos);
		int disInPer = (int)(distance *100/ 25);
		
		if(carPos != bridgePos){
			if(distance>0){
				// Gaps of 11.25 units or more match no band, and the step leaves steering
				// unchanged.
				if(disInPer >20 && disInPer <= 45){
					setSpeed(true);
					if(transform.eulerAngles.y >355 || transform.eulerAngles.y <0){
						inputSteer = -0.6f;
					}else if(transform.eulerAngles.y <=355 || transform.eulerAngles.y >=330)
					{
						inputSteer = -0.2f;
					}
				}else if(disInPer >10 && disInPer<=20){
					setSpeed(true);
					if(transform.eulerAngles.y <=355){
						inputSteer = 0.8f;
					}else{
						if(transform.eulerAngles.y >=355 || transform.eulerAngles.y <=330){;
							inputSteer = 0.4f;
						}else if(transform.eulerAngles.y <=5 || transform.eulerAngles.y <=0)
						{
							inputSteer = -0.2f;
						}else if(transform.eulerAngles.y <=5 || transform.eulerAngles.y >=30)
						{
							inputSteer = -0.6f;
						}
					}
				}else if(disInPer >2 && disInPer<=10){
					setSpeed(true);
					if(transform.eulerAngles.y >=350){
						inputSteer = 0.8f;
					}else{
						if(transform.eulerAngles.y <=355 || transform.eulerAngles.y <350){;
							inputSteer = 0.2f;
						}else if(transform.eulerAngles.y <=0 || transform.eulerAngles.y >=5)
						{
							inputSteer = -0.3f;
						}else if(transform.eulerAngles.y <=5 || transform.eulerAngles.y >=30)
						{
							inputSteer = -0.6f;
						}
					}
				}else if(disInPer <=2){
					turned = true;
					setSpeed(false);
					{Quaternion tmp= transform.rotation;
					tmp.y = 0;
					transform.rotation = tmp;}
					inputSteer = 0;
				}
				
			}
		}
		yield return null;
	}

	
	/// <summary>
	/// Steering only happens while the car is at or right of the middle, where distance &lt;= 0.
	/// The manoeuvre ends once disInPer reaches 35, which is 8.75 units or more right of
	/// bridgePos.
	/// </summary>
	public virtual IEnumerator  NavigateMiddleToRight (){
		float carPos = transform.position.x;
		float distance = bridgePos - carPos;
		// For example, a car 8 units right of the centre has a distance of -8, which gives a count
		// of 32 and falls in the band that steers at -0.5.
		int disInPer = (int) Mathf.Abs(distance * 100/ 25);
		
		if(carPos != bridgePos){
				if(distance<=0 || distance<0){
					if(disInPer >=0 && disInPer < 10){
						setSpeed(true);
						inputSteer = 0.5f;
					}else if(disInPer >=10 && disInPer < 30){
						setSpeed(true);
						inputSteer = 0.5f;
					}else if(disInPer >=30 && disInPer<35){
						setSpeed(true);
						inputSteer = -0.5f;
					}else if(disInPer >=35){
						turned = true;
						setSpeed(false);
						inputSteer = 0;
						{Quaternion tmp= transform.rotation;
						tmp.y = 0;
						transform.rotation = tmp;}
					}
				}
		}
		yield return null;
	}

	/// <summary>
	/// steering true means brake while turning. It sets 30 brake torque and scales the current
	/// motor torque to 40%, while false removes the brakes and restores inputTorque.
	/// </summary>
	public virtual void  setSpeed ( bool steering  ){
		if(steering){
			FrontLeftWheel.brakeTorque = 30f;
			FrontRightWheel.brakeTorque = 30f;
			// This multiplies whatever torque is already set, so if it is called twice without a
			// reset, the torque falls to 16%.
			FrontLeftWheel.motorTorque *=0.4f;
			FrontRightWheel.motorTorque *=0.4f;
		}else{
			FrontLeftWheel.brakeTorque = 0f;
			FrontRightWheel.brakeTorque = 0f;
			FrontLeftWheel.motorTorque = inputTorque;
			FrontRightWheel.motorTorque = inputTorque;
		}
	}
}
