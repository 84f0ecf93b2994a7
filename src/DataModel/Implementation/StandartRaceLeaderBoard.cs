using System;
using System.Collections.Generic;
using System.Linq;
using DataModel.DataSpace;
using DataModel.Validations;

namespace DataModel.Implementation
{
    /// <summary>
    /// The weekly tops of the standard race (ServerActions.RefreshStandartRaceTop). Each read of a
    /// map asks for its board again and answers from the last one loaded.
    /// </summary>
    internal sealed class StandartRaceLeaderBoard : IStandartRaceLeaderBoard
    {
        private const int Count = 30;

        private readonly GameDatas _datas;

        private readonly GameSettings _settings;

        private readonly Dictionary<MapId, WeeklyLeaderBoard> _boards = new Dictionary<MapId, WeeklyLeaderBoard>();

        internal StandartRaceLeaderBoard(GameDatas datas, GameSettings settings)
        {
            _datas = datas;
            _settings = settings;
        }

        public event Action<MapPrize> WeekFinishedEvent;

        public IEnumerable<BestRaceResult> FriendsTop(MapId mapId)
        {
            var board = GetBoard(mapId);
            if (board == null || board.Results == null)
            {
                return Enumerable.Empty<BestRaceResult>();
            }
            return board.Results.Select(item => new BestRaceResult { MapId = mapId, FacebookId = item.FacebookId, Points = item.Points });
        }

        public int PrizeFund(MapId mapId)
        {
            var board = GetBoard(mapId);
            return board != null ? GetFund(board.Results, board.PersonPoints) : 0;
        }

        public int GetMyBestResult(MapId mapId)
        {
            var board = GetBoard(mapId);
            return board != null ? board.PersonPoints : 0;
        }

        /// <summary>
        /// The fund of a week: the cash of all its points (points / 10, as a race result pays).
        /// </summary>
        private static int GetFund(WeeklyResult[] results, int personPoints)
        {
            return ((results != null ? results.Sum(item => item.Points) : 0) + personPoints) / 10;
        }

        private WeeklyLeaderBoard GetBoard(MapId mapId)
        {
            ServerActions.ServerActions.RefreshStandartRaceTop(mapId, Count, OnLoaded);
            WeeklyLeaderBoard board;
            _boards.TryGetValue(mapId, out board);
            return board;
        }

        /// <summary>
        /// A board whose week ends later than the one kept means that week is over: a player who
        /// raced in it takes fund / place (TakeLeaderPrizeValidation) and WeekFinishedEvent tells it.
        /// </summary>
        private void OnLoaded(Result<WeeklyLeaderBoard> result)
        {
            if (result.Failed)
            {
                return;
            }

            var board = result.Value;
            WeeklyLeaderBoard old;
            if (_boards.TryGetValue(board.MapId, out old) && old.FinishDateTime != 0
                && board.FinishDateTime > old.FinishDateTime && board.LastPersonPoints > 0)
            {
                var lastResults = board.LastResults ?? new WeeklyResult[0];
                int place = lastResults.Count(item => item.Points > board.LastPersonPoints) + 1;
                var prize = new MapPrize
                {
                    MapId = board.MapId,
                    Prize = GetFund(lastResults, board.LastPersonPoints) / place,
                    Place = place
                };
                RaceValidator.Validate(new TakeLeaderPrizeValidation
                {
                    DateTime = DateTime.UtcNow,
                    MapId = prize.MapId,
                    Prize = prize.Prize,
                    WeekDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(old.FinishDateTime)
                }, _datas, _settings);
                if (WeekFinishedEvent != null) WeekFinishedEvent(prize);
            }
            _boards[board.MapId] = board;
        }
    }
}
