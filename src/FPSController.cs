using UnityEngine;

public class FPSController : MonoBehaviour
{
	public float speed = 5;
	private float boost = 1;

	void Update()
	{
		// While the run button keeps runFlag set, the player moves forward at the boosted speed.
		if (GuiManager.instance.runFlag)
		{
			Move(new Vector3(0, 0, boost));
		}
	}

	public void Move(Vector3 direction)
	{
		transform.position += direction * speed * Time.deltaTime;
	}

	public void Boost(float power)
	{
		boost = power;
	}
}
