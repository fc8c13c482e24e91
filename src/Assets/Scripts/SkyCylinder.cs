using UnityEngine;

[System.Serializable]
public class SkyCylinder : MonoBehaviour {
	
	public Transform PlayerCar;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		// Follows the car on X and Z only, so the sky keeps its own height.
		transform.position = new Vector3(PlayerCar.transform.position.x, transform.position.y, transform.position.z);
		
		transform.position = new Vector3(transform.position.x, transform.position.y, PlayerCar.transform.position.z);
	}
	
	public virtual void Main () {
		
	}
}
