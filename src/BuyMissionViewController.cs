/*
 * Drives a window that offers to buy the current uncompleted mission. Each time it is enabled it
 * reloads that mission from MissionObserver and fills the cost, mission view and next-level
 * labels, while Start wires the buy and cancel buttons once. Buying closes the window unless cash
 * or gold runs short, in which case the no-money window opens instead.
 */
using System;
using DataModel;
using DataSpace = DataModel.DataSpace;
using UnityEngine;

public class BuyMissionViewController : MonoBehaviour
{
    private const string LEVEL_LABEL = "buyAndGetLevelLabel";
    
    [SerializeField] private MissionView missionView;
	[SerializeField] private UILabel missionCost;
	[SerializeField] private UILabel levelLabel;
	[SerializeField] private GameObject missionBuyButton;
	[SerializeField] private GameObject missionCancelButton;
	[SerializeField] private GameObject noMoneyWindow;

    private IMission mission;

    void Start()
	{
	    UIEventListener.Get( missionBuyButton ).onClick = OnBuyEvent;
        UIEventListener.Get( missionCancelButton ).onClick = OnCancelEvent;
	}

	private void OnCancelEvent( GameObject go )
	{
	    MissionObserver.Instance.StartMissionWithoutWindow();
	}

    private void OnBuyEvent( GameObject go )
	{
        var result = mission.Purchase();
	    switch ( result )
	    {
	        case DataSpace.PurchaseResult.FailNotEnoughCash:
	        case DataSpace.PurchaseResult.FailNotEnoughGold:
                noMoneyWindow.SetActive( true );
                break;
            case DataSpace.PurchaseResult.Success:
            // Any result other than the two shortfalls, Success included, closes this window.
            default:
                gameObject.SetActive( false );
                break;
	    }
	}
	
	public void OnEnable()
	{
        mission = MissionObserver.UncompletedMission;
		missionCost.text = mission.MissionCost.ToString();
		missionView.Init( mission );
        
		// Shows the level after the current one, so an account at level 4 displays 5.
		int level = ( int ) DataOwnerSample.DataModel.Account.Level + 1;
        levelLabel.text = String.Format( Localization.Localize( LEVEL_LABEL ), level );
    }
}
