/*
 * Chases the Player-tagged object with a NavMeshAgent, re-targeting every frame, and sets speed
 * and the DeerAnimator clip by distance band. Each once-flag lets a band's setup run once on
 * entry, and entering a band re-arms the other two.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavigationScript : MonoBehaviour
{
	private static NavigationScript Instance = null;
	public GameObject target;
	public bool onceFlagAttack;
	public bool onceFlagRun;
	public bool onceFlagWalk;

	public static NavigationScript instance
	{
		get
		{
			return Instance;
		}
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		onceFlagWalk = onceFlagRun = onceFlagAttack = true;
		target = GameObject.FindGameObjectWithTag("Player");
	}

	void Update()
	{
		float distance = Vector3.Distance(gameObject.transform.position, target.transform.position);
		GetComponent<NavMeshAgent>().SetDestination(target.transform.position);

		// At 6 or less the agent stops, from 7 to 25 it runs at 7.5, and beyond 25 it walks at
		// 1.5. Distances between 6 and 7 change nothing.
		if (distance <= 6 && onceFlagAttack)
		{
			GetComponent<NavMeshAgent>().speed = 0f;
			onceFlagAttack = false;
			onceFlagRun = true;
			onceFlagWalk = true;
		}

		else if (distance <= 25 && distance >= 7 && onceFlagRun)
		{
			GetComponent<DeerAnimator>().Run();
			GetComponent<NavMeshAgent>().speed = 7.5f;
			onceFlagRun = false;
			onceFlagAttack = true;
			onceFlagWalk = true;
		}

		else if (distance >= 25 && onceFlagWalk)
		{
			GetComponent<DeerAnimator>().Walk();
			GetComponent<NavMeshAgent>().speed = 1.5f;
			onceFlagWalk = false;
			onceFlagRun = true;
			onceFlagAttack = true;
		}
	}

	public void LookAtPlayer()
	{
		gameObject.transform.LookAt(target.transform);
	}
}
