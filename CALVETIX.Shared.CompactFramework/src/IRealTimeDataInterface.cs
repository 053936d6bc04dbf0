/*
 * Contract for adding X/Y points with a string value, and clearing them.
 */
namespace CALVETIX.Shared.CompactFramework
{
    using System;

    public interface IRealTimeDataInterface
    {
        void AddDataPoint(double fX, double fY, String strValue);
        void Clear();
    }
}
