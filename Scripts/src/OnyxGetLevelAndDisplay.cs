/*
 * Shows the level and emblem saved for the name under "Player Name", read from the same per-name
 * "Level" key the XP bar writes. A missing level (0) shows as 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class OnyxGetLevelAndDisplay : MonoBehaviour
{
	public string playerName;
	public int playerLevel ;
	public Text playerLevelText;
	public Text playerNameText;
	public Image playerEmblem;
	public List<Sprite> levelEmblem;
	public List<bool> foldOutList;
	public int levelSize ;

	public OnyxGetLevelAndDisplay()
	{
		playerName = string.Empty;
	}

	public virtual void Start()
	{
		playerName = PlayerPrefs.GetString("Player Name");
		playerLevel = PlayerPrefs.GetInt(playerName + "Level");
		if (playerLevel == 0)
		{
			playerLevel = 1;
		}
		// Level 3 uses index 2; a level equal to the list count still gets its own sprite, and
		// higher levels fall back to index 1.
		if (playerLevel <= levelEmblem.Count)
		{
			playerEmblem.sprite = levelEmblem[playerLevel - 1];
		}
		if (playerLevel > levelEmblem.Count)
		{
			playerEmblem.sprite = levelEmblem[1];
		}
	}

	public virtual void Update()
	{
		playerLevelText.text = playerLevel.ToString();
		playerNameText.text = playerName;
	}

	public virtual void Main()
	{
	}
}
