/// <summary>
/// Moves the camera each frame, after other updates, so it trails a target transform. For most
/// targets it eases its yaw and height toward the target's and sits distance units behind along
/// that yaw, then looks at a point above the target. For the three named ragdoll clones it instead
/// starts from the ragdoll's hips bone, pulls back 10 units in z and tilts down toward a fixed
/// pitch. Both paths ease height and rotation by a factor scaled by Time.deltaTime.
/// </summary>
[System.Serializable]
[UnityEngine.AddComponentMenu("Camera-Control/Smooth Follow")]
public class CameraSmoothFollow : UnityEngine.MonoBehaviour {
	public UnityEngine.Transform target;
	public float distance;
	public float height;
	public float heightDamping;
	public float rotationDamping;
	/// <summary>
	/// Added to the z of the look-at point on the normal path, so the camera aims ahead of or
	/// behind the target.
	/// </summary>
	public int TransformPosZ;
	public CameraSmoothFollow() {
		distance = 10f;
		height = 5f;
		heightDamping = 2f;
		rotationDamping = 3f;
	}
	public virtual void LateUpdate() {
		if (!(target)) {
			return;
		}
		// Once a ragdoll is targeted, height is raised to 15 and is not reset by this method.
		if (target.gameObject.name == "OutLawBikerRagdoll(Clone)" || target.gameObject.name == "SuperRiderRagdoll(Clone)" || target.gameObject.name == "CowboyRagdoll(Clone)") {
			height = 15f;
		}
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// The lerp factor is damping times frame time: with rotationDamping 3 at 0.02 s per frame,
		// t is 0.06, so the yaw closes 6% of the gap each frame.
		currentRotationAngle = UnityEngine.Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * UnityEngine.Time.deltaTime);
		// currentHeight starts from last frame's camera y, so height eases: with heightDamping 2
		// at 0.02 s, 4% of the gap each frame.
		currentHeight = UnityEngine.Mathf.Lerp(currentHeight, wantedHeight, heightDamping * UnityEngine.Time.deltaTime);
		UnityEngine.Quaternion currentRotation = UnityEngine.Quaternion.Euler(0, currentRotationAngle, 0);
		if (target.gameObject.name == "OutLawBikerRagdoll(Clone)") {
			// With rotationDamping at 0, later frames keep the current yaw unchanged.
			rotationDamping = 0;
			transform.position = target.transform.Find("outlawbiker_character_Hips").transform.position;
		}
		else if (target.gameObject.name == "SuperRiderRagdoll(Clone)") {
			rotationDamping = 0;
			transform.position = target.transform.Find("skeleton_Biker_Character_Reference/skeleton_Biker_Character_Hips").transform.position;
		}
		else if (target.gameObject.name == "CowboyRagdoll(Clone)") {
			rotationDamping = 0;
			transform.position = target.transform.Find("cowboy_character_Reference/cowboy_character_Hips").transform.position;
		}
		else {
			transform.position = target.position;
		}
		UnityEngine.Quaternion currentLookAt;
		UnityEngine.Vector3 targetLookAt;
		if (target.gameObject.name == "OutLawBikerRagdoll(Clone)" || target.gameObject.name == "SuperRiderRagdoll(Clone)" || target.gameObject.name == "CowboyRagdoll(Clone)") {
			// The ragdoll path ignores currentRotation and distance, and uses a fixed 10-unit
			// pull-back in z.
			var position = transform.position;
			position.z -= 10;
			transform.position = position;
			position.y = currentHeight;
			transform.position = position;
			// Slerps toward a 70-degree pitch about the x axis at a rate of Time.deltaTime per
			// frame.
			currentLookAt = UnityEngine.Quaternion.AngleAxis(70, UnityEngine.Vector3.right);
			transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, currentLookAt, UnityEngine.Time.deltaTime * 1f);
		}
		else {
			// Starts at the target's position and steps back distance units along the eased yaw's
			// forward axis.
			transform.position -= currentRotation * UnityEngine.Vector3.forward * distance;
			var position = transform.position;
			position.y = currentHeight;
			transform.position = position;
			targetLookAt = new UnityEngine.Vector3(target.position.x, target.position.y + 4, target.position.z + TransformPosZ);
			transform.LookAt(targetLookAt);
		}
	}
	public virtual void Main() {
	}
}
