using System;
using System.Linq;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The global and the friends' leaderboards (ServerActions.GetGlobalScores and
    /// GetFriendsLeaderBoards). A board that could not be loaded comes as null.
    /// </summary>
    internal sealed class GlobalLeaderBoard : IGlobalLeaderBoard
    {
        private const int Count = 30;

        private readonly GameDatas _datas;

        internal GlobalLeaderBoard(GameDatas datas)
        {
            _datas = datas;
        }

        public event Action<LeaderBoard> ChangedEvent;

        public event Action<LeaderBoard> FriendsChangedEvent;

        public void Refresh(string country)
        {
            ServerActions.ServerActions.GetGlobalScores(0, Count, country, (iteration, result) =>
            {
                if (ChangedEvent != null) ChangedEvent(result.Succeed ? result.Value : null);
            });
        }

        /// <summary>
        /// The friends' board: the player's place is one after every friend with more points.
        /// </summary>
        public void RefreshFriends()
        {
            ServerActions.ServerActions.GetFriendsLeaderBoards(0, Count, (iteration, result) =>
            {
                LeaderBoard leaderBoard = null;
                if (result.Succeed)
                {
                    leaderBoard = new LeaderBoard
                    {
                        Country = string.Empty,
                        Leaders = result.Value,
                        Place = result.Value.Count(item => item.Points > _datas.Points) + 1,
                        MyInfo = _datas.ToLeaderInfo()
                    };
                }
                if (FriendsChangedEvent != null) FriendsChangedEvent(leaderBoard);
            });
        }
    }
}
