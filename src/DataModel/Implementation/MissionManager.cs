using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;
using DataModel.Validations;

namespace DataModel.Implementation
{
    /// <summary>
    /// The missions of the player's level from MissionParams, their progress and the level claim.
    /// The missions follow GameDatas.Level, so a level reached through experience brings its own
    /// missions and is never claimed a second time.
    /// </summary>
    internal sealed class MissionManager : IMissionManager
    {
        readonly GameDatas _datas;
        readonly GameSettings _settings;
        Mission[] _missions;

        internal MissionManager(GameDatas datas, GameSettings settings)
        {
            _datas = datas;
            _settings = settings;
            _missions = CreateMissions();
            _datas.LevelChangedEvent += OnLevelChanged;
        }

        public event Action<IMission> StatusChangedEvent;

        /// <summary>
        /// Raised when the level's missions are replaced by the next level's.
        /// </summary>
        internal event Action MissionsChangedEvent;

        public IMission[] Missions
        {
            get { return _missions; }
        }

        /// <summary>
        /// levelIndex counts from 0: index 0 gives the missions of level 1.
        /// </summary>
        public MissionData[] GetMissionDatas(int levelIndex)
        {
            return _settings.MissionParams.MissionDatas.Where(data => data.Level == levelIndex + 1).ToArray();
        }

        public void RegisterEvent(MissionCategory category, int value)
        {
            foreach (var mission in _missions.Where(mission => mission.Category == category))
                mission.RegisterEvent(value);
        }

        /// <summary>
        /// Claims the level once every mission of it is done: LevelUpValidation raises the level and
        /// pays GoldForLevelUp, and the next level's missions come in on the level change. The
        /// experience then stands at least at the new level's start.
        /// </summary>
        public void Refresh()
        {
            if (_missions.Length == 0 || _missions.Any(mission => mission.Status == MissionStatus.Active))
                return;

            RaceValidator.Validate(new LevelUpValidation(DateTime.UtcNow), _datas, _settings);
            int levelStart = _settings.GetLevelExperiencePrevSummMax(_datas.Level);
            if (_datas.Experience < levelStart)
                _datas.Experience = levelStart;
        }

        /// <summary>
        /// The gold that claiming a level pays (LevelUpValidation gives LevelUpIncomeFactor for any
        /// level).
        /// </summary>
        public int GoldForLevelUp(int level)
        {
            return (int)_settings.RaceSettings.LevelUpIncomeFactor;
        }

        Mission[] CreateMissions()
        {
            var missions = GetMissionDatas(_datas.Level - 1).Select(data => new Mission(_datas, _settings, data)).ToArray();
            foreach (var mission in missions)
                mission.StatusChangedEvent += OnMissionStatusChanged;
            return missions;
        }

        void OnMissionStatusChanged(IMission mission)
        {
            if (StatusChangedEvent != null) StatusChangedEvent(mission);
        }

        /// <summary>
        /// GameModel.Reset: the missions no longer follow the replaced datas.
        /// </summary>
        internal void Release()
        {
            _datas.LevelChangedEvent -= OnLevelChanged;
        }

        void OnLevelChanged(ObscuredInt level)
        {
            _missions = CreateMissions();
            if (MissionsChangedEvent != null) MissionsChangedEvent();
        }
    }
}
