using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Represents a data group for time data objects
    /// Key Features / Aggregations :
    ///     1 - Time Component View holder
    /// </summary>
    public sealed class DataGroupTime : DataGroup
    {
        /// <summary>
        /// Current component view for the data group.
        /// 
        /// Note:
        ///     If <c>refresh</c> is not set then old component view will be returned.
        /// </summary>
        /// 
        /// <remarks>Not guaranteed to be thread-safe.</remarks>
        /// 
        /// <param name="refresh">
        ///     Whether old view shall be refreshed.
        ///     
        ///     Note :
        ///         Each invocation with <c>refresh</c> set causes a new SharedTimeComponentView to be created.
        /// </param>
        /// 
        /// <returns>An IDataObjectCollection representing the component view.</returns>
        /// 
        /// <seealso cref="DataGroup" />
        public override IDataObjectCollection GetSharedTimeComponentView(bool refresh)
        {
            // The old view is disposed before it is dropped, so a refresh does not leave its
            // resources behind.
            if (sharedTimeComponentView != null)
            {
                if (refresh)
                {
                    sharedTimeComponentView.Dispose();
                    sharedTimeComponentView = null;
                }
            }

            return sharedTimeComponentView ??
                   (sharedTimeComponentView = new SharedTimeComponentView(this));
        }
    }
}
