namespace ThreadingMain.GenericTask
{
    /// <summary>
    /// A unit of work run by TaskThreading.
    /// </summary>
    public interface ITask
    {
        void Execute();
    }
}
