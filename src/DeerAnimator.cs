/*
 * Drives one animal by picking a legacy Animation clip from deerState, moving it toward the object
 * tagged "target" while walking or running, and handling its death. Within 2 units of the target,
 * scenes with build index 1 to 10 send it back to its start point, and other scenes end the game
 * through GuiManager. Once GuiManager reports isFireSound, every frame forces the Run state. Death
 * updates the kill counters and asks LevelManager to check the level goal.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


public class DeerAnimator : MonoBehaviour
{
	private Animation deerAnim = null;
	public enum deerAnimationState
	{
		Idle,
		Walk,
		Run,
		Death
	}

	public bool isDead = false;
	public Transform target;
	public Vector3 initialposition;
	public float speed;
	public deerAnimationState deerState = deerAnimationState.Idle;
	void Start()
	{
		initialposition = transform.position;
		deerAnim = GetComponent<Animation>();
		CheckState();
		// The int overload of Random.Range excludes its maximum, so speed is a whole number from
		// 10 to 14.
		speed = UnityEngine.Random.Range(10, 15);

		// target stays null when no object carries the tag, and Update reads target.position while
		// walking or running.
		if (GameObject.FindGameObjectWithTag("target"))
		{
			target = GameObject.FindGameObjectWithTag("target").transform;
		}
	}

	void Update()
	{
		if (deerState == deerAnimationState.Run && !isDead)
		{
			float step = speed * Time.deltaTime; // calculate distance to move
			transform.position = Vector3.MoveTowards(transform.position, target.position, step);
			transform.LookAt(target);

			if (Vector3.Distance(transform.position, target.transform.position) < 2.0f)
			{
				if ((SceneManager.GetActiveScene().buildIndex >= 1) && (SceneManager.GetActiveScene().buildIndex <= 10))
				{
					transform.position = initialposition;
				}
				else
				{
					GuiManager.instance.OnGameOver();
				}
			}
		}
		else if (deerState == deerAnimationState.Walk && !isDead)
		{
			// Walking moves at half speed, so a speed of 12 covers 6 units per second.
			float step = (speed / 2) * Time.deltaTime; // calculate distance to move
			transform.position = Vector3.MoveTowards(transform.position, target.position, step);
			transform.LookAt(target.transform);

			if (Vector3.Distance(transform.position, target.transform.position) < 2.0f)
			{
				if ((SceneManager.GetActiveScene().buildIndex >= 1) && (SceneManager.GetActiveScene().buildIndex <= 10))
				{
					transform.position = initialposition;
				}
				else
				{
					GuiManager.instance.OnGameOver();
				}
			}
		}

		// While the flag stays set, the run CrossFade is requested again every frame.
		if (GuiManager.instance.isFireSound)
		{
			deerState = deerAnimationState.Run;
			CheckState();
		}
	}

	public void Idle()
	{
		if (!isDead)
		{
			deerAnim.CrossFade("idle");
		}
	}

	public void Walk()
	{
		if (!isDead)
		{
			deerAnim.CrossFade("walk");
		}
	}

	public void Run()
	{
		if (!isDead)
		{
			deerAnim.CrossFade("run");
		}
	}

	public void Death()
	{
		// The isDead guard keeps the counters and the level check from running twice for one
		// animal.
		if (!isDead)
		{
			Debug.Log("Death");
			deerAnim.CrossFade("death");
			GetComponent<MapMarker>().isActive = false;
			LevelManager.instance.animalKilled++;
			GuiManager.instance.monstersKilled++;
			isDead = true;

			// In build indices 10 to 12 a running animal respawns after 5 seconds through
			// ResetDeer; otherwise the object is destroyed.
			if (deerState == deerAnimationState.Run && (SceneManager.GetActiveScene().buildIndex > 9) && SceneManager.GetActiveScene().buildIndex < 13)
			{
				Invoke("ResetDeer", 5f);
			}
			else
			{
				Destroy(this.gameObject, 5f);
			}

			LevelManager.instance.CheckLevelKills();
		}
	}

	public void CheckState()
	{
		if (deerState == deerAnimationState.Idle)
		{
			Idle();
		}
		else if (deerState == deerAnimationState.Walk)
		{
			Walk();
		}
		else if (deerState == deerAnimationState.Run)
		{
			Run();
		}
		else if (deerState == deerAnimationState.Death)
		{
			Death();
		}
	}

	public void ResetDeer()
	{
		transform.position = initialposition;
		GetComponent<MapMarker>().isActive = true;
		isDead = false;
		Run();
	}
}
