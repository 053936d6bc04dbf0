namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// All scaling settings of a channel.
    /// </summary>
    public interface IScalableChannelSettings : IScalingSettings, IFreeScalingSettings, IChannelLinearization, IChannelVerbalTable
    {

    }
}
