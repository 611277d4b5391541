/*
 * Spins a coin and collects it when the player's bike comes within a square of half-width gap
 * around it in x and z, adding one coin and 50 score, playing its sound and hiding it half a
 * second later.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinCollisionDetection : MonoBehaviour
{
	private Transform target;
	private int gap;

	public bool Collected;

	public CoinCollisionDetection()
	{
		gap = 5;
	}

	public virtual void Start()
	{
		target = GameObject.Find(GameControl.PlayerBike).transform;
		transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
	}

	public virtual void Update()
	{
		transform.Rotate(Vector3.right, Space.Self);
		// Collected stops repeat awards during the 0.5 second delay before hiding.
		if (target.position.x <= transform.position.x + gap && target.position.x >= transform.position.x - gap && target.position.z <= transform.position.z + gap && target.position.z >= transform.position.z - gap && !Collected) {
			Collected = true;
			GameControl.GetInstance().AddCoins();
			audio.Play();
			GameControl.GetInstance().AddScore(50);
			StartCoroutine("DestroyObject");
		} else if (target.position.z >= transform.position.z + 25) {
			gameObject.SetActive(false);
		}
	}

	public virtual void OnEnable()
	{
		// Clearing the flag lets a re-enabled coin be collected again.
		Collected = false;
	}

	public virtual System.Collections.IEnumerator DestroyObject()
	{
		yield return new WaitForSeconds(0.5f);
		gameObject.SetActive(false);
	}
}
