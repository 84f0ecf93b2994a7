using System;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// The global and the friends' leaderboards (ServerActions.GetGlobalScores and
    /// GetFriendsLeaderBoards).
    /// </summary>
    internal sealed class GlobalLeaderBoard : IGlobalLeaderBoard
    {
        public event Action<LeaderBoard> ChangedEvent;

        public event Action<LeaderBoard> FriendsChangedEvent;

        public void Refresh(string country)
        {
            throw new NotImplementedException();
        }

        public void RefreshFriends()
        {
            throw new NotImplementedException();
        }
    }
}
