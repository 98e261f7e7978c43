/*
 * Computes the seconds from now until the hour held in time (after decrementing it), rolling past
 * midnight into the next day, and stores the result in finalTimeInSeconds. The last instance to
 * wake is exposed through a static property.
 */
using System;
using UnityEngine;

public class FindTimeLeft : MonoBehaviour
{
	private static FindTimeLeft Instance = null;
	private int dateHour;
	private int dateMinute;

	public int time;
	public int finalTimeInSeconds;

	public static FindTimeLeft instance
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

		getTimer();
	}

	public int getTimer()
	{
		time = time - 1;
		dateHour = System.DateTime.Now.Hour;
		dateMinute = System.DateTime.Now.Minute;

		int HSeconds;
		int hoursLeft = 0;

		if (dateHour <= time)
		{
			HSeconds = time - dateHour;
		}
		else
		{
			HSeconds = time + 24 - dateHour;
		}

		Debug.Log("Hour Left " + HSeconds * 3600 + " Min Left " + (60 - dateMinute) * 60);

		// At 14:20 with time 18 after the decrement, this gives 4*3600 + 40*60 = 16800 seconds.
		finalTimeInSeconds = HSeconds = (HSeconds * 3600) + ((60 - dateMinute) * 60);

		float minutesLeft = HSeconds / 60;

		while (minutesLeft > 60)
		{
			hoursLeft++;
			minutesLeft = minutesLeft - 60;
		}

		Debug.Log(":: Hours Left " + hoursLeft + " Min Left " + minutesLeft + " ::");

		return finalTimeInSeconds;
	}

	void Update()
	{
	}
}
