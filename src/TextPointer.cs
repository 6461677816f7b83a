/*
 * Empty marker component; PowerCalls locates a button's label through it.
 */
using UnityEngine;

public class TextPointer : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}
}
