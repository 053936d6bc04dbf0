using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Signal-Array; Aquisition-Layer, CANdb-Realisierungs-Klasse.
    /// Unterstützt die Array-Zugriffsmethoden über <see cref="IList{ISignal}"/>.
    /// </summary>
    public class CanDbSignalArray : List<ISignal>, ISignalArray
    {
        /// <summary>
        /// Ermöglicht das Hinzufügen eines neuen Elements an die nächste freie Position
        /// des Arrays.
        /// </summary>
        /// <param name="item">Hinzuzufügendes Element</param>
        public new void Add(ISignal item)
        {
            // Duplicates are skipped by List.Contains, which runs in linear time, so filling n
            // signals costs O(n²) comparisons.
            if (!Contains(item))
                base.Add(item);
        }

        /// <summary>
        /// Ermöglicht das Hinzufügen mehrerer neuer Elemente an die nächsten freien Positionen
        /// des Arrays.
        /// </summary>
        /// <param name="collection">Elemente, welche hinzugefügt werden sollen.</param>
        public new void AddRange(IEnumerable<ISignal> collection)
        {
            // Each element goes through the filtering Add; base.AddRange would let duplicates in.
            foreach(var signal in collection)
                Add(signal);
        }
    }
}
