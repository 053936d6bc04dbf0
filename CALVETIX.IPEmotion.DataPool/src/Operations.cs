namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// The operations of one data pool; it holds the pool that it works on.
    /// </summary>
    public class Operations
    {
        private readonly DataPool dataPool;

        public Operations(DataPool dataPool)
        {
            this.dataPool = dataPool;
        }
    }
}
