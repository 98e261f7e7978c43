using System;
using UnityEngine;

/// <summary>
/// The player's guns, one shown at a time. Start equips the gun saved as "gunIndex".
/// </summary>
public class GunHanddle : MonoBehaviour
{
	public Gun[] Guns;
	public int GunIndex;
	private float normalFOV;

	public Gun CurrentGun
	{
		get
		{
			return Guns[GunIndex];
		}
	}

	void Start()
	{
		SwitchGun(PlayerPrefs.GetInt("gunIndex"));
	}

	void Update()
	{
		if (CurrentGun.Zooming)
		{
			Camera.main.fieldOfView = CurrentGun.ZoomFOVLists[CurrentGun.IndexZoom];
		}
	}

	public void SwitchGun(int index)
	{
		GunIndex = Math.Clamp(index, 0, Guns.Length - 1);
		for (int i = 0; i < Guns.Length; i++)
		{
			Guns[i].gameObject.SetActive(i == GunIndex);
		}
	}

	public void Zoom()
	{
		// The camera's own field of view comes back when the scope is taken off.
		CurrentGun.Zooming = !CurrentGun.Zooming;
		if (CurrentGun.Zooming)
		{
			normalFOV = Camera.main.fieldOfView;
		}
		else
		{
			Camera.main.fieldOfView = normalFOV;
		}
	}

	public void ZoomAdjust(int step)
	{
		CurrentGun.IndexZoom = Math.Clamp(CurrentGun.IndexZoom + step, 0, CurrentGun.ZoomFOVLists.Length - 1);
	}

	/// <summary>
	/// Uses a round, makes every animal run, and casts a ray along the main camera's view; a live
	/// animal hit in the collider tagged "head" counts a head shot, elsewhere a body shot, then dies.
	/// </summary>
	public void Shoot()
	{
		if (CurrentGun.Clip < 1)
		{
			return;
		}
		if (CurrentGun.ClipSize < 100)
		{
			CurrentGun.Clip--;
		}
		GuiManager.instance.isFireSound = true;
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit))
		{
			DeerAnimator deer = hit.collider.GetComponentInParent<DeerAnimator>();
			if (deer && !deer.isDead)
			{
				if (hit.collider.tag == "head")
				{
					LevelManager.instance.headShots++;
					GuiManager.instance.ShowHeadShot();
				}
				else
				{
					LevelManager.instance.bodyShots++;
				}
				RandomlyActivate sounds = deer.GetComponent<RandomlyActivate>();
				if (sounds)
				{
					sounds.HitSound();
				}
				deer.Death();
			}
		}
	}
}
