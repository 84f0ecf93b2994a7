using DataModel.DataSpace;

namespace DataModel
{
    /// <summary>
    /// The player's country and social data (Facebook id and friends).
    /// </summary>
    public interface IPersonalisationManager
    {
        string Country { set; }

        PersonalisationInfo PersonalisationInfo { get; }

        void Update(PersonalisationInfo personalisationInfo);
    }
}
