/*
 * Lowers health by damageFactor on each ReduceHealth call and ends the game once it reaches -1 or
 * below. minimum and maximum swap every two seconds, since t grows by 0.5 per second.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
	public float minimum = 0;
	public float maximum = 100;
	public float playerHealth;
	public float damageFactor;
	private static PlayerHealth Instance = null;
	static float t;
	public static PlayerHealth instance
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
		minimum = maximum = playerHealth;
	}

	void Update()
	{
		t += 0.5f * Time.deltaTime;

		if (t > 1)
		{
			float temp = maximum;
			maximum = minimum;
			minimum = temp;
			t = 0f;
		}
	}

	public void ReduceHealth()
	{
		playerHealth -= damageFactor;
		minimum = playerHealth;
		t = 0f;
		if (playerHealth <= -1f)
		{
			GuiManager.instance.OnGameOver();
		}
	}
}
