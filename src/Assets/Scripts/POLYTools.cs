using System;
using UnityEngine;

[Serializable]
public class VALNENEXTools : MonoBehaviour
{
	private Transform ItemToMove;

	private Vector3 vStart;

	private Vector3 vEnd;

	private float fTime;

	public VALNENEXTools()
	{
	}

	public static void MoveTo(GameObject ItemToMove, Vector3 vStart, Vector3 vEnd, float fTime)
	{
		ItemToMove.transform.position = Vector3.Lerp(vStart, vEnd, fTime * Time.deltaTime);
	}

	public static void MoveTo(GUITexture ItemToMove, Vector3 vStart, Vector3 vEnd, float fTime)
	{
		ItemToMove.transform.position = Vector3.Lerp(vStart, vEnd, fTime * Time.deltaTime);
	}
}
