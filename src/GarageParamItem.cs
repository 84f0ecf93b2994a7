/*
 * Displays one car parameter in the garage UI. Change asks GetValue for the parameter's bar value,
 * its display text and a second number, then writes a localized caption. It then either tweens a
 * fill sprite toward the value or, when there is no sprite, shows or hides this item in its grid.
 */
using System;
using DataModel.DataSpace;
using UnityEngine;

public class GarageParamItem : MonoBehaviourExt
{
    public enum Param
    {
        Speed,
        Wheel,
        PointsFactor,
        Weight,
        Nitro,
        BonusLife,
        BonusFuelMax,
        BonusFuelRefillTime
    }

    public Param param;
    public Grid grid;
    public UILabel caption;
    public UISprite fillSprite;
    public ME.Tweener tweener;

    public void Change(CarClass carClass)
    {
        var valueText = string.Empty;
        var value = 0;
        var currentValue = GetValue(param, carClass, out valueText, out value);
        // Where GetValue leaves the text empty (BonusLife and both fuel cases), the caption falls
        // back to the raw numeric value.
        var valueString = string.IsNullOrEmpty(valueText) ? currentValue.ToString() : valueText;
        if (caption != null)
        {
            // The key comes from the lowercased enum name, e.g. PointsFactor gives
            // "carParamValue.pointsfactor". Argument {1} is only nonzero for Speed.
            caption.text = string.Format(Localization.Localize("carParamValue." + param.ToString().ToLower()), valueString, value);
        }
        if (fillSprite != null)
        {
            // Tweens are tagged with this item, so clearing them first stops an earlier animation
            // from fighting the new one over fillAmount.
            tweener.removeTweens(this);
            tweener.addTween(fillSprite, 3f, fillSprite.fillAmount, currentValue)
                .ease(ME.Ease.InOutElastic)
                .tag(this)
                .onUpdate((UISprite obj, float __value) => {
                    obj.fillAmount = __value;
                });
        }
        else
        {
            // Without a fill sprite, a zero value hides the entry. Either way the grid is relaid
            // out once the show or hide finishes.
            if (currentValue == 0f)
            {
                grid.HideGridItem(transform, () => {
                    grid.UpdateGrid();
                });
            }
            else
            {
                grid.ShowGridItem(transform, () => {
                    grid.UpdateGrid();
                });
            }
        }
    }

    public float GetValue(Param param, CarClass carClass, out string valueText, out int value2)
    {
        var result = 0f;
        valueText = string.Empty;
        value2 = 0;
        switch (param)
        {
            case Param.Speed:
                result = carClass.Speed;
                valueText = carClass.SpeedText.ToString();
                // Worked example: SpeedText 120 gives 120 * 1000 / 60 = 2000.
                value2 = Mathf.RoundToInt(carClass.SpeedText * 1000f / 60f);
                break;
            case Param.Wheel:
                result = carClass.Wheel;
                valueText = carClass.WheelText.ToString();
                break;
            case Param.PointsFactor:
                result = carClass.PointsFactor;
                valueText = carClass.PointsFactorText.ToString();
                break;
            case Param.Weight:
                result = carClass.Weight;
                valueText = carClass.WeightText;
                break;
            case Param.Nitro:
                result = carClass.Nitro;
                valueText = carClass.NitroTime.ToString();
                break;
            case Param.BonusLife:
                result = carClass.Lifes;
                break;
            case Param.BonusFuelRefillTime:
                result = carClass.Fuel;
                break;
            case Param.BonusFuelMax:
                result = carClass.MaxFuel;
                break;
        }
        return result;
    }
}
