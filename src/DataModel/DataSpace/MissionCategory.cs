namespace DataModel.DataSpace
{
    /// <summary>
    /// Stored as one byte in MissionData; MissionParams names it in the XML.
    /// </summary>
    public enum MissionCategory : byte
    {
        BuyCar,
        CarCollection,
        BuyColor,
        BuyVynils,
        BuyDisks,
        KnockCar,
        KnockCopov,
        KnockMirrors,
        KnockCarOnNitro,
        Combo,
        NearMiss,
        Nitro,
        PursuitLevel,
        RoadSide,
        CopovTrap,
        Bump,
        InviteFriend,
        WeekTour,
        WeekTourPlace,
    }
}
