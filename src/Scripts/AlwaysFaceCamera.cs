/*
 * Billboards the object while visible: it points opposite billboardTarget's forward and shares its
 * up vector, so it faces a camera used as the target.
 */
using UnityEngine;

[System.Serializable]
public class AlwaysFaceCamera : MonoBehaviour  {

    public Transform billboardTarget;

	public void Update () 
	{
		if (gameObject.renderer.isVisible) {
			transform.LookAt(transform.position + billboardTarget.transform.rotation * Vector3.back,
		billboardTarget.transform.rotation * Vector3.up);
		}
	}
}
