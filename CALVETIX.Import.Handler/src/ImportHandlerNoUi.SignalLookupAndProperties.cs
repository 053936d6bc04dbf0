using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.LdfImporter;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Class for CALVETIX.Import without the IME GUI
    /// </summary>
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Is a protocol in the acquisition model supported, also
        /// some enumerations will be analysed since they are also
        /// supported by the IMAC.
        /// </summary>
        /// <param name="modelProtocols">Model protocol list</param>
        /// <param name="protoType">Protocol type to search for</param>
        /// <returns>The found protocol or null</returns>
        protected IProtocol FindProtocolInModel(IEnumerable<IProtocol> modelProtocols, ProtocolTypes protoType)
        {
            // The first protocol in list order that matches wins, so the order of modelProtocols
            // decides which one is used when several match. An empty list returns null without
            // reaching the default case.
            foreach (var mp in modelProtocols)
            {
                switch (protoType)
                {
                    case ProtocolTypes.CCP:
                        if (mp is ICcpProtocol)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.KWPonCAN:
                        // Only KWP protocols without a DiagnosticUnit match. The UDS cases below
                        // apply the same rule.
                        if (mp is IKwpOnCanProtocol && (mp as IKwpOnCanProtocol).DiagnosticUnit == null)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.XCPonCAN:
                        // Plain CAN is told apart from CAN FD by excluding IXcpProtocolCanFd,
                        // since a CAN FD protocol can also be an IXcpProtocolCan.
                        if (mp is IXcpProtocolCan && !(mp is IXcpProtocolCanFd))
                        {
                            return mp;
                        }
                        else if (ChangeProtocolType && mp is IXcpProtocolCanFd)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.XCPonCANFD:
                        if (mp is IXcpProtocolCanFd)
                        {
                            return mp;
                        }
                        else if (ChangeProtocolType && mp is IXcpProtocolCan)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.XCPonUDP:
                        if (mp is IXcpProtocolUdp)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.XCPonTCPfx:
                        if (mp is IXcpProtocolIxxatFlexRay)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.XCPonFlexRay:
                        if (mp is IXcpProtocolFlexRay)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.XCPonTCP:
                        // An IXCP FlexRay protocol is excluded here even if it is also an
                        // IXcpProtocolTcp, so that it is only picked up for XCPonTCPfx.
                        if (mp is IXcpProtocolTcp && !(mp is IXcpProtocolIxxatFlexRay))
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.FreeRunning:
                        if (mp is IFreeRunningProtocol)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.LIN:
                        if (mp is ILinProtocol)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.J1939:
                    // Both J1939 enumeration values map to the same protocol interface.
                    case ProtocolTypes.J1939WithDiagnostic:
                        if (mp is IJ1939Protocol)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.UDSonCANFD:
                        if (mp is IUdsProtocolCanFd && (mp as IUdsProtocolCanFd).DiagnosticUnit == null)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.UDS:
                        if (mp is IUdsProtocol && (mp as IUdsProtocol).DiagnosticUnit == null)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.UDSonEthernet:
                        if (mp is IUdsProtocolEth && (mp as IUdsProtocolEth).DiagnosticUnit == null)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.FlexRay:
                        if (mp is IFlexRayProtocol)
                        {
                            return mp;
                        }

                        break;

                    case ProtocolTypes.GMLan:
                        if (mp is IGmLanProtocol)
                        {
                            return mp;
                        }

                        break;
                    case ProtocolTypes.SomeIp:
                        if (mp is ISomeIpProtocol)
                        {
                            return mp;
                        }

                        break;
                    case ProtocolTypes.Pdu:
                        if (mp is IPduProtocol)
                        {
                            return mp;
                        }

                        break;
                    case ProtocolTypes.DltTcp:
                        if (mp is IDltProtocol)
                        {
                            return mp;
                        }

                        break;
                    case ProtocolTypes.DltUdp:
                        if (mp is IDltProtocolUdp)
                        {
                            return mp;
                        }

                        break;

                    default:
                        // Any protocol type not listed throws as soon as the list holds at least
                        // one protocol.
                        throw new NotImplementedException("Unknown protocol type in FindProtocolInModel");
                }
            }

            return null;
        }

        /// <summary>
        /// Like FindProtocolInModel, but only protocols that hold a diagnostic unit: KWPonCAN finds
        /// a KWP on CAN protocol, any other type a UDS protocol.
        /// </summary>
        private static IProtocol FindDiagnosticProtocolInModel(IEnumerable<IProtocol> modelProtocols, ProtocolTypes protoType)
        {
            foreach (var mp in modelProtocols)
            {
                if ((mp as IDiagnosticUnitContainer)?.DiagnosticUnit != null
                    && (protoType == ProtocolTypes.KWPonCAN ? mp is IKwpOnCanProtocol : mp is IUdsProtocolBase))
                {
                    return mp;
                }
            }

            return null;
        }

        /// <summary>
        /// Find a signal existing in the internal model.
        /// </summary>
        /// <param name="modelProtocols">Protocols to search for in</param>
        /// <param name="signal">Signal to find</param>
        /// <param name="oldSignalList">List of signals to search for in</param>
        /// <param name="isArraySignal">Is it an array signal?</param>
        /// <param name="syncByNameOnly">True if signals should only be synchronized by name</param>
        /// <param name="duplicateName">True if the old signal name is a duplicate</param>
        /// <returns>The found signal or null</returns>
        protected ISignal FindSignalInModel(IEnumerable<IProtocol> modelProtocols, IImportDialogSignal signal, IDictionary<string, List<ISignal>> oldSignalList, out bool isArraySignal, bool syncByNameOnly, bool duplicateName)
        {
            // isArraySignal is only set by the CCP, KWP and XCP lookups. Every other path leaves
            // it false.
            isArraySignal = false;

            var modelProtocol = FindProtocolInModel(modelProtocols, signal.ProtocolType);
            if (modelProtocol == null)
            {
                return null;
            }

            // The tests run in this order. IXcpProtocol is one branch covering every XCP
            // transport, and IUdsProtocolBase covers all UDS variants.
            if (modelProtocol is ICcpProtocol)
            {
                return FindCcpSignalInModel(signal, oldSignalList, out isArraySignal);
            }
            else if (modelProtocol is IKwpOnCanProtocol)
            {
                return FindKwpOnCanSignalInModel(signal, oldSignalList, out isArraySignal);
            }
            else if (modelProtocol is IXcpProtocol)
            {
                return FindXcpSignalInModel(signal, oldSignalList, (IXcpProtocol)modelProtocol, out isArraySignal);
            }
            else if (modelProtocol is IFreeRunningProtocol)
            {
                // syncByNameOnly and duplicateName are not passed to the CCP, KWP, XCP and GM LAN
                // lookups.
                return FindFreeRunningSignalInModel(signal, oldSignalList, syncByNameOnly, duplicateName);
            }
            else if (modelProtocol is ILinProtocol)
            {
                return FindLinSignalInModel(signal, oldSignalList, syncByNameOnly, duplicateName);
            }
            else if (modelProtocol is IJ1939Protocol)
            {
                return FindJ1939SignalInModel(signal, oldSignalList, syncByNameOnly, duplicateName);
            }
            else if (modelProtocol is IUdsProtocolBase)
            {
                return FindUdsSignalInModel(signal, oldSignalList, syncByNameOnly);
            }
            else if (modelProtocol is IFlexRayProtocol)
            {
                return FindFlexRaySignalInModel(signal, oldSignalList, syncByNameOnly, duplicateName);
            }
            else if (modelProtocol is IGmLanProtocol)
            {
                return FindGmLanSignalInModel(signal, oldSignalList);
            }
            else if (modelProtocol is ISomeIpProtocol)
            {
                return FindSomeIpSignalInModel(signal, oldSignalList, syncByNameOnly, duplicateName);
            }
            else if (modelProtocol is IPduProtocol)
            {
                return FindPduSignalInModel(signal, oldSignalList, syncByNameOnly, duplicateName);
            }
            else if (modelProtocol is IDltProtocol)
            {
                return FindDltSignalInModel(signal, oldSignalList, syncByNameOnly, duplicateName);
            }

            return null;
        }

        /// <summary>
        /// Returns all array indices to import.
        /// </summary>
        /// <param name="sync">Should synchronization be done (overwrite existing ones)</param>
        /// <param name="oldArraySignalList">Existing signals of the model</param>
        /// <param name="signal">The imported signal</param>
        /// <returns>The array indices, which should be imported</returns>
        private Dictionary<int, string> GetSignalArrayIndicesToImport(bool sync, Dictionary<string, List<IArraySignal>> oldArraySignalList, ImportedArraySignal signal)
        {
            Dictionary<int, string> list = new Dictionary<int, string>();
            List<IArraySignal> oldSignals;

            if (oldArraySignalList.TryGetValue(signal.SignalKey, out oldSignals))
            {
                // An existing signal with a single element at index 0 is being grown into an
                // array, but only when not syncing. Index 0 is kept without a CSV name, and the
                // remaining indices start at 1.
                if (!sync && oldSignals.Count == 1 && oldSignals[0].ArrayIndex == 0)
                {
                    // if the signal exists and it is not array of more than one element, make the signal array by increasing array index and renaming them
                    list.Add(0, string.Empty);

                    // ArrayIndex of the imported signal is used as the element count, so indices
                    // run from 0 to ArrayIndex-1.
                    for (int arrayIndex = 1; arrayIndex < signal.ArrayIndex; arrayIndex++)
                    {
                        // An empty CSV index list means every index is imported. Otherwise only
                        // indices named in the list are imported, and they carry the name from the
                        // list.
                        if (signal.CsvArrayIndexList.Count <= 0)
                        {
                            list.Add(arrayIndex, string.Empty);
                        }
                        else
                        {
                            if (signal.CsvArrayIndexList.ContainsKey(arrayIndex))
                            {
                                list.Add(arrayIndex, signal.CsvArrayIndexList[arrayIndex]);
                            }
                        }
                    }
                }
                else
                {
                    for (int idx = 0; idx < signal.ArrayIndex; idx++)
                    {
                        IArraySignal found = null;
                        // Multidimensional signals are matched by their generated name and all
                        // three dimension sizes. One-dimensional signals are matched by index
                        // alone.
                        if (signal.ArrayDimensionSizeY > 1 || signal.ArrayDimensionSizeZ > 1)
                        {
                            found = FindArraySignal(signal, idx, oldSignals);
                        }
                        else
                        {
                            found = oldSignals.Find(o => o.ArrayIndex == idx);
                        }

                        if (found != null)
                        {
                            list.Add(idx, string.Empty);
                        }
                        else
                        {
                            // In this branch, indices that neither exist in the model nor appear
                            // in the CSV list are skipped. With an empty CSV list, this means only
                            // the existing elements are returned.
                            if (signal.CsvArrayIndexList.ContainsKey(idx))
                            {
                                list.Add(idx, signal.CsvArrayIndexList[idx]);
                            }
                        }
                    }
                }
            }
            else
            {
                // no present array signal found
                for (int i = 0; i < signal.ArrayIndex; i++)
                {
                    if (signal.CsvArrayIndexList.Count <= 0)
                    {
                        list.Add(i, string.Empty);
                    }
                    else
                    {
                        if (signal.CsvArrayIndexList.ContainsKey(i))
                        {
                            list.Add(i, signal.CsvArrayIndexList[i]);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Finds array signal whether it is multidimensional or not
        /// </summary>
        /// <param name="signal">signal to be found</param>
        /// <param name="idx">index to be found</param>
        /// <param name="oldSignals">list of signals to search in</param>
        /// <returns>found array signal</returns>
        private IArraySignal FindArraySignal(ImportedArraySignal signal, int idx, List<IArraySignal> oldSignals)
        {
            string arraySignalNameToFind = GetArraySignalName(signal, idx, SupportsMultidimensionalArrays);

            // most likely this is already imported 1D signal with dimensions increased (in CSV first), so it has to be searched as multidimensional
            var found = oldSignals.FindAll(o => o is IMultidimensionalArraySignal).Find(o => o.Name.Equals(arraySignalNameToFind) && ((IMultidimensionalArraySignal)o).ArrayDimensionSizeX == signal.ArrayDimensionSizeX && ((IMultidimensionalArraySignal)o).ArrayDimensionSizeY == signal.ArrayDimensionSizeY && ((IMultidimensionalArraySignal)o).ArrayDimensionSizeZ == signal.ArrayDimensionSizeZ);
            if (found != null)
            {
                return found;
            }

            // search also for the array signal in old array format with size 1 (it is now imported as multidimensional)
            return oldSignals.Find(o => o.ArrayIndex == idx);
        }

        /// <summary>
        /// Gets display identifier for signal based on their array index and on whether they support multidimensional idecies.
        /// </summary>
        /// <param name="importedSignal">signal to get identifier of</param>
        /// <param name="arrayIndex">index within the array signal</param>
        /// <param name="supportsMultidimensionalArrays">do they support multidimensional arrays</param>
        /// <returns>resulting display identifier</returns>
        internal static string GetDisplayIdentifier(ImportedArraySignal importedSignal, int arrayIndex, bool supportsMultidimensionalArrays)
        {
            // A negative arrayIndex marks a non-array signal, which uses the plain name or display
            // identifier.
            if (arrayIndex >= 0)
            {
                return string.IsNullOrEmpty(importedSignal.DisplayIdentifier) ? GetArraySignalName(importedSignal, arrayIndex, supportsMultidimensionalArrays) : GetArraySignalDisplayIdentifier(importedSignal, arrayIndex, supportsMultidimensionalArrays);
            }
            else
            {
                return string.IsNullOrEmpty(importedSignal.DisplayIdentifier) ? importedSignal.Name : importedSignal.DisplayIdentifier;
            }
        }

        /// <summary>
        /// Gets the display identifier for array signal.
        /// </summary>
        /// <param name="signal">signal to get identifier of</param>
        /// <param name="idx">index within the signal</param>
        /// <param name="supportsMultidimensionalArrays">are multidimensional signal supported, if they are the multidimensional identifier is returned</param>
        /// <returns>the resulting signal display identifier</returns>
        private static string GetArraySignalDisplayIdentifier(ImportedArraySignal signal, int idx, bool supportsMultidimensionalArrays)
        {
            // Without multidimensional support the suffix is always one bracket, for example
            // "Id[5]", even for 2D or 3D signals.
            return supportsMultidimensionalArrays ? string.Concat(signal.DisplayIdentifier, GetMultidimensionalArrayIndexPart(signal, idx)) : string.Concat(signal.DisplayIdentifier, "[", idx, "]");
        }

        /// <summary>
        /// Gets the array signal name based on index and base signal name.
        /// </summary>
        /// <param name="signal">signal to get name of</param>
        /// <param name="idx">signal index</param>
        /// <param name="supportsMultidimensionalArrays">already existing signal with format taking in account multidimensional signals</param>
        /// <returns>resulting multidimensional signal name</returns>
        private static string GetArraySignalName(ImportedArraySignal signal, int idx, bool supportsMultidimensionalArrays)
        {
            // The name is built from SignalKey, not Name, so every element shares the key as its
            // prefix.
            return supportsMultidimensionalArrays ? GetMultidimensionalArraySignalName(signal, idx) : string.Concat(signal.SignalKey, '[', idx, ']');
        }

        /// <summary>
        /// Gets the multidimensional array signal name.
        /// </summary>
        /// <param name="signal">signal to get name of</param>
        /// <param name="idx">index within te signal</param>
        /// <returns>resulting multidimensional signal name</returns>
        public static string GetMultidimensionalArraySignalName(ImportedArraySignal signal, int idx)
        {
            return string.Concat(signal.SignalKey, GetMultidimensionalArrayIndexPart(signal, idx));
        }

        /// <summary>
        /// Get index part of multidimensional signal name
        /// </summary>
        /// <param name="signal">signal to get index of</param>
        /// <param name="idx">index within the signal</param>
        /// <returns>resulting index part</returns>
        private static string GetMultidimensionalArrayIndexPart(ImportedArraySignal signal, int idx)
        {
            int x, y;

            // A dimension size below 2, including 0, counts as absent. Only Y and Z are tested, so
            // a signal with Y<2 and Z<2 always gets a single flat "[idx]" part, whatever X is.
            if (signal.ArrayDimensionSizeZ < 2)
            {
                if (signal.ArrayDimensionSizeY < 2)
                {
                    // not multi dimensional
                    return "[" + idx + "]";
                }

                GetXandYIndex(signal, idx, out x, out y);

                return "[" + x + "][" + y + "]";
            }

            // 3D
            int z = idx / (signal.ArrayDimensionSizeX * signal.ArrayDimensionSizeY);
            // Worked 3D example with X=2, Y=3, Z=4 and idx=13: one XY plane holds 2*3=6 elements,
            // so z=13/6=2. The remainder 13%6=1 is then split into x and y, giving "[0][1][2]" in
            // row-major order. Z always comes out as the last bracket.
            int idxRest = idx % (signal.ArrayDimensionSizeX * signal.ArrayDimensionSizeY);
            GetXandYIndex(signal, idxRest, out x, out y);

            return "[" + x + "][" + y + "][" + z + "]";
        }

        /// <summary>
        /// Get X and Y signal indices for given array index and array layout mode.
        /// </summary>
        /// <param name="signal">signal to get indices of</param>
        /// <param name="idx">index within the signal</param>
        /// <param name="xDim">X index</param>
        /// <param name="yDim">Y index</param>
        private static void GetXandYIndex(ImportedArraySignal signal, int idx, out int xDim, out int yDim)
        {
            if (signal.ArrayLayoutMode == IndexMode.RowDir)
            {
                // Row-major order keeps elements of one row next to each other, so y runs fastest.
                // With X=3, Y=4 and idx=7, y=7%4=3 and x=7/4=1, giving "[1][3]". Both divisions
                // need ArrayDimensionSizeY to be non-zero, which callers ensure by only taking
                // this path when Y is 2 or more.
                yDim = idx % signal.ArrayDimensionSizeY;
                xDim = idx / signal.ArrayDimensionSizeY;
            }
            else
            {
                // Column-major order makes x run fastest. With X=3 and idx=7, y=7/3=2 and x=7%3=1,
                // giving "[1][2]". The same flat index therefore names a different element than it
                // does in row-major order.
                yDim = idx / signal.ArrayDimensionSizeX;
                xDim = idx % signal.ArrayDimensionSizeX;
            }
        }

        /// <summary>
        /// Transfer imported signal properties to existing array model signal.
        /// </summary>
        /// <param name="destSignal">signal to write to</param>
        /// <param name="arrayIndex">index within the signal</param>
        /// <param name="importedSignal">signal to read from</param>
        private void TransferArraySignalProperties(IImportedSignal destSignal, int arrayIndex, ImportedArraySignal importedSignal)
        {
            IArraySignal arraySignal = destSignal as IArraySignal;
            IMultidimensionalArraySignal multiSignal = destSignal as IMultidimensionalArraySignal;
            if (arraySignal != null)
            {
                arraySignal.ArrayIndex = arrayIndex;

                if (multiSignal != null)
                {
                    multiSignal.ArrayLayoutMode = importedSignal.ArrayLayoutMode;
                }
            }

            // The element is renamed only when its name differs from the imported name, starts
            // with the signal key and multidimensional names are supported. If setting the name
            // throws, a warning is raised and the transfer goes on.
            if (!destSignal.Name.Equals(importedSignal.Name) && destSignal.Name.StartsWith(importedSignal.SignalKey) && SupportsMultidimensionalArrays)
            {
                try
                {
                    destSignal.Name = GetArraySignalName(importedSignal, arrayIndex, SupportsMultidimensionalArrays);
                }
                catch (Exception ex)
                {
                    string message = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, importedSignal.Name, destSignal.Name, ex.Message);
                    FireErrorMessage(message, MessageType.Warning, false);
                }
            }

            if (multiSignal != null)
            {
                multiSignal.ArrayDimensionSizeX = importedSignal.ArrayDimensionSizeX;
                multiSignal.ArrayDimensionSizeY = importedSignal.ArrayDimensionSizeY;
                multiSignal.ArrayDimensionSizeZ = importedSignal.ArrayDimensionSizeZ;
            }

            // The display identifier is always recomputed, whether or not the rename above
            // happened.
            destSignal.DisplayIdentifier = GetDisplayIdentifier(importedSignal, arrayIndex, SupportsMultidimensionalArrays);
        }

        /// <summary>
        /// Transfer float signal physical and display ranges.
        /// </summary>
        /// <param name="importedSignal">imported signal to read from</param>
        /// <param name="destSignal">signal model to write to</param>
        private void TransferFloatDisplayRange(IImportedSignal importedSignal, ISignal destSignal)
        {
            double importedScalingFactor;
            double importedScalingOffset;

            // taken from previous code, it differs from grid display min/max values increasing..
            double minFloat = destSignal.DataType == DataType.FLOAT32 ? float.MinValue : double.MinValue;
            double maxFloat = destSignal.DataType == DataType.FLOAT32 ? float.MaxValue : double.MaxValue;
            double physMin = importedSignal.PhysMin;
            double physMax = importedSignal.PhysMax;

            // float signals that are invariant (nan, ...) may need clamping
            switch (destSignal.DataType)
            {
                case DataType.FLOAT32:
                    // NaN or infinite bounds are replaced by the finite limit of the type, so
                    // later comparisons and clamps stay defined.
                    if (double.IsNaN(importedSignal.PhysMin) || double.IsInfinity(importedSignal.PhysMin))
                    {
                        physMin = float.MinValue;
                    }

                    if (double.IsNaN(importedSignal.PhysMax) || double.IsInfinity(importedSignal.PhysMax))
                    {
                        physMax = float.MaxValue;
                    }

                    break;

                case DataType.FLOAT64:
                default:
                    if (double.IsNaN(importedSignal.PhysMin) || double.IsInfinity(importedSignal.PhysMin))
                    {
                        physMin = double.MinValue;
                    }

                    if (double.IsNaN(importedSignal.PhysMax) || double.IsInfinity(importedSignal.PhysMax))
                    {
                        physMax = double.MaxValue;
                    }

                    break;
            }

            var impFOScaling = importedSignal.OptScaling as IFactorOffsetScaling;
            importedScalingFactor = (impFOScaling != null) ? impFOScaling.Factor : 1.0;
            importedScalingOffset = (impFOScaling != null) ? impFOScaling.Offset : 0.0;
            if (importedScalingFactor == 0.0)
            {
                // avoid division by zero
                importedScalingFactor = 1.0;
                importedScalingOffset = 0.0;
            }

            // An empty physical range cannot be set. After a warning, the full range of the type
            // is used instead.
            if (physMin == physMax)
            {
                string message = string.Format(Resources.WARNING_UNABLE_TO_SET_PHYSICAL_RANGE, importedSignal.Name, physMin, physMax, importedSignal.Unit);
                FireErrorMessage(message, MessageType.Warning, true);

                physMin = minFloat;
                physMax = maxFloat;
            }

            try
            {
                // set default first and than adapt it to imported one
                destSignal.SetPhysicalRange(minFloat, maxFloat);
            }
            catch (ParameterValueInvalidException)
            {
                string message = string.Format(Resources.WARNING_UNABLE_TO_SET_PHYSICAL_RANGE, importedSignal.Name, minFloat, maxFloat, importedSignal.Unit);
                FireErrorMessage(message, MessageType.Warning, false);
            }

            try
            {
                // truncate the range to the valid range of values
                double displayMinValue = Math.Min(Math.Max(physMin, minFloat), maxFloat);
                double displayMaxValue = Math.Max(Math.Min(physMax, maxFloat), minFloat);
                if (displayMinValue == displayMaxValue)
                {
                    displayMinValue = minFloat;
                    displayMaxValue = maxFloat;
                }

                // A display range is only set when it is narrower than the full range of the type.
                // Otherwise the default from SetPhysicalRange stays.
                if (displayMinValue != minFloat || displayMaxValue != maxFloat)
                {
                    destSignal.SetDisplayRange(displayMinValue, displayMaxValue);
                }
            }
            catch
            {
                // use base default, do not set range
            }

            // Missing scaling is created, and factor and offset are always overwritten with the
            // imported values, or 1 and 0 when there are none.
            var scaling = destSignal.OptScaling as IFactorOffsetScaling;
            if (scaling == null)
            {
                scaling = Factory.CreateFactorOffsetScaling();
                destSignal.OptScaling = scaling;
            }

            scaling.Factor = importedScalingFactor;
            scaling.Offset = importedScalingOffset;
        }

        /// <summary>
        /// Transfer external display properties from imported signals to model signals
        /// </summary>
        /// <param name="importedSignal">imported signal to read from</param>
        /// <param name="destSignal">signal model to write to</param>
        private void TransferSignalPropertiesToModel(IImportedSignal importedSignal, ISignal destSignal)
        {
            // The base properties, including DataType, BitCount and IsSigned, are copied first
            // because the switch and the range calculation below read them from destSignal.
            TransferSignalBasePropertiesToModel(importedSignal, destSignal);

            var discriminer = destSignal as IImportedSignal;
            if (discriminer != null)
            {
                // assign special compu method to the imported signal
                discriminer.CompuMethod = importedSignal.CompuMethod;
                // InitialValue is copied only when UseInitialValue is set. Otherwise the previous
                // initial value stays.
                discriminer.UseInitialValue = importedSignal.UseInitialValue;
                if (importedSignal.UseInitialValue)
                {
                    discriminer.InitialValue = importedSignal.InitialValue;
                }
            }

            // When this returns true, the range and factor/offset handling below is skipped
            // entirely.
            if (TransferScalingToModel(importedSignal, destSignal))
            {
                return;
            }

            switch (destSignal.DataType)
            {
                case DataType.BIT:
                case DataType.INT8:
                case DataType.U_INT8:
                case DataType.INT16:
                case DataType.U_INT16:
                case DataType.INT32:
                case DataType.U_INT32:
                case DataType.INT64:
                case DataType.U_INT64:
                // Every data type not listed in the float cases, including unknown ones, takes the
                // integer path.
                default:
                {
                    double destPhysMin = importedSignal.PhysMin;
                    double destPhysMax = importedSignal.PhysMax;

                    // if normal dislay range check if better encoding range is possible
                    double displayMin = Math.Pow(2, destSignal.BitCount - (destSignal.IsSigned ? 1 : 0));
                    double physMinRange = destSignal.IsSigned ? -displayMin : 0;
                    double physMaxRange = displayMin - 1.0;

                    var originalScaling = importedSignal.OptScaling as IFactorOffsetScaling;
                    double origFactor = (originalScaling != null) ? originalScaling.Factor : 1.0;
                    double origOffset = (originalScaling != null) ? originalScaling.Offset : 0.0;

                    var currentScaling = destSignal.OptScaling as IFactorOffsetScaling;
                    double currentFactor = (currentScaling != null) ? currentScaling.Factor : 1.0;
                    double currentOffset = (currentScaling != null) ? currentScaling.Offset : 0.0;

                    // A zero factor would make the scaling unusable, and an empty physical range
                    // gives nothing to set. Either case raises a warning and falls back to factor
                    // 1 with offset 0, or to the raw bit range, before continuing.
                    if (destPhysMin == destPhysMax || origFactor == 0.0)
                    {
                        string message = string.Format(Resources.WARNING_UNABLE_TO_SET_PHYSICAL_RANGE, importedSignal.Name, destPhysMin, destPhysMax, importedSignal.Unit);
                        FireErrorMessage(message, MessageType.Warning, true);

                        // take default scaling
                        if (origFactor == 0.0)
                        {
                            origFactor = 1.0;
                            origOffset = 0.0;
                        }

                        if (destPhysMin == destPhysMax)
                        {
                            destPhysMin = physMinRange;
                            destPhysMax = physMaxRange;
                        }
                    }

                    // These lines map the raw bit range through the imported factor and offset.
                    // With unsigned 8 bit, factor 0.1 and offset 0, the inner range is 0..25.5.
                    double innerMinPhysRange = origFactor * physMinRange + origOffset;
                    double innerMaxPhysRange = origFactor * physMaxRange + origOffset;
                    double deltaPhysMinRange = Math.Abs(destPhysMin - innerMinPhysRange);
                    double deltaPhysMaxRange = Math.Abs(destPhysMax - innerMaxPhysRange);

                    // more than 1% deviation between physical and bit signal range
                    double relMinDev = deltaPhysMinRange != 0 ? deltaPhysMinRange / Math.Max(Math.Abs(innerMinPhysRange), Math.Abs(destPhysMin)) : 0;
                    double relMaxDev = deltaPhysMaxRange != 0 ? deltaPhysMaxRange / Math.Max(Math.Abs(innerMaxPhysRange), Math.Abs(destPhysMax)) : 0;

                    // The physical range is set only when it differs by more than 1% from what
                    // factor and offset already imply from the bit width. Smaller differences
                    // leave the range implied by the encoding.
                    if (relMinDev > 0.01 || relMaxDev > 0.01)
                    {
                        // set set physical range first
                        try
                        {
                            destSignal.SetPhysicalRange(destPhysMin, destPhysMax);
                        }
                        catch (ParameterValueInvalidException)
                        {
                            string message = string.Format(Resources.WARNING_UNABLE_TO_SET_PHYSICAL_RANGE, importedSignal.Name, destPhysMin, destPhysMax, importedSignal.Unit);
                            FireErrorMessage(message, MessageType.Warning, false);
                        }

                        // CompuMethod is assigned again after the physical range has been set.
                        if (discriminer != null)
                        {
                            discriminer.CompuMethod = importedSignal.CompuMethod;
                        }
                    }

                    // try to avoid destroying of valid model range
                    try
                    {
                        if (destPhysMin != destPhysMax)
                        {
                            // truncate the range to the valid range of values
                            var innerPhysMin = origFactor * physMinRange + origOffset;
                            var innerPhysMax = origFactor * physMaxRange + origOffset;
                            // The display range is clamped into the range the encoding can
                            // represent. If clamping collapses it to a single value, no display
                            // range is set. Exceptions are swallowed so that an existing valid
                            // model range survives.
                            double displayMinValue = Math.Min(Math.Max(destPhysMin, innerPhysMin), innerPhysMax);
                            double displayMaxValue = Math.Max(Math.Min(destPhysMax, innerPhysMax), innerPhysMin);
                            if (displayMinValue != displayMaxValue)
                            {
                                destSignal.SetDisplayRange(displayMinValue, displayMaxValue);
                            }
                        }
                    }
                    catch
                    {
                        // use base default, do not set range
                    }

                    // Missing scaling is created. Factor and offset are always replaced by the
                    // imported ones, or by the fallbacks chosen above.
                    if (currentScaling == null)
                    {
                        currentScaling = Factory.CreateFactorOffsetScaling();
                        destSignal.OptScaling = currentScaling;
                    }

                    currentScaling.Factor = origFactor;
                    currentScaling.Offset = origOffset;

                    break;
                }

                case DataType.FLOAT32:
                case DataType.FLOAT64:
                case DataType.TEXT:
                    TransferFloatDisplayRange(importedSignal, destSignal);

                    break;
            }
        }

        /// <summary>
        /// Transfer structure display attributes (e.g. signal format, significant digit count).
        /// </summary>
        /// <param name="importedSignal">imported signal to take attributes from</param>
        /// <param name="destSignal">signal model destination</param>
        private void TransferSignalBasePropertiesToModel(IImportedSignal importedSignal, ISignal destSignal)
        {
            destSignal.BitCount = importedSignal.BitCount;
            destSignal.BitMask = importedSignal.BitMask;
            destSignal.ByteOrder = importedSignal.ByteOrder;
            destSignal.Comment = importedSignal.Comment;
            destSignal.DataType = importedSignal.DataType;
            destSignal.IsSigned = importedSignal.IsSigned;
            destSignal.StartBit = importedSignal.StartBit;
            destSignal.Unit = importedSignal.Unit;

            // A negative digit count leaves the existing setting unchanged.
            if (importedSignal.DigitsAfterDecimalPoint >= 0)
            {
                destSignal.DigitsAfterDecimalPoint = importedSignal.DigitsAfterDecimalPoint;
            }

            // The direction changes only when the protocol supports outputs and the imported
            // signal is not a measurement. A signal whose parent is a DAQ list is always made an
            // output.
            if (protocolSupportsOutputMeasurements && importedSignal.DataDirection != DataDirection.INPUT)
            {
                if (importedSignal.Parent is IDaqList)
                {
                    destSignal.DataDirection = DataDirection.OUTPUT;
                }
                else
                {
                    destSignal.DataDirection = importedSignal.DataDirection;
                }
            }
        }
    }
}
