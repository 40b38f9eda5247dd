/*
 * Animates a per-player XP bar and level emblem on a Unity UI canvas, and keeps every value in
 * PlayerPrefs under keys made of the stored player name plus a suffix. Start positions the UI,
 * then LoadData seeds defaults on a first run and reads the saved level, threshold, bar progress
 * and pending XP. After a delay coroutine sets delayCompleteForEffect, each Update moves pending
 * XP (xpValue) into bar progress (visibleXp) at a rate scaled by level, calls LevelUp whenever
 * progress reaches the threshold, and saves. LevelUp raises the threshold by xpMultiplierPerLevel
 * and writes the level keys at once, so Update, LevelUp and LoadData all share those keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[Serializable]
public class OnyxEmblemSystem : MonoBehaviour
{
	public string playerName;
	public Text playerLevelText;
	public Text xPToLevelUpText;
	public Text xPToLevelUpNameText;
	public Text playerNextLevelText;
	public Text visibleXpText;
	public Text xpValueText;
	public Text earnedXPText;
	public Text earnedXPNameText;
	public Text playerNameText;
	public Text playerNameDisplayText;
	public Image xpBarNewlyAddedImage;
	public Image xpBarBaseImage;
	public Image xpBarEmptyImage;
	public int overAllTotalXP ;
	public int playerLevel ;
	public int playerNextLevel ;
	/// <summary>
	/// Bar progress needed to level; LevelUp multiplies it and saves it as "XP To Level Up".
	/// </summary>
	public int xPToLevelUp ;
	/// <summary>
	/// Progress shown on the bar within the current level; a float because Update adds a per-frame
	/// amount. Saved as "Total XP".
	/// </summary>
	public float visibleXp ;
	public int visibleXpStopped ;
	public int earnedXP;
	/// <summary>
	/// Pending XP still to be moved onto the bar; Update drains it and saves it as "XP".
	/// </summary>
	public float xpValue ;
	public int amountTillNextLevel ;
	public int amountTillNextLevelSetter ;
	public int calculatedTotal ;
	public List<bool> foldOutList;
	public bool resetStats ;
	public bool outOfXp ;
	public bool delayCompleteForEffect;
	/// <summary>
	/// Sound state: 0 not yet played, 1 play on this frame, 2 already played.
	/// </summary>
	public int addXPHappened;
	public float xpBarX;
	public float xpBarY;
	public float earnedX;
	public float earnedY;
	public float nextLevelXPX;
	public float nextLevelXPY;
	public float nextLevelTextX;
	public float nextLevelTextY;
	public float earnedXPX;
	public float earnedXPY;
	public float earnedNameXPX;
	public float earnedNameXPY;
	public float playerLevelX;
	public float playerLevelY;
	public float playerNextLevelX;
	public float playerNextLevelY;
	public float playerNameX;
	public float playerNameY ;
	public float xpToLevelUpNameX ;
	public float xpToLevelUpNameY ;
	public float playerNameDisplayX ;
	public float playerNameDisplayY ;
	public float playerNextLevelNameX ;
	public float playerNextLevelNameY ;
	public float xpBarNewlyAddedImageX;
	public float xpBarNewlyAddedImageY;
	public float xpBarBaseImageX;
	public float xpBarBaseImageY;
	public float xpBarEmptyImageX;
	public float xpBarEmptyImageY;
	public Sprite xpBarNewlyAdded;
	public Sprite xpBarBase;
	public Sprite xpBarEmpty;
	public string playerLevelString;
	public string playerNextLevelString ;
	public string earnedXPString ;
	public string amountTillNextLevelString;
	public AudioClip addXPSound ;
	public GameObject levelUpEffect;
	public GameObject newEmblemEarnedEffect;
	public Vector3 levelUpEffectPos ;
	public Vector3 newEmblemEarnedEffectPos ;
	public Image currentEmblem;
	public Image nextLevelEmblem;
	public bool newEmblemEarnedActive ;
	public List<Sprite> levelEmblem ;
	public int levelSize ;
	public float recalculatedTotal ;
	public float multiplierNumber;
	public int startingXP;
    public float xpMultiplierPerLevel;
	public RectTransform canvasRectT;
	public RectTransform healthBar;
	public Transform objectToFollow;
	public Vector2 screenPoint;
	public int calculatedEarnedXp ;
	/// <summary>
	/// Copy of the threshold used as the bar's denominator; refreshed from PlayerPrefs on load and
	/// on level-up.
	/// </summary>
	public int calculatedXpToLevelUp ;
	public int calculatedCurrentXp ;
	/// <summary>
	/// Computed in LevelUp and saved every frame as "XP Cap"; LoadData reads it back into xpCap.
	/// </summary>
	public int newVisibleXp ;
	public int xpCap ;
	public bool checkedXp ;
	public int recalculatedXpToNextLevel ;
	public float delaySecondsAmount ;
	public GameObject backgroundObject ;
	public Texture backgroundTexture ;

	public OnyxEmblemSystem()
	{
		playerName = string.Empty;
		playerLevel = 1;
		playerNextLevel = 2;
		startingXP = 1400;
		xpMultiplierPerLevel = 1.4f;
		delaySecondsAmount = 0.5f;
	}

	public virtual void Start()
	{
		// Every key below is this name plus a suffix, so an empty name falls back to the bare
		// suffixes as keys.
		playerName = PlayerPrefs.GetString("Player Name");
		playerNameText.text = playerName;
		PositionUI();
		// A scene object with exactly this name and a Renderer must exist; Find returns null
		// otherwise and the next line throws.
		backgroundObject = GameObject.Find("Onyx Background");
		backgroundObject.GetComponent<Renderer>().material.mainTexture = backgroundTexture;
		if (string.IsNullOrEmpty(playerName) || RuntimeServices.EqualityOperator(xPToLevelUp, null))
		{
			// The error text replaces the name label set just above.
			FailedToLoadPlayerData();
		}
		if (!RuntimeServices.EqualityOperator(xPToLevelUp, null) || !string.IsNullOrEmpty(playerName))
		{
			LoadData();
		}
		// levelEmblem needs at least one sprite; index 0 fills empty slots until Update picks
		// sprites by level.
		if (currentEmblem.sprite == null)
		{
			currentEmblem.sprite = levelEmblem[0];
		}
		if (nextLevelEmblem.sprite == null)
		{
			nextLevelEmblem.sprite = levelEmblem[0];
		}
	}

	public virtual void Update()
	{
		// Until the first coroutine finishes, a new one is started each frame; each one only sets
		// the flag, so XP transfer begins delaySecondsAmount after the first frame.
		if (!delayCompleteForEffect)
		{
			StartCoroutine(DelayForAddingXP());
		}
		if (newEmblemEarnedActive)
		{
			newEmblemEarnedActive = false;
			Instantiate(newEmblemEarnedEffect, newEmblemEarnedEffectPos, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
		}
		// Pending XP, bar progress and XP Cap are saved every frame, so leaving mid-animation
		// keeps the partial transfer.
		SaveData();
		if (!RuntimeServices.EqualityOperator(recalculatedTotal, null))
		{
			// Fill is progress over threshold, e.g. 700 / 1400 = 0.5; the division is in float
			// because visibleXp is a float.
			recalculatedTotal = visibleXp / calculatedXpToLevelUp;
			xpBarNewlyAddedImage.fillAmount = recalculatedTotal;
		}
		// Runs once when pending XP is used up: CalculateTotal sets checkedXp, and outOfXp stops
		// the transfer below. Zeroing xpValue drops any overshoot from the last frame's
		// subtraction. Nothing in this class sets outOfXp back to false.
		if (!(xpValue > 0) && !checkedXp)
		{
			overAllTotalXP = 0;
			xpValue = 0f;
			outOfXp = true;
			CalculateTotal();
		}
		if (!outOfXp && delayCompleteForEffect)
		{
			// Rate is 200 XP per second per level, e.g. at level 3 a 0.5 s frame moves 300 XP; the
			// same amount leaves xpValue, so their sum stays the same apart from level-ups.
			visibleXp += Time.deltaTime * playerLevel * 200;
			xpValue -= Time.deltaTime * playerLevel * 200;
			amountTillNextLevel = (int)(calculatedXpToLevelUp - visibleXp);
		}
		if (!outOfXp && delayCompleteForEffect && addXPHappened == 0)
		{
			addXPHappened = 1;
		}
		if (addXPHappened == 1)
		{
			GetComponent<AudioSource>().PlayOneShot(addXPSound);
			addXPHappened = 2;
		}
		// At most one level per frame: if progress still meets the new threshold after the carry,
		// the next frame levels again, e.g. 3500 against 1400 leaves 2100 against 1960, then 140
		// against 2744.
		if (!(visibleXp < xPToLevelUp))
		{
			LevelUp();
		}
		// With 5 sprites, level 3 shows indices 2 and 3; at level 5 or above the fixed sprites 1
		// and 2 are shown, so levelEmblem needs at least three entries.
		if (playerLevel < levelEmblem.Count)
		{
			currentEmblem.sprite = levelEmblem[playerLevel - 1];
			nextLevelEmblem.sprite = levelEmblem[playerLevel];
		}
		if (playerLevel >= levelEmblem.Count)
		{
			currentEmblem.sprite = levelEmblem[1];
			nextLevelEmblem.sprite = levelEmblem[2];
		}
		if (resetStats)
		{
			ResetStats();
		}
		playerLevelString = playerLevel.ToString();
		playerNextLevelString = playerNextLevel.ToString();
		earnedXPString = earnedXP.ToString();
		amountTillNextLevelString = amountTillNextLevel.ToString();
		playerLevelText.text = playerLevel.ToString();
		playerNextLevelText.text = playerNextLevel.ToString();
		// Remaining XP changes only while XP transfers here; LoadData and ResetStats set it
		// otherwise.
		xPToLevelUpText.text = amountTillNextLevel.ToString() + " XP";
	}

	public virtual void LevelUp()
	{
		Instantiate(levelUpEffect, levelUpEffectPos, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
		// XP past the old threshold is carried into the new level.
		visibleXp -= xPToLevelUp;
		playerLevel++;
		playerNextLevel++;
		xpBarBaseImage.fillAmount = 0f;
		// Truncating cast: 1400 * 1.4 = 1960, then 1960 * 1.4 = 2744.
		xPToLevelUp = (int)(xPToLevelUp * xpMultiplierPerLevel);
		// Reaching level 2 gives 1.4^2 = 1.96.
		multiplierNumber = Mathf.Pow(xpMultiplierPerLevel, playerLevel);
		visibleXpStopped = 0;
		newEmblemEarnedActive = true;
		// The level keys are written here, since SaveData writes only the XP keys.
		PlayerPrefs.SetInt(playerName + "XP To Level Up", xPToLevelUp);
		PlayerPrefs.SetInt(playerName + "Level", playerLevel);
		PlayerPrefs.SetInt(playerName + "Next Level", playerNextLevel);
		calculatedXpToLevelUp = PlayerPrefs.GetInt(playerName + "XP To Level Up");
		calculatedEarnedXp = PlayerPrefs.GetInt(playerName + "XP");
		newVisibleXp = xPToLevelUp - earnedXP - calculatedCurrentXp;
	}

	/// <summary>
	/// Nothing in this class resets delayCompleteForEffect to false, so the delay happens once per
	/// component lifetime.
	/// </summary>
	public virtual IEnumerator DelayForAddingXP()
	{
		yield return new WaitForSeconds(delaySecondsAmount);
		delayCompleteForEffect = true;
	}

	public virtual void FailedToLoadPlayerData()
	{
		playerNameText.text = "Failed to load player's data. Make sure you are signed in with a valid name.";
	}

	/// <summary>
	/// Float values are truncated to int, so 712.8 XP of progress is stored as 712.
	/// </summary>
	public virtual void SaveData()
	{
		PlayerPrefs.SetInt(playerName + "XP", (int)xpValue);
		PlayerPrefs.SetInt(playerName + "Total XP", (int)visibleXp);
		PlayerPrefs.SetInt(playerName + "XP Cap", newVisibleXp);
	}

	public virtual void LoadData()
	{
		// GetInt returns 0 for a missing key, so a name not seen before gets threshold startingXP,
		// level 1 and next level 2, and is then marked as seen.
		if (PlayerPrefs.GetInt(playerName + "Detect if first time") == 0 || RuntimeServices.EqualityOperator(PlayerPrefs.GetInt(playerName + "Detect if first time"), null))
		{
			PlayerPrefs.SetInt(playerName + "XP To Level Up", startingXP);
			PlayerPrefs.SetInt(playerName + "Level", 1);
			PlayerPrefs.SetInt(playerName + "Next Level", 2);
			PlayerPrefs.SetInt(playerName + "Detect if first time", 1);
		}
		currentEmblem.gameObject.SetActive(true);
		nextLevelEmblem.gameObject.SetActive(true);
		// "Total XP" seeds both progress fields, and "XP" seeds both pending-XP fields.
		xPToLevelUp = PlayerPrefs.GetInt(playerName + "XP To Level Up");
		visibleXp = PlayerPrefs.GetInt(playerName + "Total XP");
		visibleXpStopped = PlayerPrefs.GetInt(playerName + "Total XP");
		xpValue = PlayerPrefs.GetInt(playerName + "XP");
		earnedXP = PlayerPrefs.GetInt(playerName + "XP");
		playerLevel = PlayerPrefs.GetInt(playerName + "Level");
		playerNextLevel = PlayerPrefs.GetInt(playerName + "Next Level");
		calculatedXpToLevelUp = PlayerPrefs.GetInt(playerName + "XP To Level Up");
		calculatedEarnedXp = PlayerPrefs.GetInt(playerName + "XP");
		calculatedCurrentXp = PlayerPrefs.GetInt(playerName + "Total XP");
		playerLevelText.text = playerLevel.ToString();
		playerNextLevelText.text = playerNextLevel.ToString();
		earnedXPText.text = earnedXP.ToString() + " XP";
		// Remaining XP, e.g. 1400 - 400 = 1000; zero or negative falls back to startingXP.
		amountTillNextLevel = (int)(xPToLevelUp - visibleXp);
		if (amountTillNextLevel <= 0 || RuntimeServices.EqualityOperator(amountTillNextLevel, null))
		{
			amountTillNextLevel = startingXP;
		}
		if (RuntimeServices.EqualityOperator(xpValue, null))
		{
			xpValue = 0f;
			PlayerPrefs.SetInt(playerName + "XP", (int)xpValue);
		}
		// A stored next level of 102 or 1 and a level of 101 are reset to 2 and 1, and the
		// corrected value is saved.
		if (RuntimeServices.EqualityOperator(playerNextLevel, null) || playerNextLevel == 102 || playerNextLevel == 1)
		{
			playerNextLevel = 2;
			PlayerPrefs.SetInt(playerName + "Next Level", playerNextLevel);
		}
		if (RuntimeServices.EqualityOperator(playerLevel, null) || playerLevel == 101)
		{
			playerLevel = 1;
			PlayerPrefs.SetInt(playerName + "Level", playerLevel);
		}
		if (RuntimeServices.EqualityOperator(visibleXp, null))
		{
			visibleXp = 0f;
			PlayerPrefs.SetInt(playerName + "Total XP", (int)visibleXp);
		}
		if (RuntimeServices.EqualityOperator(earnedXP, null))
		{
			earnedXP = 0;
			PlayerPrefs.SetInt(playerName + "XP", earnedXP);
		}
		if (RuntimeServices.EqualityOperator(visibleXpStopped, null))
		{
			visibleXpStopped = 0;
			PlayerPrefs.SetInt(playerName + "Total XP", visibleXpStopped);
		}
		if (RuntimeServices.EqualityOperator(PlayerPrefs.GetInt(playerName + "XP To Level Up"), null))
		{
			PlayerPrefs.SetInt(playerName + "XP To Level Up", startingXP);
			PlayerPrefs.SetInt(playerName + "Level", 1);
			PlayerPrefs.SetInt(playerName + "Next Level", 2);
		}
		multiplierNumber = Mathf.Pow(xpMultiplierPerLevel, playerLevel);
		// The base bar shows saved progress; LevelUp empties it, and Update fills only the
		// newly-added image.
		xpBarBaseImage.fillAmount = visibleXp / calculatedXpToLevelUp;
		// With pending XP, calculatedTotal is threshold minus pending, e.g. 1400 - 300 = 1100;
		// otherwise it is threshold minus progress.
		if (calculatedEarnedXp >= 1)
		{
			calculatedTotal = calculatedXpToLevelUp - calculatedEarnedXp;
		}
		else
		{
			calculatedTotal = (int)(calculatedXpToLevelUp - visibleXp);
		}
		// Replaces the saved total with the remaining amount, e.g. threshold 1400 and total 400
		// give 1000; LevelUp later subtracts this value.
		calculatedCurrentXp = calculatedXpToLevelUp - calculatedCurrentXp;
		recalculatedXpToNextLevel = calculatedXpToLevelUp - calculatedEarnedXp;
		xpCap = PlayerPrefs.GetInt(playerName + "XP Cap");
	}

	/// <summary>
	/// Runs every frame while resetStats is set; pending "XP" is not cleared here. The values in
	/// memory are reset too, so the next save or level-up does not write the old ones back.
	/// </summary>
	public virtual void ResetStats()
	{
		xPToLevelUp = startingXP;
		calculatedXpToLevelUp = startingXP;
		playerLevel = 1;
		playerNextLevel = 2;
		visibleXp = 0f;
		PlayerPrefs.SetInt(playerName + "XP To Level Up", startingXP);
		PlayerPrefs.SetInt(playerName + "Level", 1);
		PlayerPrefs.SetInt(playerName + "Next Level", 2);
		PlayerPrefs.SetInt(playerName + "Total XP", 0);
		// Lets the label show the full first-level amount at once, since Update recomputes it only
		// while XP is moving.
		amountTillNextLevel = startingXP;
	}

	/// <summary>
	/// Only sets checkedXp, which keeps Update from running its out-of-XP branch again.
	/// </summary>
	public virtual void CalculateTotal()
	{
		checkedXp = true;
	}

	/// <summary>
	/// anchoredPosition is a Vector2 struct, so each axis is changed on a copy and assigned back, x
	/// and y in two passes. xPToLevelUpNameText takes the playerNextLevelName pair and
	/// earnedXPNameText takes earnedX and earnedY.
	/// </summary>
	public virtual void PositionUI()
	{
		Vector2 position = playerLevelText.rectTransform.anchoredPosition;
		position.x = playerLevelX;
		playerLevelText.rectTransform.anchoredPosition = position;
		position = playerLevelText.rectTransform.anchoredPosition;
		position.y = playerLevelY;
		playerLevelText.rectTransform.anchoredPosition = position;

		position = playerNextLevelText.rectTransform.anchoredPosition;
		position.x = playerNextLevelX;
		playerNextLevelText.rectTransform.anchoredPosition = position;
		position = playerNextLevelText.rectTransform.anchoredPosition;
		position.y = playerNextLevelY;
		playerNextLevelText.rectTransform.anchoredPosition = position;

		position = xPToLevelUpText.rectTransform.anchoredPosition;
		position.x = nextLevelXPX;
		xPToLevelUpText.rectTransform.anchoredPosition = position;
		position = xPToLevelUpText.rectTransform.anchoredPosition;
		position.y = nextLevelXPY;
		xPToLevelUpText.rectTransform.anchoredPosition = position;

		position = earnedXPText.rectTransform.anchoredPosition;
		position.x = earnedXPX;
		earnedXPText.rectTransform.anchoredPosition = position;
		position = earnedXPText.rectTransform.anchoredPosition;
		position.y = earnedXPY;
		earnedXPText.rectTransform.anchoredPosition = position;

		position = playerNameText.rectTransform.anchoredPosition;
		position.x = playerNameX;
		playerNameText.rectTransform.anchoredPosition = position;
		position = playerNameText.rectTransform.anchoredPosition;
		position.y = playerNameY;
		playerNameText.rectTransform.anchoredPosition = position;

		position = playerNameDisplayText.rectTransform.anchoredPosition;
		position.x = playerNameDisplayX;
		playerNameDisplayText.rectTransform.anchoredPosition = position;
		position = playerNameDisplayText.rectTransform.anchoredPosition;
		position.y = playerNameDisplayY;
		playerNameDisplayText.rectTransform.anchoredPosition = position;

		position = xPToLevelUpNameText.rectTransform.anchoredPosition;
		position.x = playerNextLevelNameX;
		xPToLevelUpNameText.rectTransform.anchoredPosition = position;
		position = xPToLevelUpNameText.rectTransform.anchoredPosition;
		position.y = playerNextLevelNameY;
		xPToLevelUpNameText.rectTransform.anchoredPosition = position;

		position = earnedXPNameText.rectTransform.anchoredPosition;
		position.x = earnedX;
		earnedXPNameText.rectTransform.anchoredPosition = position;
		position = earnedXPNameText.rectTransform.anchoredPosition;
		position.y = earnedY;
		earnedXPNameText.rectTransform.anchoredPosition = position;

		position = xpBarNewlyAddedImage.rectTransform.anchoredPosition;
		position.x = xpBarNewlyAddedImageX;
		xpBarNewlyAddedImage.rectTransform.anchoredPosition = position;
		position = xpBarNewlyAddedImage.rectTransform.anchoredPosition;
		position.y = xpBarNewlyAddedImageY;
		xpBarNewlyAddedImage.rectTransform.anchoredPosition = position;

		position = xpBarBaseImage.rectTransform.anchoredPosition;
		position.x = xpBarBaseImageX;
		xpBarBaseImage.rectTransform.anchoredPosition = position;
		position = xpBarBaseImage.rectTransform.anchoredPosition;
		position.y = xpBarBaseImageY;
		xpBarBaseImage.rectTransform.anchoredPosition = position;

		position = xpBarEmptyImage.rectTransform.anchoredPosition;
		position.x = xpBarEmptyImageX;
		xpBarEmptyImage.rectTransform.anchoredPosition = position;
		position = xpBarEmptyImage.rectTransform.anchoredPosition;
		position.y = xpBarEmptyImageY;
		xpBarEmptyImage.rectTransform.anchoredPosition = position;
	}

	public virtual void Main()
	{
	}
}
