namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Column positions of the fields of one recorded traffic message.
    /// </summary>
    public enum MsgVectorIndex
    {
        IndexTime = 0,
        IndexInfo = 1,
        IndexMessageId = 2,
        IndexInterfaceNo = 3,
        IndexState = 4,
        IndexDataLength = 5,
        /// <summary>
        /// IndexData0 to IndexData7 hold up to eight data bytes; IndexDataLength says how many are valid.
        /// </summary>
        IndexData0 = 6,
        IndexData1 = 7,
        IndexData2 = 8,
        IndexData3 = 9,
        IndexData4 = 10,
        IndexData5 = 11,
        IndexData6 = 12,
        IndexData7 = 13
    };

}
