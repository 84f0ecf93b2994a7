/*
 * Detects when the player car has passed this object's z position, treating that stretch as
 * reverse driving, and reports the time spent there to missions, the UI and the current race. The
 * static isReverse flag is shared by all instances and reflects whichever instance updated last.
 */
using UnityEngine;
using DataModel;
using DataModel.DataSpace;
using MInterace;
using ME;

public class ReverseRoadBonus : MonoBehaviourExt
{
    public CarController car;
    
    public static bool isReverse = false;
    public ParticleSystem reverseSSVFX;
    float timer = 0;
    float reverseTime = 0;
    
    public void Update()
    {
        // The car is looked up lazily and the frame that finds it does nothing else.
        if (car == null)
        {
            car = PlayerCarManager.GetInstance().carAvatar.GetComponent<CarController>();
            return;
        }
        
        if(car.transform.position.z > this.transform.position.z)
        {
            ReverseRoadBonus.isReverse = true;
            
            // Uses TimeController's delta rather than Unity's.
            float deltaTime = TimeController.deltaTime;
            
            reverseTime += deltaTime;
            MERegisterEventUI.UpdateTime(MEMapInfo.Mission.Complexity.Task.Id.ReverseTime, reverseTime);

            if (reverseSSVFX != null)
            {
                reverseSSVFX.gameObject.SetActive(true);
            }

            // Timer counts toward whole seconds for mission registration, while reverseTime keeps
            // the whole uninterrupted streak.
            timer += deltaTime;

            if (timer >= 1)
            {
                MEMissions.StartRegister(MEMapInfo.Mission.Complexity.Task.Id.ReverseTime, 1);
                if (DataOwnerSample.DataModel.RaceManager.CurrentRace != null)
                {
                    DataOwnerSample.DataModel.RaceManager.CurrentRace.RegisterReverseTime(timer);
                }
                // Keeps only the fractional part, e.g. 1.03 becomes 0.03, so a long frame carries
                // its excess into the next second.
                timer = timer - (int)timer;
            }
        }
        else
        {
            ReverseRoadBonus.isReverse = false;
            
            // Leaving the reverse stretch ends registration and resets both counters, so the next
            // streak starts from zero.
            MEMissions.EndRegister(MEMapInfo.Mission.Complexity.Task.Id.ReverseTime);
            reverseTime = 0;
            timer = 0;

            if (reverseSSVFX != null)
            {
                reverseSSVFX.gameObject.SetActive(false);
            }
        }
    }
}
