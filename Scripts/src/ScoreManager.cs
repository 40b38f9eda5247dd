/*
 * Keeps five shot and kill counters in PlayerPrefs and draws them with immediate-mode GUI. Start
 * loads each counter from a float key and truncates it to int. Each addScore coroutine waits 0.2
 * s, adds its value to one counter and saves it back as a float. ExecuteInEditMode lets Start and
 * OnGUI run in the editor as well as in play.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class ScoreManager : MonoBehaviour
{
	private int HeadShots;
	private int BodyShots;
	private int TotallKills;
	private int BulletsUsed;
	private int Trapsfound;
	public GUISkin mySkin;

	public ScoreManager()
	{
	}

	public virtual void Start()
	{
		HeadShots = (int)PlayerPrefs.GetFloat("HeadShots");
		BodyShots = (int)PlayerPrefs.GetFloat("BodyShots");
		TotallKills = (int)PlayerPrefs.GetFloat("TotallKills");
		BulletsUsed = (int)PlayerPrefs.GetFloat("BulletsUsed");
		Trapsfound = (int)PlayerPrefs.GetFloat("Trapsfound");
	}

	/// <summary>
	/// Has an effect only when started with StartCoroutine; methods 1 to 5 update headshots, body
	/// shots, kills, bullets and traps, in that order.
	/// </summary>
	public virtual IEnumerator addScore1(int value)
	{
		yield return new WaitForSeconds(0.2f);
		HeadShots += value;
		PlayerPrefs.SetFloat("HeadShots", HeadShots);
	}

	public virtual IEnumerator addScore2(int value)
	{
		yield return new WaitForSeconds(0.2f);
		BodyShots += value;
		PlayerPrefs.SetFloat("BodyShots", BodyShots);
	}

	public virtual IEnumerator addScore3(int value)
	{
		yield return new WaitForSeconds(0.2f);
		TotallKills += value;
		PlayerPrefs.SetFloat("TotallKills", TotallKills);
	}

	public virtual IEnumerator addScore4(int value)
	{
		yield return new WaitForSeconds(0.2f);
		BulletsUsed += value;
		PlayerPrefs.SetFloat("BulletsUsed", BulletsUsed);
	}

	public virtual IEnumerator addScore5(int value)
	{
		yield return new WaitForSeconds(0.2f);
		Trapsfound += value;
		PlayerPrefs.SetFloat("Trapsfound", Trapsfound);
	}

	/// <summary>
	/// Labels stack by y from 100 to 260 in steps of 40, with kills at the top; the font size in
	/// effect is 20.
	/// </summary>
	public virtual void OnGUI()
	{
		if (mySkin)
		{
			GUI.skin = mySkin;
		}
		GUI.skin.label.fontSize = 35;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		GUI.skin.label.fontSize = 20;
		GUI.Label(new Rect(20f, 180f, 300f, 40f), "HEADSHOTS " + HeadShots);
		GUI.Label(new Rect(20f, 140f, 300f, 40f), "BODYSHOTS " + BodyShots);
		GUI.Label(new Rect(20f, 100f, 300f, 40f), "KILLS " + TotallKills);
		GUI.Label(new Rect(20f, 220f, 300f, 40f), "BULLETS FIRED " + BulletsUsed);
		GUI.Label(new Rect(20f, 260f, 300f, 40f), "JUNGLE TRAPS FOUND " + Trapsfound);
	}

	public virtual void Main()
	{
	}
}
