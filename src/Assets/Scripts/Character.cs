/*
 * A serializable record of a character's name, cost and sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class Character {

	public string Name;
	public float Cost;
	public Sprite sprite;

	public Character (string name, float cost, Sprite sprite) {
		Name = name;
		Cost = cost;
		this.sprite = sprite;
	}
}
