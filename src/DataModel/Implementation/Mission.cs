using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DataModel.DataSpace;
using DataModel.Purchases;
using DataModel.Validations;
using ThreadingMain;

namespace DataModel.Implementation
{
    /// <summary>
    /// One mission of the level over its MissionData. Its id in GameDatas.Missions marks it done;
    /// its progress is kept in the obscured prefs.
    /// </summary>
    internal sealed class Mission : IMission
    {
        readonly GameDatas _datas;
        readonly GameSettings _settings;
        readonly MissionData _data;
        MissionStatus _status;

        internal Mission(GameDatas datas, GameSettings settings, MissionData data)
        {
            _datas = datas;
            _settings = settings;
            _data = data;
            _status = datas.Missions.Contains(data.Id) ? MissionStatus.Completed : MissionStatus.Active;
        }

        public event Action<IMission> StatusChangedEvent;

        public string Text
        {
            get { return string.Format(Localization.Localize(LocalizationKey), Requirement, Progress); }
        }

        public string LocalizationKey
        {
            get { return _data.LocalizationKey; }
        }

        public int Requirement
        {
            get { return _data.Requirement; }
        }

        public int Progress
        {
            get { return CheatToolkit.GetInt(ProgressKey, 0); }
        }

        public MissionStatus Status
        {
            get { return _status; }
        }

        public ObscuredInt MissionCost
        {
            get { return _data.Cost; }
        }

        /// <summary>
        /// The missions give nothing of their own: the level claim (MissionManager.Refresh) pays.
        /// </summary>
        public MissionReward[] Rewards
        {
            get { return null; }
        }

        public PurchaseResult Purchase()
        {
            if (_status != MissionStatus.Active)
                return PurchaseResult.AlreadyPurchased;

            var result = RaceValidator.Validate(new MissionPurchase(_data.Id, DateTime.UtcNow), _datas, _settings);
            if (result == PurchaseResult.Success)
                Complete(MissionStatus.Purchased);
            return result;
        }

        internal MissionCategory Category
        {
            get { return _data.Category; }
        }

        string ProgressKey
        {
            get { return "MissionManager.Mission" + _data.Id + ".Progress"; }
        }

        /// <summary>
        /// Counts (knocks, purchases, nitro seconds) add up; CarCollection, Combo, PursuitLevel,
        /// RoadSide and Bump come as a total, of which the best is kept; WeekTourPlace is a place,
        /// where 1 is best and any place up to the requirement does it.
        /// </summary>
        internal void RegisterEvent(int value)
        {
            if (_status != MissionStatus.Active)
                return;

            var progress = Progress;
            switch (_data.Category)
            {
                case MissionCategory.CarCollection:
                case MissionCategory.Combo:
                case MissionCategory.PursuitLevel:
                case MissionCategory.RoadSide:
                case MissionCategory.Bump:
                    progress = Math.Max(progress, value);
                    break;
                case MissionCategory.WeekTourPlace:
                    if (value > 0 && (progress == 0 || value < progress))
                        progress = value;
                    break;
                default:
                    progress += value;
                    break;
            }
            CheatToolkit.SetInt(ProgressKey, progress);

            var done = _data.Category == MissionCategory.WeekTourPlace
                ? progress > 0 && progress <= _data.Requirement
                : progress >= _data.Requirement;
            if (done)
                Complete(MissionStatus.Completed);
        }

        void Complete(MissionStatus status)
        {
            RaceValidator.Validate(new MissionCompleteValidation(_data.Id, DateTime.UtcNow), _datas, _settings);
            ServerActions.ServerActions.AddSerializationTask(_datas, ValidationCategory.AdvertisingFuel, GenericTask.AdditionalKey.Default, false);
            _status = status;
            if (StatusChangedEvent != null) StatusChangedEvent(this);
        }
    }
}
