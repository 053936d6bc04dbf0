/*
 * Bit masks for the info element of traffic messages, combined with bitwise OR and tested with
 * AND. For example, an info value of 0x80200000 has GlobalTrigger and StatisticFrame set.
 * FrameTrigger0 to FrameTrigger5 take consecutive bits from 0x1000000 to 0x20000000.
 */
using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Content of "info" element of traffic CAN messages
    /// </summary>
    [Flags]
    public enum InfoFlags : uint
    {
        GlobalTrigger = 0x80000000,
        FrameTrigger5 = 0x20000000,
        FrameTrigger4 = 0x10000000,
        FrameTrigger3 = 0x8000000,
        FrameTrigger2 = 0x4000000,
        FrameTrigger1 = 0x2000000,
        FrameTrigger0 = 0x1000000,
        PreTrigger = 0x400000,
        PostTrigger = 0x800000,
        StatisticFrame = 0x200000,
        ManualTrigger = 0x100000,
        BusInfo = 0x80000,
        TimerTrigger1 = 0x40000,
        TimerTrigger0 = 0x20000,
        LinFrame = 0x10000
    };
}
