/*
 * Shows one task of the current mission during a race. OnEnable resets MEMissions and calls Init
 * with its current complexity. Init hides the object when the chosen task is invalid; otherwise it
 * registers with MEMissions and shows the task text. OnDisable unregisters it. SetTime, SetCount
 * and SetCompleted then update the timer, the counter and the done state.
 */
using UnityEngine;

public class MEMissionUIGame : MonoBehaviourExt {

    public UILabel timeLabel;
    public UILabel textLabel;
    public UILabel countLabel;
    public UISprite progress;
    
    public GameObject timeContainer;
    public GameObject completed;
    /// <summary>
    /// 0 selects the complexity's first task; any other value selects its second task.
    /// </summary>
    public int taskIndex = 0;
    
    private MEMapInfo.Mission.Complexity currentComplexity;
    private float blinkTimer;
    
    public MEMapInfo.Mission.Complexity.Task currentTask {
        get {
            if (currentComplexity == null) return null;
            return this.taskIndex == 0 ? currentComplexity.task : currentComplexity.secondTask;
        }
    }
    
    public void OnEnable() {
        this.blinkTimer = 0f;
        MEMissions.Reset();
        this.Init(MEMissions.currentComplexity, MEMissions.currentMission);
    }

    public void OnDisable() {
        MEMissions.UnregisterUI(this);
    }
    
    // Sets item
    public void Init(MEMapInfo.Mission.Complexity complexity, MEMapInfo.Mission missionInfo) {
        this.currentComplexity = complexity;
        if (this.currentTask.IsValid() == false) {
            this.gameObject.SetActive(false);
            return;
        }
        MEMissions.RegisterUI(this);
        this.timeContainer.SetActive(false);
        this.textLabel.text = this.currentTask.GetText();
        this.countLabel.enabled = false;
        this.completed.SetActive(false);
    }
    
    public void SetCompleted() {
        this.timeLabel.alpha = 0.5f;
        this.textLabel.alpha = 0.5f;
        this.countLabel.alpha = 0.5f;
        this.completed.SetActive(true);
        this.timeContainer.SetActive(false);
    }
    
    public void SetTime(int time, int maxTime) {
        this.timeContainer.SetActive(true);
        // Remaining seconds, never below zero: time 95 with maxTime 90 gives 0.
        var value = Mathf.Clamp(maxTime - time, 0, int.MaxValue);
        this.timeLabel.text = ME.Strings.SecondsToTime(value);
        this.blinkTimer += Time.deltaTime;
        // With under 10 seconds left, the label is red once the accumulated timer passes 0.5
        // seconds and white before that, and the timer resets after 1 second, so it blinks about
        // once per second.
        if (value < 10 && this.blinkTimer > 0.5f) {
            if (this.blinkTimer > 1f) {
                this.blinkTimer = 0;
            }
            this.timeLabel.color = Color.red;
        } else {
            this.timeLabel.color = Color.white;
        }
        // The fill drains from 1 to 0 as time goes from 0 to maxTime; for example, 30 of 120 gives
        // 0.75.
        this.progress.fillAmount = 1 - (float)time / (float)maxTime;
    }
    
    public void SetCount(int count, int maxCount) {
        this.countLabel.text = count + "/" + maxCount;
        this.countLabel.enabled = true;
    }
}
