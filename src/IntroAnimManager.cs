/*
 * Plays a timed intro by hiding its images and texts, then switching them on one after another in
 * a coroutine, and finally loads scene 0 with gamestart cleared.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class IntroAnimManager : MonoBehaviour
{
	public GameObject image1;
	public GameObject image2;
	public GameObject message;
	public GameObject reply;
	public GameObject phone;
	public GameObject phoneRing;
	public GameObject text1;
	public GameObject text2;
	public GameObject musicAd;
	void Awake()
	{
		// musicAd is hidden on wake, and nothing here turns it back on.
		musicAd.SetActive(false);
	}
	void Start()
	{
		image1.SetActive(false);
		image2.SetActive(false);
		message.SetActive(false);
		reply.SetActive(false);
		phone.SetActive(false);
		phoneRing.SetActive(false);
		text1.SetActive(false);
		text2.SetActive(false);
		StartCoroutine("PlayIntroAnimation");
	}

	IEnumerator PlayIntroAnimation()
	{
		// The waits add up to 19.5 seconds before the menu loads: 2+3+5+2+1+1+4+1.5.
		yield return new WaitForSeconds(2f);
		image1.SetActive(true);
		phone.SetActive(true);
		yield return new WaitForSeconds(3f);
		phoneRing.SetActive(true);
		yield return new WaitForSeconds(5f);
		image2.SetActive(true);
		phoneRing.SetActive(false);
		phone.SetActive(false);
		yield return new WaitForSeconds(2f);
		message.SetActive(true);
		yield return new WaitForSeconds(1f);
		text1.SetActive(true);
		yield return new WaitForSeconds(1f);
		text2.SetActive(true);
		yield return new WaitForSeconds(4f);
		reply.SetActive(true);
		yield return new WaitForSeconds(1.5f);

		PlayerPrefs.SetInt("fisrtplay", 1);
		// GuiManager.Start sets gamestart back to 1 in the next scene.
		PlayerPrefs.SetInt("gamestart", 0);
		SceneManager.LoadSceneAsync(0);
	}
	void Update()
	{
	}
}
