namespace DataModel
{
    /// <summary>
    /// A prize of an offer or reward. Params is the amount (int) for Gold, Cash and Fuel, a
    /// CarSpecification for Car and the vinyl id (byte) for Vinyl.
    /// </summary>
    public class Prize
    {
        public Prize(int id, PrizeCategory category, object @params)
        {
            Id = id;
            Category = category;
            Params = @params;
        }

        public int Id { get; private set; }

        public PrizeCategory Category { get; private set; }

        public object Params { get; private set; }
    }
}
