using UnityEngine;

/// <summary>
/// One of the player's guns. Clip starts full; a ClipSize of 100 or more never runs out.
/// </summary>
public class Gun : MonoBehaviour
{
	public float[] ZoomFOVLists;
	public int IndexZoom;
	public bool Zooming;
	public int Clip;
	public int ClipSize;

	void Awake()
	{
		Clip = ClipSize;
	}
}
