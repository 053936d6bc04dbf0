using System.Collections;
using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// FlexRay signal: an imported signal that can be multiplexed, filtered and placed in several
    /// cycles.
    /// </summary>
    public interface IFlexRaySignal : IImportedSignal, IImportedMultiplexedSignal
    {
        /// <summary>
        /// Bit position of the update bit for this signal, kept apart from the StartBit of its
        /// value.
        /// </summary>
        int UpdateBitPosition { 
            get; 
            set; 
        }

        /// <summary>
        /// if Condition, e.g.: (0.0<C<8.0)
        /// values are: SignalType default send conditions, empty send conditions, defined send conditions
        /// </summary>
        string SendConditions { 
            // Three cases apply: the signal type's default conditions, an empty condition, or an
            // explicit condition such as (0.0<C<8.0).
            get; 
            set; 
        }

        void AddDataFilter(IDataFilter dataFilter);
        void RemoveDataFilter(IDataFilter dataFilter);

        /// <summary>
        /// Filter Collection
        /// </summary>
        IGenericParamObjectCollection<IDataFilter> DataFilters { get; }

        /// <summary>
        /// A list of available multi cycle settings, list can contain zero or more entries
        /// </summary>
        IList<IFlexRaySignalMultiCycle> MultiCycleList { get; }

        /// <summary>
        /// Add a new multi cycle entry
        /// </summary>
        /// <param name="cycle">The multi cycle settings</param>
        void AddCycle(IFlexRaySignalMultiCycle cycle);

        /// <summary>
        /// Remove a multi cycle entry
        /// </summary>
        /// <param name="cycle">The multi cycle settings</param>
        void RemoveCycle(IFlexRaySignalMultiCycle cycle);
    }
}
