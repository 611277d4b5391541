/*
 * Drives an AI bus along world +z with constant motor torque and, once it has gone a set distance
 * past its start point, steers it sideways relative to the x position of the active track's road
 * collider. Update is the hub. Each frame it applies torque, and while no lane change has finished
 * it restarts the coroutine that matches carPosition. That coroutine sets inputSteer, which Update
 * then turns into a wheel steer angle. Update also sleeps the bus until the bike comes within view
 * distance, disables it once the bike is far enough ahead, and slows it toward a vehicle detected
 * ahead by a raycast. setPosition resets this shared state so a bus can be placed again, and
 * setSpeed switches between half torque with brakes and full torque without them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BusAI_Script : MonoBehaviour
{
		public WheelCollider FrontLeftWheel;
		public WheelCollider FrontRightWheel;
		float inputSteer;
		float inputTorque = 40.0f;
		/// <summary>
		/// turned latches a finished lane change so no coroutine is started again; turning is set
		/// while one runs, blocks the raycast speed matching, and is cleared only by
		/// setSpeed(false).
		/// </summary>
		bool turned, turning = false;
		float startPoint;
		float distanceCovered;
		bool activated;
		/// <summary>
		/// Chooses which coroutine Update starts once distanceToCover is reached; Normal means the
		/// bus keeps straight.
		/// </summary>
		CarPosition carPosition = CarPosition.Normal;
		RaycastHit hit;
		int RaycastHitDistance = 100;
		GameObject bike;
		GameObject bridge;
		float bridgePos;
		float bridgeWidth;

		void Start ()
		{
				// Moving the centre of mass 1.5 units down in local y makes the body less prone to
				// tipping.
				Vector3 centerOfMass = rigidbody.centerOfMass;
				centerOfMass.y = -1.5f;
				rigidbody.centerOfMass = centerOfMass;
				// Distance covered is measured from this z, so it must be reset whenever the bus
				// is placed again.
				startPoint = transform.position.z;
				bike = GameObject.Find (GameControl.PlayerBike);
				bridge = GameObject.Find (GameControl.ActiveTrack);
				// Only the road collider's world x is kept; all lateral distances in the
				// coroutines are measured from it.
				bridgePos = bridge.transform.Find ("Colliders").transform.Find ("RoadCollider").transform.position.x;
				BoxCollider roadCollider = bridge.transform.Find ("Colliders").transform.Find ("RoadCollider").collider as BoxCollider;
				bridgeWidth = roadCollider.size.x;
		}

		void Update ()
		{
				if (!AI_Enhanced.stopAIBus) {

						//To reduce size of wheel track at high speed
						rigidbody.drag = rigidbody.velocity.magnitude / 250;
						Quaternion rotation = transform.rotation;
						// This zeroes the quaternion's z component, not an Euler angle.
						rotation.z = 0;
						transform.rotation = rotation;

						// Torque is reset to full every frame, so any halving by setSpeed(true)
						// applies to this value and never compounds across frames.
						FrontLeftWheel.motorTorque = inputTorque;
						FrontRightWheel.motorTorque = inputTorque;

						// Progress is measured along world z only, so the distanceToCover trigger below
						// assumes the road runs along +z.
						distanceCovered = transform.position.z - startPoint;
						// The coroutine is started every frame until turned is set. Each one runs
						// synchronously up to its single yield, so inputSteer is already updated
						// when it is applied below.
						if (!turned && distanceCovered >= GameControl.distanceToCover) {
								switch (carPosition) {
								case CarPosition.Right:
										turning = true;
										StartCoroutine ("NavigateRightToMiddle");
										break;

								case CarPosition.Left:
										turning = true;
										StartCoroutine ("NavigateLeftToMiddle");
										break;
								
								case CarPosition.CenterLeft:
										turning = true;
										StartCoroutine ("NavigateMiddleToLeft");
										break;

								case CarPosition.Normal:
										rotation = transform.rotation;
										rotation.y = 0;
										transform.rotation = rotation;
										FrontLeftWheel.steerAngle = 0;
										FrontRightWheel.steerAngle = 0;
										break;
								}
						} else {
								rotation = transform.rotation;
								rotation.y = 0;
								transform.rotation = rotation;
								FrontLeftWheel.steerAngle = 0;
								FrontRightWheel.steerAngle = 0;
						}
						
						// This overrides the zeroing above: inputSteer 0.8 gives 8 degrees, and 0
						// keeps the wheels straight.
						FrontLeftWheel.steerAngle = 10 * inputSteer;
						FrontRightWheel.steerAngle = 10 * inputSteer;
		
						// Once the bike is destroyAfterDistance or more ahead in z, the bus is
						// disabled and can be reused through setPosition.
						if (bike.transform.position.z - transform.position.z >= GameControl.destroyAfterDistance) {
								gameObject.SetActive (false);
						}

						// Until the bike comes within viewDistance along z, the body is put to
						// sleep each frame; after that, activated stays true until setPosition
						// clears it.
						if (!activated) {
								if (Mathf.Abs (transform.position.z - bike.transform.position.z) >= GameControl.viewDistance) {
										rigidbody.Sleep ();
								} else {
										activated = true;
								}
						}

						// The ray goes 100 units along the bus's forward direction and is ignored
						// during a lane change.
						if (Physics.Raycast (transform.position, transform.TransformDirection (Vector3.forward), out hit, RaycastHitDistance)) {
								if (turning==false) {
										if (hit.collider.gameObject.name == "Collider1" || hit.collider.gameObject.name == "Collider2") {
												// A target more than 50 units ahead halves the
												// velocity every frame it is hit; a closer one
												// releases the brakes and makes the bus copy that
												// object's velocity.
												if (hit.transform.position.z - transform.position.z > 50) {
														rigidbody.velocity = rigidbody.velocity*0.5f;
												} else {
														FrontLeftWheel.brakeTorque = 0;	
														FrontRightWheel.brakeTorque = 0;	
														rigidbody.velocity = hit.rigidbody.velocity;
												}
										}
								}
						}
				} else {
						// While the global stop flag is set, velocity is forced to zero every
						// frame.
						rigidbody.velocity = new Vector3 (0, 0, 0);
				}
		}

		void OnCollisionEnter (Collision collision)
		{
				foreach (ContactPoint contact in collision.contacts) {
						if (contact.otherCollider.name.Equals ("BodyCollider")) {
								// Touching a collider named BodyCollider freezes y position and x
								// rotation; nothing shown here clears these constraints.
								rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX; 
						}
				}

		}

		/// <summary>
		/// Resets rotation, reactivation and the lane change so a deactivated bus can be placed in a
		/// new lane.
		/// </summary>
		public void setPosition (CarPosition position)
		{
				carPosition = position;
				transform.rotation = Quaternion.identity;
				if (gameObject.activeSelf == false) {
						gameObject.SetActive (true);
				}
				// Clearing activated puts the bus back to sleep until the bike is in view again.
				activated = false;
				turned = false;
				setSpeed (false);
				inputSteer = 0;
				startPoint = transform.position.z;
		}

		IEnumerator NavigateLeftToMiddle ()
		{
				// distance is positive only when the bus is at a smaller x than the road centre,
				// and only that side is handled.
				float carPos = transform.position.x;
		
				float distance = bridgePos - carPos; 	
				// Scales the lateral offset by 4 (100 / 25): 3 units off the road centre gives 12,
				// and 2 or under means within 0.75 units.
				int disInPer = (int)Mathf.Abs (distance * 100 / 25);
		
				if (carPos != bridgePos) {

					if (distance > 0) {
					
						// Bands of disInPer: 16–44 and 9–15 steer positively depending on heading,
						// 3–8 mostly counter-steers, and 2 or less ends the change. A bus 3 units
						// off gives 12, the second band. Above 44, or for a heading that matches
						// no branch, inputSteer keeps its previous value.
						if (disInPer > 15 && disInPer <= 44) {
							setSpeed (true);	
								if (transform.eulerAngles.y < 5) {
										inputSteer = 0.5f;
								} else if (transform.eulerAngles.y > 5 && transform.eulerAngles.y < 40) {
										inputSteer = 0.2f;
								} else if (transform.eulerAngles.y > 355 && transform.eulerAngles.y < 360) {
										inputSteer = 0.2f;
								} else if (transform.eulerAngles.y > 330 && transform.eulerAngles.y < 355) {
										inputSteer = 0.6f;
								}
						} else if (disInPer > 8 && disInPer <= 15) {
							setSpeed (true);
								if (transform.eulerAngles.y < 5) {
										inputSteer = 0.5f;
								} else if (transform.eulerAngles.y > 5 && transform.eulerAngles.y < 7) {
										inputSteer = 0.2f;
								} else if (transform.eulerAngles.y > 355 && transform.eulerAngles.y < 360) {
										inputSteer = 0.2f;
								} else if (transform.eulerAngles.y > 330 && transform.eulerAngles.y < 355) {
										inputSteer = 0.6f;
								}
						} else if (disInPer <= 8 && disInPer > 2) {
							setSpeed (true);	
							if (transform.eulerAngles.y > 8 && transform.eulerAngles.y <= 330) {
									inputSteer = -0.8f;
							} else if (transform.eulerAngles.y > 5 && transform.eulerAngles.y <= 8) {
									inputSteer = -0.4f;
							} else if (transform.eulerAngles.y > 355 && transform.eulerAngles.y < 360) {
									inputSteer = 0.3f;
							} else if (transform.eulerAngles.y > 330 && transform.eulerAngles.y < 355) {
									inputSteer = 0.6f;
							}
						}
						else if (disInPer <= 2) {
							// Finishing sets turned, restores full torque and clears turning
							// through setSpeed(false), and zeroes steering.
							turned = true;
							setSpeed (false);
							inputSteer = 0;
							Quaternion rotation = transform.rotation;
							rotation.y = 0;
							transform.rotation = rotation;
				
						}	
					}
}
				yield return null;
		}

	IEnumerator NavigateMiddleToLeft ()
		{
				float carPos = transform.position.x;
				float distance = bridgePos - carPos; 
		
				// disInPer 34 or more, meaning at least 8.5 units, ends this change. Up to 20 (5
				// units) it steers -0.5, and between 21 and 33 it steers 0.8. If the bus ends up
				// past the centre, so distance is negative, nothing is set.
				int disInPer = (int)Mathf.Abs (distance * 100 / 25);
		
				if (carPos != bridgePos) {
								if (distance >= 0) {	

										if (disInPer >= 0 && disInPer <= 20) {
												setSpeed (true);

												inputSteer = -0.5f;
										} else if (disInPer > 20 && disInPer <= 25) {
												setSpeed (true);
												inputSteer = 0.8f;
										} else if (disInPer >= 25 && disInPer <= 33) {
												setSpeed (true);
												inputSteer = 0.8f;
										} else if (disInPer > 33) {
												turned = true;
												setSpeed (false);
												inputSteer = 0;
												Quaternion rotation = transform.rotation;
												rotation.y = 0;
												transform.rotation = rotation;
							
										}
								
								}
				}
				yield return null;
		}

		IEnumerator NavigateRightToMiddle ()
		{
				float carPos = transform.position.x;

				// The absolute value means this runs the same on either side of the centre. Bands
				// are 16–44, 13–15, 3–12, and 2 or less to finish.
				float distance = Mathf.Abs (bridgePos - carPos);
		
				int disInPer = (int)Mathf.Abs (distance * 100 / 25);
		
				if (carPos != bridgePos) {
								if (distance > 0) {
										// Headings that match none of the tests below leave
										// inputSteer unchanged for this frame.
										if (disInPer > 15 && disInPer <= 44) {
												setSpeed (true);
 													if (transform.eulerAngles.y > 355 || transform.eulerAngles.y <= 0) {
															inputSteer = -0.5f;
													} else if (transform.eulerAngles.y <= 355 && transform.eulerAngles.y >= 350) {
															inputSteer = -0.2f;
													}
									
										} else if (disInPer > 12 && disInPer <= 15) {
												setSpeed (true);
													if (transform.eulerAngles.y <= 355) {
															inputSteer = 0.8f;
													} else if (transform.eulerAngles.y <= 345 && transform.eulerAngles.y >= 355) {
															inputSteer = 0.6f;
													} else if (transform.eulerAngles.y >= 5 && transform.eulerAngles.y <= 0) {
															inputSteer = -0.2f;
													} else if (transform.eulerAngles.y <= 5 && transform.eulerAngles.y >= 30) {
															inputSteer = -0.6f;
													}
										} else if (disInPer > 2 && disInPer <= 12) {
												setSpeed (true);
												if (transform.eulerAngles.y >= 350) {
														inputSteer = 0.8f;
												} else if (transform.eulerAngles.y >= 355 && transform.eulerAngles.y < 350) {
														inputSteer = 0.6f;
												} else if (transform.eulerAngles.y <= 0 && transform.eulerAngles.y >= 5) {
														inputSteer = -0.3f;
												} else if (transform.eulerAngles.y <= 5 && transform.eulerAngles.y >= 30) {
														inputSteer = -0.6f;
												}
										}
										else if (disInPer <= 2) {
												turned = true;
												setSpeed (false);
												inputSteer = 0;
												Quaternion rotation = transform.rotation;
												rotation.y = 0;
												transform.rotation = rotation;
												
										}	
								}
				}
				yield return null;
		}

		public void setSpeed (bool steering)
		{
				// Because Update has just set the torque to 40, this leaves 20 each steering
				// frame, with a brake torque of 20 on both wheels.
				if (steering) {
						FrontLeftWheel.brakeTorque = 20;
						FrontRightWheel.brakeTorque = 20;	
					FrontLeftWheel.motorTorque = FrontLeftWheel.motorTorque* 0.5f;
					FrontRightWheel.motorTorque = FrontRightWheel.motorTorque* 0.5f;
				} else {
						// Clearing turning here is what lets the raycast speed matching in Update
						// resume.
						turning = false;
						FrontLeftWheel.brakeTorque = 0;	
						FrontRightWheel.brakeTorque = 0;
				FrontLeftWheel.motorTorque = inputTorque;
				FrontRightWheel.motorTorque = inputTorque;
				}
		}
}
