namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Describes the structure of the data presents in the MatrixDataBlock The default structure is XYYYYY.
    /// But some block can have other layout.
    /// </summary>
    public enum DataViewType
    {
        /// <summary>
        /// One x component is shared by a set of y components. E.g. [x,y1,y2,y3][x,y1,y2,y3][x,y1,y2,y3]
        /// </summary>
        MatricesWithSharedXComponent
    }
}
