/*
 * Declares an empty component whose Main method does nothing.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class Ninja_Slice : MonoBehaviour {
	
	public void Main ()
	{
	}
}
