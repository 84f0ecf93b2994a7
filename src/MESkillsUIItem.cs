/*
 * One row of the skills list, showing a skill's caption, text, cost and progress fill, and
 * spending skill points to upgrade it. Init must run before UpdateProgress or Upgrade, since both
 * use the item and list it stores.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MESkillsUIItem : MonoBehaviourExt
{
	public UISprite fillSprite;
	public UILabel caption;
	public UILabel text;
	public UILabel cost;
	public UIAlpha buttonContainer;

	public UIDragPanelContents panelContents;

	private MESkillsInfo.SkillItem itemInfo;
	private MESkillsUIList list;

	public void Init(MESkillsUIList list, WUIDraggablePanel dragPanel, MESkillsInfo.SkillItem itemInfo)
	{
		this.list = list;
		this.itemInfo = itemInfo;

		panelContents.wdraggablePanel = dragPanel;

		caption.text = this.itemInfo.GetTitle();
		text.text = this.itemInfo.GetText();

		UpdateProgress();
	}

	public void UpdateProgress()
	{
		ObscuredInt points = DataOwnerSample.DataModel.Account.SkillPoints;
		int costValue = itemInfo.GetCost();

		cost.text = costValue.ToString("### ### ##0").Trim();

		bool disabled = false;
		// An unaffordable upgrade keeps its button visible but dimmed to half alpha.
		if(points < costValue)
		{
			disabled = true;
		}

		float curValue = itemInfo.GetValue(true);
		fillSprite.fillAmount = curValue;

		// At full progress the button and cost are hidden, which also covers values above 100%.
		if(curValue >= 1)
		{
			buttonContainer.gameObject.SetActive(false);
			cost.gameObject.SetActive(false);
		}
		else
		{
			cost.gameObject.SetActive(true);
			buttonContainer.gameObject.SetActive(true);

			if(disabled)
			{
				buttonContainer.alpha = 0.5f;
			}
			else
			{
				buttonContainer.alpha = 1f;
			}
		}
	}

	public void Upgrade()
	{
		ObscuredInt points = DataOwnerSample.DataModel.Account.SkillPoints;
		int costValue = itemInfo.GetCost();

		if(points >= costValue)
		{
			DataOwnerSample.DataModel.Account.AddSkillPoints(-costValue);
			itemInfo.Upgrade();
		}
		
		// Every row is refreshed, not just this one, because spending points can make other
		// upgrades unaffordable.
		list.UpdateProgress();
	}
}
