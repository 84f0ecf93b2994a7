using System;
using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// The global and the friends' leaderboards.
    /// </summary>
    public interface IGlobalLeaderBoard
    {
        event Action<LeaderBoard> ChangedEvent;

        event Action<LeaderBoard> FriendsChangedEvent;

        void Refresh(string country);

        void RefreshFriends();
    }
}
