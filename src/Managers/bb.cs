using System;
using UnityEngine;

[Serializable]
public class bb : MonoBehaviour
{
	public virtual void Start()
	{
		var s = .25f;
		var ls = transform.localScale;
		ls.y = s;
		transform.localScale = ls;
	}

	public virtual void Update()
	{
	}

}
