/*
 * On each physics step, tests a zone collider against the player's car collider. WheelBreaker is
 * off while they overlap and is turned back on at the first step without overlap. The car collider
 * is fetched lazily, so the step that fetches it runs no test.
 */
using UnityEngine;

public class NoOffRoadCollider : MonoBehaviour
{
    public ME.MECollider currentCollider;
    public ME.MECollider carCollider;

    private bool wasFired = false;

    public void OnEnable()
    {
        // Resetting on enable keeps a leave event from a previous activation from firing.
        wasFired = false;
    }

    public void FixedUpdate()
    {
        if(carCollider == null)
        {
            carCollider = PlayerCarManager.GetInstance().GetCollider();
        }
        else
        {
            ME.MEMath.Bounds.HitInfo hit = new ME.MEMath.Bounds.HitInfo();

            if (currentCollider.Intersects(carCollider, ref hit))
            {
                wasFired = true;
                // This runs on every overlapping step, not only on entry.
                OnStartOffRoad();
            }
            else
            {
                if(!wasFired)
                {
                    return;
                }
                // After an entry, only the step of leaving sets wheel damage on again; later steps
                // outside the zone do nothing.
                wasFired = false;
                OnEndOffRoad();
            }
        }
    }

	public void OnStartOffRoad(){
        WheelBreaker.isActive = false;
	}

	public void OnEndOffRoad(){
        WheelBreaker.isActive = true;
	}
}
