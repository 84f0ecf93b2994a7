namespace DataModel.DataSpace
{
    /// <summary>
    /// Default is the stock rim; Disk0 and None are the same rim.
    /// </summary>
    public enum DisksId : byte
    {
        Default,
        Disk0 = Default,
        None = Default,
        Disk1,
        Disk2,
        Disk3,
        Disk4,
        Disk5,
        Disk6,
        Disk7,
        Disk8,
        Disk9,
        Disk10,
    }
}
