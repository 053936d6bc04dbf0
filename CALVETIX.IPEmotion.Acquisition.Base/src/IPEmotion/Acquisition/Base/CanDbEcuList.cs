using Shat = CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;
using Shat2 = CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Liste von ECUs; CanDB-Datenstruktur
    /// </summary>
    public class CanDbEcuList: CanDbObject, IEcuList
    {
        /// <summary>
        /// Fügt ein ECU-Objekt zu der Liste hinzu
        /// </summary>
        /// <param name="ecuToAdd">ECU-Objekt das hinzuzufügen ist</param>
        public void AddEcu(IEcu ecuToAdd)
        {
            // The ECU becomes a child of this list, so GetSignalList on the list also reaches the
            // signals below each added ECU.
            AddChild(ecuToAdd);
        }

        /// <summary>
        /// Entfernt ein ECU-Objekt aus der Liste
        /// </summary>
        /// <param name="ecuToRemove">ECU-Objekt das zu entfernen ist</param>
        public void RemoveEcu(IEcu ecuToRemove)
        {
            // Removing the child also drops that ECU's signals from later GetSignalList results on
            // this list.
            RemoveChild(ecuToRemove);
        }
    }
}
