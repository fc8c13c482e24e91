/*
 * Each physics step slerps position from (-2,0.5,0) toward (0.5,0.5,0) by clamped Time.time,
 * arriving after one second.
 */
using UnityEngine;

[System.Serializable]
public class SinglePlayerText : MonoBehaviour {
	
	public float fSpeed;

	public virtual void FixedUpdate () {
	
		transform.position = Vector3.Slerp(new Vector3(-2f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0), Time.time);
	}
	
	public virtual void Main () {
		
	}
}
