using DataModel.DataSpace;
using DataModel.Implementation;
using UnityEngine;

namespace DataModel
{
    /// <summary>
    /// Builds the player's data model from a profile. fromPrefs is true when the profile was read
    /// from the prefs, false when it is a new one from the template; both are built the same way,
    /// as the caller has saved a new one already.
    /// </summary>
    public static class DataModelFactory
    {
        public static IDataModel Create(MonoBehaviour owner, GameProfile profile, bool fromPrefs)
        {
            return new GameModel(owner, profile.GameDatas, profile.GameSettings);
        }
    }
}
