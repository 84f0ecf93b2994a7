/*
 * Exposes the player's currencies, experience, level and skill points through IAccount, backed by
 * a GameDatas and a GameSettings passed in at construction. Currency, experience and level values
 * live in GameDatas, and subscriptions to their change events are forwarded there; level
 * thresholds and banner settings are read from GameSettings. Skill points are kept in a
 * CheatToolkit key outside GameDatas. Cash and gold changes queue a forced server serialization
 * task, while experience changes do not.
 */
using System;
using DataModel.DataSpace;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataModel.Implementation
{
    internal sealed class Account : IAccount
    {
        private readonly GameDatas _gameDatas;

        private readonly GameSettings _gameSettings;

        internal Account(GameDatas gameDatas, GameSettings gameSettings)
        {
            _gameDatas = gameDatas;
            _gameSettings = gameSettings;
        }


        /// <summary>
        /// The explicit event implementations attach and detach handlers on the matching GameDatas
        /// events, so the handlers are stored there rather than in Account.
        /// </summary>
        event Action<ObscuredInt, int> IAccount.GoldChangedEvent
        {
            add { _gameDatas.GoldChangedEvent += value; }
            remove { _gameDatas.GoldChangedEvent -= value; }
        }

        event Action<ObscuredInt, int> IAccount.CashChangedEvent
        {
            add { _gameDatas.CashChangedEvent += value; }
            remove { _gameDatas.CashChangedEvent -= value; }
        }

        event Action<ObscuredInt> IAccount.ExperienceChangedEvent
        {
            add { _gameDatas.ExperienceChangedEvent += value; }
            remove { _gameDatas.ExperienceChangedEvent -= value; }
        }

        event Action<ObscuredInt> IAccount.LevelChangedEvent
        {
            add { _gameDatas.LevelChangedEvent += value; }
            remove { _gameDatas.LevelChangedEvent -= value; }
        }

        public void AddExperience(ObscuredInt experience)
        {
            // No server task is queued here, unlike in AddCash and AddGold.
            _gameDatas.Experience += experience;
        }
        
        public event Action<ObscuredInt, int> SkillPointsChanged;

        /// <summary>
        /// Kept under a fixed CheatToolkit key with default 0, so every Account instance reads and
        /// writes the same value, separate from GameDatas.
        /// </summary>
        public ObscuredInt SkillPoints
        {
             get { return CheatToolkit.GetInt("MEAccount.SkillPoints.value", 0); }
             set { CheatToolkit.SetInt("MEAccount.SkillPoints.value", value); }
        }
        
        public void AddSkillPoints(ObscuredInt skillPoints)
        {
            // The event gets the new total and the added amount, e.g. 5 points plus 3 raises (8,
            // 3); isStaticChanged is set afterwards, even with no handler attached.
            SkillPoints += skillPoints;
            if (SkillPointsChanged != null)
            {
                SkillPointsChanged(SkillPoints, skillPoints);
            }
            ServerActions.ServerActions.isStaticChanged = true;
        }

        public void AddCash(ObscuredInt cash)
        {
            _gameDatas.Cash += cash;
            // The forced flag is true here, while GameDatasFactory.Prefs.SaveGameDatas defaults it
            // to false.
            ServerActions.ServerActions.AddSerializationTask(_gameDatas, ValidationCategory.AdvertisingFuel, ThreadingMain.GenericTask.AdditionalKey.Default, true);
        }

        public void AddGold(ObscuredInt gold)
        {
            _gameDatas.Gold += gold;
            ServerActions.ServerActions.AddSerializationTask(_gameDatas, ValidationCategory.AdvertisingFuel, ThreadingMain.GenericTask.AdditionalKey.Default, true);
        }
        
        public string userName { get { return _gameDatas.userName; } set { _gameDatas.userName = value; } }

        public DateTime RegistrationDateTime { get { return _gameDatas.RegistrationDateTime; } }

        public ObscuredInt Gold { get { return _gameDatas.Gold; } }

        public ObscuredInt GoldPurchased { get { return _gameDatas.GoldPurchased; } }

        public ObscuredInt Cash { get { return _gameDatas.Cash; } }

        public ObscuredInt ExperienceCurrentLevel { get { return _gameDatas.CurrentLevelExprience; } }

        /// <summary>
        /// Each of these three maxima is looked up from the current Level on every read;
        /// ExperiencePrevLevelMax passes Level - 1.
        /// </summary>
        public ObscuredInt ExperiencePrevSummLevelMax { get { return _gameSettings.GetLevelExperiencePrevSummMax(Level); } }

        public ObscuredInt ExperienceCurrentLevelMax { get { return _gameSettings.GetLevelExperienceMax(Level); } }

        public ObscuredInt ExperiencePrevLevelMax { get { return _gameSettings.GetLevelExperienceMax(Level - 1); } }

        public ObscuredInt Experience { get { return _gameDatas.Experience; } }

        public ObscuredInt Level { get { return _gameDatas.Level; } }

        public ObscuredInt GetLevelExperience(int level)
        {
            return _gameSettings.Level2Experience(level);
        }

        public float BannerShowProbability
        {
            // Banner values are read from CommonSettings on every access.
            get { return _gameSettings.CommonSettings.BannerShowProbability; }
        }

        public int DaysBeforeShowingBanner
        {
            get { return _gameSettings.CommonSettings.DaysBeforeShowingBanner; }
        }
    }
}
