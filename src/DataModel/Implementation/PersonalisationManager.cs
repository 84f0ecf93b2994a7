using System;
using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Keeps the player's country, Facebook id and friends.
    /// </summary>
    internal sealed class PersonalisationManager : IPersonalisationManager
    {
        public string Country
        {
            set { throw new NotImplementedException(); }
        }

        public PersonalisationInfo PersonalisationInfo
        {
            get { throw new NotImplementedException(); }
        }

        public void Update(PersonalisationInfo personalisationInfo)
        {
            throw new NotImplementedException();
        }
    }
}
