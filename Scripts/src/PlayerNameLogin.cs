/*
 * Holds a player name that can be set in the Inspector; its Start, Update and Main bodies are
 * empty.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerNameLogin : MonoBehaviour
{
	public string playerName;

	public PlayerNameLogin()
	{
		playerName = string.Empty;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
