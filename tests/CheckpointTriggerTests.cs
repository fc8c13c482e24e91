/*
 * Moves one AI car onto checkpoints by hand and checks that its trigger counts them only in order,
 * and that the positioning script's racer record agrees with it.
 */
using UnityEngine;
using Xunit;

public class CheckpointTriggerTests : Fresh
{
	[Fact]
	public void CheckpointsCountInOrderAndTheLastCompletesALap()
	{
		Host.LoadLevel("Hawaii");
		Host.Step();
		GameObject car = GameObject.Find("AICar07");
		var trigger = car.GetComponent<CheckpointTrigger>();
		Racer racer = Script<PositioningScript>("CheckPointsStart").Racers[7];
		Vector3 grid = car.transform.position;

		void Pass(int checkpoint)
		{
			car.transform.position = GameObject.Find("Checkpoint_" + checkpoint).transform.position;
			Host.Step();
			car.transform.position = grid;
			Host.Step();
		}

		Pass(1);
		Assert.Equal((0, 0, 0), (trigger.iCheckPointsReached, trigger.iCheckPointLook, trigger.iLap));
		Pass(0);
		Pass(1);
		// The second pass of 1 adds nothing: only 0, 1 and 2 count, so three are reached and 3 is
		// next.
		Pass(1);
		Pass(2);
		Assert.Equal((3, 3, 0), (racer.CheckpointsReached, racer.NextCheckpoint, racer.Laps));
		// Checkpoint 3 closes the lap: the next checkpoint wraps to 0 and the lap count becomes 1.
		Pass(3);
		Assert.Equal((4, 0, 1), (racer.CheckpointsReached, racer.NextCheckpoint, racer.Laps));
	}
}
