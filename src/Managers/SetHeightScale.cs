/*
 * Squashes this object's local Y scale to a quarter once, at start.
 */
using System;
using UnityEngine;

[Serializable]
public class SetHeightScale : MonoBehaviour
{
	public virtual void Start()
	{
		var ls = transform.localScale;
		ls.y = .25f;
		transform.localScale = ls;
	}

	public virtual void Update()
	{
	}

}
