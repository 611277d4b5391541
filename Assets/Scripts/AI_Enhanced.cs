/*
 * Keeps one public static stop flag per vehicle tag (car1, car2, bus). Starting, or any collider
 * leaving this object's trigger, lowers the flag for the object's own tag. The flag is raised when
 * the biker's body collider enters while GameGUI.isBreaked is true, or when one of the listed
 * biker skeleton bones enters. Objects with any other tag change nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_Enhanced : MonoBehaviour
{
	/// <summary>
	/// Static, so every object with the same tag reads and writes this one value.
	/// </summary>
	[NonSerialized]
	public static bool stopAICar1;

	[NonSerialized]
	public static bool stopAIBus;

	[NonSerialized]
	public static bool stopAICar2;

	public virtual void Start()
	{
		if (gameObject.tag == "car1")
		{
			stopAICar1 = false;
		}
		else if (gameObject.tag == "car2")
		{
			stopAICar2 = false;
		}
		else if (gameObject.tag == "bus")
		{
			stopAIBus = false;
		}
	}

	/// <summary>
	/// The flag is cleared whichever collider leaves, even if the biker is still inside the
	/// trigger.
	/// </summary>
	public virtual void OnTriggerExit(Collider hit)
	{
		if (gameObject.tag == "car1")
		{
			stopAICar1 = false;
		}
		else if (gameObject.tag == "car2")
		{
			stopAICar2 = false;
		}
		else if (gameObject.tag == "bus")
		{
			stopAIBus = false;
		}
	}

	public virtual void OnTriggerEnter(Collider hit)
	{
		if (hit.name == "BodyCollider")
		{
			// Body contact raises the flag only while GameGUI.isBreaked is true, but contact with
			// a listed bone below raises it regardless.
			if (GameGUI.isBreaked)
			{
				if (gameObject.tag == "car1")
				{
					stopAICar1 = true;
				}
				else if (gameObject.tag == "car2")
				{
					stopAICar2 = true;
				}
				else if (gameObject.tag == "bus")
				{
					stopAIBus = true;
				}
				Debug.Log("*********11111");
			}
		}
		else if (hit.name == "skeleton_Biker_Character_Spine" || hit.name == "skeleton_Biker_Character_RightUpLeg" || hit.name == "skeleton_Biker_Character_LeftUpLeg")
		{
			if (gameObject.tag == "car1")
			{
				stopAICar1 = true;
			}
			else if (gameObject.tag == "car2")
			{
				stopAICar2 = true;
			}
			else if (gameObject.tag == "bus")
			{
				stopAIBus = true;
			}
			Debug.Log("*********22222222");
		}
	}

	public virtual void Main()
	{
	}
}
