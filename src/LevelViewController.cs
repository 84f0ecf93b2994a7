/*
 * Shows the account level, the experience within that level and a fill bar for it. Initialize
 * subscribes to the account's experience and level events, which both call UpdateView, and
 * OnDestroy removes those subscriptions. When no data model exists at Start, nothing is subscribed
 * or drawn. GoldForLevel is a static pass-through to the data model's level-up reward, which
 * CurrentLevelMissions uses.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel;
using UnityEngine;

public class LevelViewController : MonoBehaviour
{
    private const string LEVEL_LABEL = "LevelLabel";
    private const string EXP_LABEL = "ExperienceLabel";

    [SerializeField]
    private UILabel levelLabel;

    [SerializeField]
    private NewLevelViewController newLevelPopUp;

    [SerializeField]
    private UICheckbox[] levels;

    [SerializeField]
    private GameObject finishScreen;

    public UILabel experienceLabel;
    public UISprite fillSprite;

    public static int GoldForLevel(int level)
	{
		return DataOwnerSample.DataModel.GoldForLevelUp(level);
	}

    private void OnChangeLevelEvent(ObscuredInt newLevel)
    {
        UpdateView();
    }

    private void OnChangeEvent(ObscuredInt newValue)
    {
        UpdateView();
    }

    private void UpdateView()
    {
        // The level goes into the LEVEL_LABEL format, and current and maximum experience go into
        // the EXP_LABEL format.
        var level = Account.Level;
        var experience = Account.ExperienceCurrentLevel;
        var maxExperience = Account.ExperienceCurrentLevelMax;
        levelLabel.text = string.Format(Localization.Localize(LEVEL_LABEL), level);
        experienceLabel.text = string.Format(Localization.Localize(EXP_LABEL), experience, maxExperience);
        // The fill is experience over the level's maximum, so 250 of 1000 gives 0.25.
        fillSprite.fillAmount = (float)experience / maxExperience;
    }

    private DataModel.IAccount Account
    {
        get { return DataOwnerSample.DataModel.Account; }
    }

	void Start()
    {
		Initialize();
        // Initialize has already drawn the view, so this draws it a second time.
        if (DataOwnerSample.DataModel != null)
            UpdateView();
    }

    private void OnLocalize(Localization loc)
    {
        UpdateView();
    }

    void OnEnable()
    {
        GetNextLevelAward();
    }

    public void GetNextLevelAward()
	{
	}

	void OnDestroy()
	{
	    // Unsubscribes only while the data model still exists.
	    if (DataOwnerSample.DataModel == null) return;
		DataOwnerSample.DataModel.Account.ExperienceChangedEvent -= OnChangeEvent;
		DataOwnerSample.DataModel.Account.LevelChangedEvent -= OnChangeLevelEvent;

	}

	private void Initialize()
	{
        if (DataOwnerSample.DataModel == null)
			return;
        DataOwnerSample.DataModel.Account.ExperienceChangedEvent += OnChangeEvent;
        DataOwnerSample.DataModel.Account.LevelChangedEvent += OnChangeLevelEvent;
        UpdateView();
    }

    private void AccountOnLevelChangedEvent(int level)
    {
        GetNextLevelAward();

        UpdateView();
    }
}
