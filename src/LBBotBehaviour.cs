    /*
     * Moves an AI car each frame and steers it around obstacles ahead. DoDrive hands off to Drive,
     * which builds a per-frame step from the car's speed along its forward axis and the
     * generator's currentCarSpeed along world right. When CheckFrontObstacle reports something,
     * the left and right probe colliders pick a side, and turnSide records it and moves target
     * beside the obstacle. The chosen side persists across frames until no obstacle is reported.
     */
    using System.Collections.Generic;
using UnityEngine;
using SmoothMoves;
using DataModel;
using DataModel.DataSpace;

public partial class LBBotBehaviour : LBMobBehaviour
{
    public CarId carId;
    public ME.MECollider abLeftCollider;
    public ME.MECollider abRightCollider;
    public ME.MECollider abFrontCollider;
    /// <summary>
    /// Fetched from PlayerCarManager on the first Drive call that finds it null.
    /// </summary>
    private ME.MECollider carCollider;
    public GameObject abNitro;
    
    [HideInInspector]
    public Transform target;

    public float turnTime = 2f;
    public float abSpeed = 70;
    public float normalSpeed = 30;
    public float nitroSpeed = 60;

    public float borderDistance = 14;
    public float borderBreakerSize = 4;


    /// <summary>
    /// Side of the most recent turn, read only to break a tie when both sides are equally free or
    /// equally blocked.
    /// </summary>
    private SpawnPoint.TurnType lastTurn = SpawnPoint.TurnType.NO_TURN;

    /// <summary>
    /// Side currently being steered to; while not NO_TURN, Drive keeps that side instead of
    /// deciding again, and it returns to NO_TURN once no front obstacle is found.
    /// </summary>
    private SpawnPoint.TurnType turning = SpawnPoint.TurnType.NO_TURN;

    protected override void DoDrive()
    {
        Drive();
    }

    public void Drive()
    {
        Vector3 forwardDir = (transform.forward * speed) * TimeController.deltaTime;
        if(!isAlive){
            // A crashed car keeps only a third of its z movement.
            forwardDir.z /= 3f;
        }
        Vector3 rightDir = Vector3.right * generator.currentCarSpeed * TimeController.deltaTime;
        Vector3 moveDir = forwardDir + rightDir;

        if (carCollider == null)
        {
            carCollider = PlayerCarManager.GetInstance().GetCollider();
        }

        // Far outside the road on x, the bot stops driving and its object is destroyed 5 seconds
        // later.
        if (transform.position.x > 1000f) {
            this.enabled = false;
            DestroyObject(gameObject, 5f);
            return;
        } else if (transform.position.x < -1000f) {
            this.enabled = false;
            DestroyObject(gameObject, 5f);
            return;
        }

		List<ME.MECollider> colliders = frontObstacles;

		Transform obstacleTransform = CheckFrontObstacle();
		if (obstacleTransform != null) {
			bool leftFree = true;
			bool rightFree = true;
			
			foreach (ME.MECollider col in colliders) {
				if (col == null) continue;
				
				if (abLeftCollider.Intersects(col)) {
					// The obstacle itself is skipped, so only other colliders can mark a side as
					// blocked.
					if( col.transform != obstacleTransform )
						leftFree = false;
				}
				
				if (abRightCollider.Intersects(col)) {
					if(col.transform != obstacleTransform )
						rightFree = false;
				}
				
				if (!leftFree && !rightFree)
					break;
			}
			
			// Lateral offset of the steering target from the obstacle; it becomes 10 for obstacles
			// carrying propsMover, but only on the frame a side is first chosen.
			float turnCorrect = 6.1f;
			
			if (turning == SpawnPoint.TurnType.NO_TURN) {
				if(obstacleTransform.GetComponent<propsMover>() != null){
					turnCorrect = 10;	
				}
				if (leftFree == rightFree) {
					//again the same situation
					//let's save last decision
					if (lastTurn == SpawnPoint.TurnType.RIGHT_TURN) {
						leftFree = true;
					} else if (lastTurn == SpawnPoint.TurnType.LEFT_TURN) {
						leftFree = false;
					} else {
						// Random.Range(0, 10) yields 0 to 9, so 4 times in 10 leftFree becomes
						// !rightFree; in a tie that flips it, so both free turns right and both
						// blocked turns left.
						if (Random.Range(0, 10) > 5)
							leftFree = !rightFree;
					}
				}
				
				if (leftFree) {
					turnSide(true, obstacleTransform.position + transform.right * turnCorrect);
					
				} else {
					turnSide(false, obstacleTransform.position - transform.right * turnCorrect);
					
				}
			} else if (turning == SpawnPoint.TurnType.LEFT_TURN) {
				turnSide(true, obstacleTransform.position + transform.right * turnCorrect);
			} else {
				turnSide(false, obstacleTransform.position - transform.right * turnCorrect);
			}
		} else if (turning != SpawnPoint.TurnType.NO_TURN) {
			turning = SpawnPoint.TurnType.NO_TURN;
		}
		
		// The step is subtracted, so the car moves against its forward and world right directions.
		this.transform.position -= moveDir;
	}
	
	private void turnSide(bool left, Vector3 position) {
        if (left) {
            turning = SpawnPoint.TurnType.LEFT_TURN;
		} else {
            turning = SpawnPoint.TurnType.RIGHT_TURN;
		}
		// Records the z where this turn started.
		this.turnFromZ = transform.position.z;
		if (left) {
            lastTurn = SpawnPoint.TurnType.LEFT_TURN;
			target.transform.position = position;
		} else {
            lastTurn = SpawnPoint.TurnType.RIGHT_TURN;
			target.transform.position = position;

		}
	}
	
	private bool determineTurnSide() {
		return false;
	}
	
	private void DoCollision() {
		isAlive = false;
		Crash ();
	}
}
