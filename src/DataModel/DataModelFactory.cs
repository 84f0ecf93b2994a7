using System;
using DataModel.DataSpace;
using UnityEngine;

namespace DataModel
{
    /// <summary>
    /// Builds the player's data model from a profile. fromPrefs is true when the profile was read
    /// from the prefs, false when it is a new one from the template.
    /// </summary>
    public static class DataModelFactory
    {
        public static IDataModel Create(MonoBehaviour owner, GameProfile profile, bool fromPrefs)
        {
            throw new NotImplementedException();
        }
    }
}
