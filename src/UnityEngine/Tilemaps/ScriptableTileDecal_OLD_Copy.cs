/*
 * Declares the grid value kinds and a sprite paired with an integer weight, both marked
 * serializable for Unity.
 */
using System;
using UnityEngine;

namespace UnityEngine.Tilemaps
{
    [System.Serializable]
    internal enum GridInformationType
    {
        Integer = 0,
        String = 1,
        Float = 2,
        Double = 3,
        UnityObject = 4,
        Color = 5,
    }


	[System.Serializable]
	public struct WeightedSprite
	{
		public Sprite Sprite;
		public int Weight;
	}


}
