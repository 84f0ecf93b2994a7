/*
 * Describes one map as a Unity asset: its picture, scene name, required player level per play
 * category, and an ordered list of missions, each with Easy, Normal and Hard variants. Mission
 * order in the missions array decides unlocking: a mission opens once the one before it, found
 * through GetPreviousMission, is completed. Each variant holds up to two tasks whose count and
 * time progress lives in memory during a run and is checked for completion or failure. Finished
 * variants are stored as integer flags through CheatToolkit under keys built from map, mission id
 * and level. The first completion of a variant also grants its cash and experience award and
 * saves.
 */
using UnityEngine;
using System;

using DataModel.DataSpace;
using CodeStage.AntiCheat.ObscuredTypes;

public class MEMapInfo : ScriptableObject
{
    public Texture2D picture;
    public MELeaderboardController.Type type;
    public string sceneName = "road";
    public MapId mapId;
    public int offerId;
    public MELeaderInfoBotsList bots = null;

    /// <summary>
    /// Minimum player levels per category; GetNeededLevel picks one of these three.
    /// </summary>
    public int neededLevelCampaign = 0;
    public int neededLevelFreeRide = 0;
    public int neededLevelMultiplayer = 0;

    public MEMapsUITypeChoose.Category category;

    public Mission[] missions;

    /// <summary>
    /// Category is tested as bit flags. Campaign is checked first, so a value holding both Campaign
    /// and FreeRide yields neededLevelCampaign. Any value with neither flag, zero included, falls
    /// through to the multiplayer level.
    /// </summary>
    public int GetNeededLevel(MEMapsUITypeChoose.Category category)
    {
        if ((category & MEMapsUITypeChoose.Category.Campaign) != 0)
        {
            return neededLevelCampaign;
        }
        
        if ((category & MEMapsUITypeChoose.Category.FreeRide) != 0)
        {
            return neededLevelFreeRide;
        }

        return neededLevelMultiplayer;
    }

    /// <summary>
    /// Locked only when the level is strictly below the requirement. For example, with a required
    /// level of 5, level 4 is locked and level 5 is open.
    /// </summary>
    public bool IsLockedByLevel(MEMapsUITypeChoose.Category category, int level)
    {
        int neededLevel = GetNeededLevel(category);

        if (level < neededLevel)
            return true;

        return false;
    }

    /// <summary>
    /// The localization key is the map id's enum name in lower case followed by "Name".
    /// </summary>
    public string GetTitle()
    {
        return Localization.Localize(mapId.ToString().ToLower() + "Name");
    }

    public Texture2D GetPicture()
    {
        return picture;
    }

    public Mission[] GetMissionsList()
    {
        return missions;
    }

    public Mission GetNextMission(Mission mission)
    {
        return GetNextMission(mission.id);
    }

    /// <summary>
    /// Returns the mission after the one with this id in array order. With ids [1, 2, 3], id 2 sets
    /// the flag on the second pass, and the third pass stores mission 3 and breaks, so mission 3 is
    /// returned. For id 3 the flag is still set when the loop ends, so null is returned. If no id
    /// matches, the loop finishes on the last mission and returns it; an empty array returns null.
    /// </summary>
    public Mission GetNextMission(int id)
    {
        bool isNeamMission = false;

        Mission currentMission = null;
        foreach (Mission mission in missions)
        {
            currentMission = mission;
            // The flag was set on the previous pass, so currentMission now holds the follower and
            // the loop can stop.
            if (isNeamMission)
            {
                isNeamMission = false;
                break;
            }

            if (mission.id == id)
            {
                isNeamMission = true;
            }
        }

        if (isNeamMission) return null;

        return currentMission;
    }

    public Mission GetPreviousMission(Mission mission)
    {
        return GetPreviousMission(mission.id);
    }

    /// <summary>
    /// Walks the array until the id matches and returns the mission seen just before it. The first
    /// mission therefore has no predecessor and gets null. If no id matches, the last mission is
    /// returned.
    /// </summary>
    public Mission GetPreviousMission(int id)
    {
        Mission previousMission = null;
        foreach (Mission mission in missions)
        {
            if (mission.id == id)
            {
                break;
            }
            previousMission = mission;
        }
        return previousMission;
    }

    [Serializable]
    public class Mission
    {
        public int id;

        public Complexity easy;
        public Complexity normal;
        public Complexity hard;

        /// <summary>
        /// Maps a concrete level to its variant. Any matches no case and yields null, so callers
        /// that dereference the result must pass Easy, Normal or Hard.
        /// </summary>
        public Complexity GetLevel(ComplexityLevel level)
        {
            Complexity var = null;
            switch (level)
            {
                case ComplexityLevel.Easy:
                    var = easy;
                    break;
                case ComplexityLevel.Normal:
                    var = normal;
                    break;
                case ComplexityLevel.Hard:
                    var = hard;
                    break;
            }

            return var;
        }

        /// <summary>
        /// The first mission in the array is always open. Any other mission opens once its
        /// predecessor is completed at one or more levels.
        /// </summary>
        public bool IsOpened(MEMapInfo mapInfo)
        {
            Mission previousMission = mapInfo.GetPreviousMission(id);
            if (previousMission == null) return true;

            return previousMission.IsCompleted(mapInfo.mapId, ComplexityLevel.Any);
        }
        public static bool aa;
        /// <summary>
        /// Same test as IsOpened, but it needs the predecessor completed at all three levels. The
        /// result is also written to the static field aa, which all Mission instances share.
        /// </summary>
        public bool IsOpeneds(MEMapInfo mapInfo)
        {
            Mission previousMission = mapInfo.GetPreviousMission(id);
            if (previousMission == null) return true;
            
            aa = previousMission.IsCompleteds(mapInfo.mapId, ComplexityLevel.Any);
            return previousMission.IsCompleteds(mapInfo.mapId, ComplexityLevel.Any);
        }

        /// <summary>
        /// The level must be Easy, Normal or Hard, because GetLevel returns null for Any.
        /// </summary>
        public void SetCompleted(MapId mapId, ComplexityLevel level)
        {
            Complexity var = GetLevel(level);
            var.SetCompleted(mapId, id, level);
        }

        /// <summary>
        /// Only Any triggers the checks, and all three levels must be stored as completed. For any
        /// other level the flags stay false and the result is false.
        /// </summary>
        public bool IsCompleteds(MapId mapId, ComplexityLevel level = ComplexityLevel.Any)
        {
            bool isEasy = false;
            bool isNormal = false;
            bool isHard = false;

            if (level == ComplexityLevel.Any)
            {
                Complexity var = GetLevel(ComplexityLevel.Easy);
                if (var.IsCompleted(mapId, id, ComplexityLevel.Easy))
                {
                    isEasy = true;
                }

                var = GetLevel(ComplexityLevel.Normal);
                if (var.IsCompleted(mapId, id, ComplexityLevel.Normal))
                {
                    isNormal = true;
                }

                var = GetLevel(ComplexityLevel.Hard);
                if (var.IsCompleted(mapId, id, ComplexityLevel.Hard))
                {
                    isHard = true;
                }
            }

            if (isEasy && isNormal && isHard)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// With Any, the lookup returns true at the first completed level, from Easy upward. A
        /// concrete level is checked alone against its own stored flag.
        /// </summary>
        public bool IsCompleted(MapId mapId, ComplexityLevel level = ComplexityLevel.Any)
        {
            if (level == ComplexityLevel.Any)
            {
                Complexity var = GetLevel(ComplexityLevel.Easy);
                if(var.IsCompleted(mapId, id, ComplexityLevel.Easy))
                {
                    return true;
                }

                var = GetLevel(ComplexityLevel.Normal);
                if(var.IsCompleted(mapId, id, ComplexityLevel.Normal))
                {
                    return true;
                }
                
                var = GetLevel(ComplexityLevel.Hard);
                if(var.IsCompleted(mapId, id, ComplexityLevel.Hard))
                {
                    return true;
                }
            }
            else
            {
                Complexity var = GetLevel(level);
                return var.IsCompleted(mapId, id, level);
            }

            return false;
        }

        [Serializable]
        public class Complexity
        {
            public string titleLocalization;
            public Award award;

            public Task task;
            public Task secondTask;

            public TrafficSettings trafficSettings;
            public RoadSettings roadSettings;

            public string GetTitle()
            {
                return Localization.Localize(titleLocalization);
            }

            /// <summary>
            /// The second task is appended only when it counts or is timed. An invalid second task
            /// adds neither its text nor the delimiter.
            /// </summary>
            public string GetText(string delimiter)
            {
                string text = task.GetText();

                if(secondTask.IsValid())
                {
                    text += delimiter + secondTask.GetText();
                }

                return text;
            }

            /// <summary>
            /// Two newlines leave a blank line between the two task texts.
            /// </summary>
            public string GetText()
            {
                return GetText(Environment.NewLine + Environment.NewLine);
            }

            /// <summary>
            /// The early return means the award is granted once per map, mission id and level. A
            /// repeat completion changes nothing and skips the save.
            /// </summary>
            public void SetCompleted(MapId mapId, int id, ComplexityLevel level)
            {
                if(IsCompleted(mapId, id, level)) return;

                DataOwnerSample.DataModel.Account.AddCash((ObscuredInt)award.cash);
                DataOwnerSample.DataModel.Account.AddExperience((ObscuredInt)award.experience);

                // The key has the form MEMissions.Mission.<map>.<id>.<level>.Completed, lower
                // case. For mission 3 at Hard the middle part is "3.hard". It must match the key
                // built in IsCompleted exactly, or stored progress is no longer found.
                CheatToolkit.SetInt("MEMissions.Mission." + mapId.ToString().ToLower() + "." + id.ToString() + "." + level.ToString().ToLower() + ".Completed", 1);            
                
                ServerActions.ServerActions.isStaticChanged = true;
                
                CheatToolkit.Save();
            }

            public bool IsCompleted(MapId mapId, int id, ComplexityLevel level)
            {
                // A key that was never stored reads as the default 0, so the variant counts as not
                // completed.
                return CheatToolkit.GetInt("MEMissions.Mission." + mapId.ToString().ToLower() + "." + id.ToString() + "." + level.ToString().ToLower() + ".Completed", 0) == 1;
            }

            public void Reset()
            {
                task.Reset();
                secondTask.Reset();
            }

            /// <summary>
            /// Only the first task whose id matches is reset. If both tasks share an id, the second
            /// one keeps its progress.
            /// </summary>
            public void Reset(Task.Id id)
            {
                if(task.id == id)
                {
                    task.Reset();
                    return;
                }

                if(secondTask.id == id)
                {
                    secondTask.Reset();
                }
            }

            /// <summary>
            /// Progress goes to the first task with a matching id. When neither task matches,
            /// nothing changes and false is returned.
            /// </summary>
            public bool AddProgress(int count, Task.Id id)
            {
                bool onLast = false;
                
                if (task.id == id)
                {
                    onLast = task.AddProgress(count);
                }
                else
                {
                    if (secondTask.id == id)
                    {
                        onLast = secondTask.AddProgress(count);
                    }
                }
                
                return onLast;
            }

            public bool SetProgress(int count, Task.Id id)
            {
                bool onLast = false;
                
                if (task.id == id)
                {
                    onLast = task.SetProgress(count);
                }
                else
                {
                    if (secondTask.id == id)
                    {
                        onLast = secondTask.SetProgress(count);
                    }
                }
                
                return onLast;
            }

            /// <summary>
            /// Both tasks get the same time, but a task that is already completed ignores it, which
            /// keeps its finishing time.
            /// </summary>
            public void SetTime(float time)
            {
                task.SetTime(time);
                secondTask.SetTime(time);
            }

            public bool EndProgress(Task.Id id)
            {
                bool onLast = false;
                
                if (task.id == id)
                {
                    onLast = task.EndProgress();
                }
                else
                {
                    if (secondTask.id == id)
                    {
                        onLast = secondTask.EndProgress();
                    }
                }
                
                return onLast;
            }

            /// <summary>
            /// A task that neither counts nor is timed is treated as done. A variant whose two
            /// tasks are both invalid is therefore completed at once.
            /// </summary>
            public bool IsCompleted()
            {
                bool first = task.IsValid() ? task.IsCompleted() : true;
                bool second = secondTask.IsValid() ? secondTask.IsCompleted() : true;

                return first && second;
            }

            public bool IsFailed()
            {
                return task.IsFailed() || secondTask.IsFailed();
            }

            /// <summary>
            /// Tasks are matched by reference against the task the UI is showing, so only that task
            /// draws itself.
            /// </summary>
            public void UpdateUI(MEMissionUIGame uiGame)
            {
                Task currentTask = uiGame.currentTask;
                if (task == currentTask)
                {
                    task.UpdateUI(uiGame);
                }
                else
                {
                    if (secondTask == currentTask)
                    {
                        secondTask.UpdateUI(uiGame);
                    }
                }
            }

            [Serializable]
            public class RoadSettings
            {
                public bool isActive;

                public RoadTile[] roadTiles;

                /// <summary>
                /// Null means the variant sets no road tiles.
                /// </summary>
                public RoadTile[] GetTiles()
                {
                    if(!isActive) return null;

                    return roadTiles;
                }
            }

            [Serializable]
            public class TrafficSettings
            {
                public bool isActive;

                /// <summary>
                /// Each curve starts with two default keyframes, so it is never empty before it is
                /// edited.
                /// </summary>
                public AnimationCurve densityCurve = new AnimationCurve(new Keyframe[2]);
                public AnimationCurve speedCurve = new AnimationCurve(new Keyframe[2]);
                public AnimationCurve turnCurve = new AnimationCurve(new Keyframe[2]);
                [HideInInspector]
                public float turnProbability = 100;

                public float sessionLength = 180;

                public AnimationCurve GetDensityCurve()
                {
                    if(!isActive) return null;

                    return densityCurve;
                }

                public AnimationCurve GetSpeedCurve()
                {
                    if(!isActive) return null;

                    return speedCurve;
                }

                public AnimationCurve GetTurnCurve()
                {
                    if(!isActive) return null;

                    return turnCurve;
                }

                /// <summary>
                /// -1 marks an inactive traffic override, since a curve-style null is not possible
                /// for a float.
                /// </summary>
                public float GetSessionLength()
                {
                    if(!isActive) return -1;

                    return sessionLength;
                }
            }

            [Serializable]
            public class Award
            {
                public int cash;
                public int experience;
            }

            [Serializable]
            public class Task
            {
                public Id id;
                public string localization;

                public bool count;
                public int neededCount;

                private int currentCount = 0;

                public bool timed;
                public float maxTime;

                /// <summary>
                /// When set, EndProgress before completion clears the count, so the needed count
                /// has to be reached again from zero.
                /// </summary>
                public bool withoutBreak = false;

                private float currentTime = 0;

                public string GetText()
                {
                    if(string.IsNullOrEmpty(localization))
                        return "No task localization";

                    return Localization.Localize(localization);
                }

                public void Reset()
                {
                    currentCount = 0;
                    currentTime = 0;
                }

                /// <summary>
                /// Once the task is complete, further calls change nothing and return true.
                /// Otherwise the count is added, and the result compares only the count with
                /// neededCount, not the time. For example, with neededCount 5, a count of 3 plus 2
                /// gives 5 and returns true.
                /// </summary>
                public bool AddProgress(int count)
                {
                    if(IsCompleted()) return true;

                    currentCount += count;

                    if(currentCount >= neededCount)
                    {
                        return true;
                    }

                    return false;
                }

                /// <summary>
                /// Overwrites the count even on a completed task, so lowering it can undo
                /// completion.
                /// </summary>
                public bool SetProgress(int count)
                {
                    currentCount = count;

                    if(currentCount >= neededCount)
                    {
                        return true;
                    }

                    return false;
                }

                public void SetTime(float time)
                {
                    if(IsCompleted()) return;

                    currentTime = time;
                }

                /// <summary>
                /// Count and timed together: the count must be reached before the time hits
                /// maxTime. For neededCount 10 and maxTime 60, a count of 10 at time 45 completes.
                /// Timed alone completes once time reaches maxTime. A task with neither flag never
                /// completes.
                /// </summary>
                public bool IsCompleted()
                {
                    if(count && timed)
                    {
                        if(currentCount >= neededCount && currentTime < maxTime)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    if(count)
                    {
                        if(currentCount >= neededCount)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    if(timed)
                    {
                        if(currentTime >= maxTime)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    return false;
                }

                /// <summary>
                /// Only count-and-timed tasks can fail: time has reached maxTime without the count.
                /// With neededCount 10 and maxTime 60, a count of 8 at time 60 fails. A completed
                /// task never counts as failed.
                /// </summary>
                public bool IsFailed()
                {
                    if(IsCompleted()) return false;

                    if(count && timed)
                    {
                        //count can't be canceled
                        if(currentCount < neededCount && currentTime >= maxTime)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    return false;
                }

                /// <summary>
                /// Clears only the count; the elapsed time is kept.
                /// </summary>
                public void ResetProgress()
                {
                    currentCount = 0;
                }

                public bool EndProgress()
                {
                    if(IsCompleted()) return true;

                    if(withoutBreak)
                    {
                        ResetProgress();
                    }

                    return false;
                }

                /// <summary>
                /// The count is always shown for counting tasks. The timer shows only until
                /// completion, with both values rounded, so 12.6 shows as 13.
                /// </summary>
                public void UpdateUI(MEMissionUIGame uiGame)
                {
                   bool isCompleted = IsCompleted();

                    if(count)
                    {
                        uiGame.SetCount(currentCount, neededCount);
                    }

                    if(timed && !isCompleted)
                    {
                        uiGame.SetTime(Mathf.RoundToInt(currentTime), Mathf.RoundToInt(maxTime));
                    }

                    if(isCompleted)
                    {
                        uiGame.SetCompleted();
                    }
                }

                public bool IsValid()
                {
                    return count || timed;
                }

                public enum Id
                {
                    KnockCar,
                    Nearmiss,
                    Nitro,
                    OffRoad,
                    RailSide,
                    Distance,
                    PointsKnockCar,
                    PointsNitro,
                    PointsRailSide,
                    PointsMirrors,
                    PointsOffroad,
                    PointsSpringboards,
                    PointsNearmiss,
                    SpringboardsDistance,
                    KnockCarByCar,
                    PoliceBreak,
                    ComboX2,
                    Survive,
                    Points,
                    Springboards,
                    ComboX3,
                    ComboX4,
                    Mirrors,
                    PointsReverse,
                    ReverseTime,
                    DoubleBump,
                    PointsDoubleBump,
                    Tutorial1,
                    Tutorial2,
                    Tutorial3
                }
            }
        }
    }

    /// <summary>
    /// Any is a query value for "at least one level" in the completion checks, and it has no
    /// variant of its own.
    /// </summary>
    public enum ComplexityLevel
    {
        Easy,
        Normal,
        Hard,
        Any
    }
}
