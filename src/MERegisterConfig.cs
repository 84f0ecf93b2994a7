/*
 * Turns mission task events into integer point awards: each task id has a base constant, mostly
 * scaled by a skill value read from MESkills, then by the event count, a reverse-driving bonus and
 * the current car class's points factor. The user* properties are thin reads of skill values,
 * fetched again on every access.
 */
using MEUtils;
using DataModel.DataSpace;
using HutongGames.PlayMaker;
using UnityEngine;

public static class MERegisterConfig
{
	/// <summary>
	/// Base points per task event, multiplied in GetValue by the matching user* skill value.
	/// </summary>
	public const float pointsKnockCar = 40;
	public const float pointsNearmiss = 15;
	public const float pointsNitro = 2;
	public const float pointsOffroad = 10;
	public const float pointsMirror = 20;
	public const float pointsRails = 35;
	public const float pointsSpringboard = 100;
	public const float pointsDistance = 0.1f;
    public const float pointsComboX2 = 80;
    public const float pointsComboX3 = 120;
    public const float pointsComboX4 = 160;	
    public const float pointsReverseTime = 0.3f;
    public const float pointsReverse = 1.5f;
	public const float pointsDoubleBump = 200;

    public static float userPointsKnockCar
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.Bump);
        }
    }

    public static float userPointsNearmiss
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.NearmissPoints);
        }
    }

    public static float userPointsNitro
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.NitroPoints);
        }
    }

    public static float userPointsOffroad
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.OffRoadPoints);
        }
    }

    public static float userPointsMirror
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.MirrorsPoints);
        }
    }

    public static float userPointsRails
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.RailsPoints);
        }
    }

    public static float userPointsSpringboard
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.SpringboardPoints);
        }
    }

    public static float userPointsDistance
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.DistancePoints);
        }
    }

    /// <summary>
    /// All three combo tiers read the same skill, just as the knock and double-bump scores both
    /// read the Bump skill.
    /// </summary>
    public static float userPointsComboX2
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.ComboPoints);
        }
    }

    public static float userPointsComboX3
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.ComboPoints);
        }
    }

    public static float userPointsComboX4
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.ComboPoints);
        }
    }

    public static float userPointsReverse
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.ReversePoints);
        }
    }

    public static float userPointsDoubleBump
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.Bump);
        }
    }

    public static float userNitroSensivility
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.NitroSensivility);
        }
    }

    public static float userComboTime
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.ComboTime);
        }
    }

    public static float userBumpForce
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.BumpForce);
        }
    }

    public static float userPoliceStarsSpeed
    {
        get
        {
            return MESkills.GetValue(MESkillsInfo.SkillId.PoliceStarsSpeed);
        }
    }

	public static int GetValue(MEMapInfo.Mission.Complexity.Task.Id id, float inputValue = 1, bool incrementByTime = true)
	{
        // The class factor multiplies the final result after the clamp below, so a factor of 0
        // makes every award 0.
        CarClass carClass = DataOwnerSample.DataModel.Garage.CurrentCar.Class;
        int carClassFactor = carClass.PointsFactorText;
		float value = 1;
		
		// Ids without a case keep a base value of 1, and ReverseTime uses its constant with no
		// skill factor.
		switch (id)
		{
		case MEMapInfo.Mission.Complexity.Task.Id.PointsKnockCar:
			value = pointsKnockCar * userPointsKnockCar;
			break;
		case MEMapInfo.Mission.Complexity.Task.Id.PointsNearmiss:
			value = pointsNearmiss * userPointsNearmiss;
			break;
		case MEMapInfo.Mission.Complexity.Task.Id.PointsNitro:
            value = pointsNitro * userPointsNitro;
			break;
		case MEMapInfo.Mission.Complexity.Task.Id.PointsOffroad:
            value = pointsOffroad * userPointsOffroad;
			break;			
		case MEMapInfo.Mission.Complexity.Task.Id.PointsMirrors:
            value = pointsMirror * userPointsMirror;
			break;	
        case MEMapInfo.Mission.Complexity.Task.Id.PointsRailSide:
            value = pointsRails * userPointsRails;
            break;	
		case MEMapInfo.Mission.Complexity.Task.Id.PointsSpringboards:
            value = pointsSpringboard * userPointsSpringboard;
			break;	
		case MEMapInfo.Mission.Complexity.Task.Id.Distance:
            value = pointsDistance * userPointsDistance;
			break;			
		case MEMapInfo.Mission.Complexity.Task.Id.ReverseTime:
			value = pointsReverseTime;
			break;	
		case MEMapInfo.Mission.Complexity.Task.Id.ComboX2:
            value = pointsComboX2 * userPointsComboX2;
			break;	
		case MEMapInfo.Mission.Complexity.Task.Id.ComboX3:
            value = pointsComboX3 * userPointsComboX3;
			break;	
		case MEMapInfo.Mission.Complexity.Task.Id.ComboX4:
            value = pointsComboX4 * userPointsComboX4;
			break;
		case MEMapInfo.Mission.Complexity.Task.Id.PointsDoubleBump:
            value = pointsDoubleBump * userPointsDoubleBump;
			break;				
		}

		// With incrementByTime each successive unit is worth one more multiple of the base, value
		// times 1+2+...+n where n is inputValue truncated; base 15 with inputValue 3 gives
		// 15+30+45 = 90. An inputValue below 1 skips the loop and leaves 0, which the clamp below
		// raises to 1.
		if (incrementByTime)
		{
			float v = 0;
			for (int i = 1, max = (int)inputValue; i <= max; i++)
			{
				v += value * i;
			}
			value = v;
		}
		else
		{
			value *= inputValue;
		}
		// Every award is at least 1 point before the reverse and class factors apply.
		if (value < 1)
		{
			value = 1;
		}
		// Example: a near-miss with skill 1, inputValue 2 and incrementByTime gives 45; while
		// reversing with reverse skill 1 that becomes 67.5, and a class factor of 2 gives 135.
		return Mathf.RoundToInt(value * GetReverse() * carClassFactor);
	}

	/// <summary>
	/// Returns 1.5 times the reverse skill while ReverseRoadBonus reports reverse driving, and 1
	/// otherwise, which leaves scores unchanged.
	/// </summary>
	private static float GetReverse()
	{
		if (ReverseRoadBonus.isReverse)
		{
			return pointsReverse * userPointsReverse;
		}
		return 1;
	}
}
