using DataModel.DataSpace;

namespace DataModel.Implementation
{
    /// <summary>
    /// Keeps the player's country, Facebook id and friends. Until Update, the info has no Facebook
    /// id and no friends.
    /// </summary>
    internal sealed class PersonalisationManager : IPersonalisationManager
    {
        private string _country;

        private PersonalisationInfo _personalisationInfo = new PersonalisationInfo { FacebookId = string.Empty, Friends = new string[0] };

        public string Country
        {
            set { _country = value; }
        }

        public PersonalisationInfo PersonalisationInfo
        {
            get { return _personalisationInfo; }
        }

        public void Update(PersonalisationInfo personalisationInfo)
        {
            _personalisationInfo = personalisationInfo;
        }
    }
}
