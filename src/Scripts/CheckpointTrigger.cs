using UnityEngine;

[System.Serializable]
public class CheckpointTrigger : MonoBehaviour {

	public int iCheckPointsReached;	//checkpoints passed this race
	public int iCheckPointLook;		//number of the next checkpoint to pass
	public int iLap;				//laps completed
	private int iLastCheckPoint;
	
	// Use this for initialization
	public virtual void Start () {
	
		PositioningScript PosScript = (PositioningScript)GameObject.Find("CheckPointsStart").GetComponent("PositioningScript");
		iLastCheckPoint = PosScript.LineStartPoints.Length - 1;
	}
	
	public virtual void OnTriggerEnter (Collider other) {
	
		//checkpoints only count in order; the last one completes a lap
		if (other.gameObject.CompareTag("Checkpoints") && other.gameObject.name == "Checkpoint_" + iCheckPointLook)
		{
			iCheckPointsReached++;
			
			if (iCheckPointLook < iLastCheckPoint)
			{
				iCheckPointLook++;
			}
			
			else
			{
				iCheckPointLook = 0;
				iLap++;
			}
		}
	}
}
