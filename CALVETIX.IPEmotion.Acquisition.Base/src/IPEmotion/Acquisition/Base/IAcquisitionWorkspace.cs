using CALVETIX.Shared.Types;
using CALVETIX.Shared.SensorDatabase;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// The IAcquisitionWorkspace interface is to be implemented by
    /// a parent object in the derived acquisition solution.
    /// 
    /// This interface can be used to pass engine relevant  information
    /// pool information, system channel information and the SensorDatabase.
    /// </summary>
    public interface IAcquisitionWorkspace
    {
        /// <summary>
        /// Gets the sensor database that is built from the
        /// SensorDatabase.xml file.
        /// </summary>
        ISensorDatabaseWithFavorites SensorDatabase { get; }

        /// <summary>
        /// Returns the IApplicationData based object, which is the updated sensor database
        /// on project level.
        /// If a user changes information on TEDS header or footer data,
        /// the sensor database on project level gets updated every time the user changes
        /// any teds data and has selected another acquisition node or new teds.
        /// The project's sensor database is filled with the information from the device sensor database
        /// and is related to the global sensor database. The project sensor database has
        /// constant sensor refrences from the global sensor database
        /// (after the import of another device sensor database, eventually changed names will be applied).
        /// </summary>
        CALVETIX.IPEmotion.Model.IApplicationData ApplicationData { get; }

        /// <summary>
        /// Returns the object of an interface for parsing Tedsi and Storage DataInformation on projekt level
        /// </summary>
        ITedsParser TedsParser { get; }

        /// <summary>
        /// Gets information from the Channelpool for e.g. IPE Light.
        /// </summary>
        /// <param name="index">The index of the channel defintion ChannelPool in the System.Xml.XmlDocument</param>
        /// <param name="name">return name of the channel</param>
        /// <param name="content">return the content of the channel</param>
        /// <param name="description">return the description of the channel</param>
        /// <returns>true if the index was found otherwise false</returns>
        bool GetChannelPoolElement(int index, ref string name,
                                   ref string content, ref string description);
    }
}
