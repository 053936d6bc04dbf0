/*
 * Copies diagnostic job responses from imported data into the acquisition model, and narrows the
 * set of protocols an imported file may add. The response transfers reuse a model parameter or
 * message whose key matches, or else create one through Factory. The sync flag forces properties
 * to be rewritten on reused items, while newly created items are always written. Failures on
 * single properties are reported as warnings through FireErrorMessage, and the import goes on.
 * CheckForValidProtocols filters a protocol bit set in stages and throws ApplicationException
 * whenever a stage leaves no bit set. The two static helpers check whether a plug-in's supported
 * data types can hold a signal.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.Import.Handler
{

  public partial class ImportHandlerNoUi : IImporterProgress
  {

    /// <summary>
    /// Creates or updates the one block parameter that carries a job's positive response. oldSignal
    /// is reused only when its SignalKey equals the job's JobKey; otherwise a new parameter is
    /// built. The method returns false only when a new parameter cannot take dataType. Every other
    /// failure becomes a warning and the method still returns true.
    /// </summary>
    private bool TransferJobPositiveResponseBlockSignal(Acquisition.Model.IDiagnosticJob job, Acquisition.Model.IDiagnosticResponseParameter signal, Acquisition.Model.IDiagnosticResponseParameter oldSignal, Acquisition.Model.IDiagnosticResponse destResponse, DataType dataType, bool supportVerbalTable, bool sync)
    {
      // With sync false, a reused parameter skips the property pass below entirely.
      bool modelChanged = sync;

      Acquisition.Model.IDiagnosticResponseParameter newParam = null;

      if (oldSignal != null && oldSignal.SignalKey == job.JobKey)
      {
        newParam = oldSignal;
      }

      bool newSignalCreated = false;
      if (newParam == null)
      {
        newParam = Factory.CreateDiagnosticResponseParameter();
        try
        {
          newParam.DataType = dataType;
        }
        catch (Exception e)
        {
          string text = string.Format("Signal \"{0}\" could not be created as \"{1}\". Error: {2}",
            job.Name, dataType.GetDataTypeName(), e.Message);
          FireErrorMessage(text, MessageType.Warning);
          // Nothing has been added to destResponse yet, so this early return leaves the model as
          // it was.
          return false;
        }
        try
        {
          newParam.SignalKey = job.JobKey;
          newParam.Name = job.Name;
        }
        catch (Exception e)
        {
          // A failed name or key is only a warning and the parameter is still built. newParam.Name
          // in the message is the parameter's unchanged name.
          string text = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_JOB_RESPONSE_PARAMETER_NAME,
            job.Name, newParam.Name, e.Message);
          FireErrorMessage(text, MessageType.Warning);
        }
        newParam.Active = true;
        newParam.Cyclic = false;
        newParam.DataDirection = DataDirection.INPUT;
        newParam.ByteOrder = ByteOrder.INTEL;
        // Fixed block size of 32768 bits, which is 4096 bytes.
        newParam.BitCount = 32768;
        newSignalCreated = true;
        modelChanged = true;
      }

      if (modelChanged)
      {
        try
        {
          // The verbal table is built from the first DTC DOP only; trouble codes in any further
          // DOPs are not turned into entries.
          if (supportVerbalTable && job.DtcDops.Count > 0)
          {
            Acquisition.Model.IVTabScaling scaling = Factory.CreateVTabScaling(newParam);
            scaling.TransformationMode = TransformationMode.VerbalTable;
            scaling.DefaultText = string.Empty;
            if (scaling != null)
            {
              foreach (Acquisition.Model.IDiagnosticTroubleCode troubleCode in job.DtcDops[0].DiagnosticTroubleCodeList)
              {
                Acquisition.Model.IVTabRangeEntry entry = scaling.CreateNewEntry();
                // Each code gets a range from the code to the code plus one. For example, code
                // 0x1234 gives SensorMin 0x1234, SensorMax 0x1235 and the code's text.
                entry.SensorMin = troubleCode.TroubleCode;
                entry.SensorMax = troubleCode.TroubleCode + 1;
                entry.DisplayText = troubleCode.Text;
              }
              newParam.OptScaling = scaling;
            }
          }
          // The sample rate comes from the imported signal, not from the job.
          SetBestMatchingSampleRate(newParam, signal.SamplingRate, newParam.Cyclic);
          // Only a newly created parameter is added, so a reused one is not added to destResponse
          // a second time.
          if (newSignalCreated)
          {
            destResponse.AddParameter(newParam);
          }
        }
        catch (Exception e)
        {
          // If the exception comes before AddParameter, the new parameter never reaches
          // destResponse. The method still returns true.
          if (newSignalCreated)
          {
            string text = string.Format(Properties.Resources.WARNING_UNABLE_TO_CREATE_SIGNAL, job.Name, e.Message);
            FireErrorMessage(text, MessageType.Warning);
          }
          else
          {
            string text = string.Format(Properties.Resources.WARNING_UNABLE_TO_MODIFY_SIGNAL, job.Name, e.Message);
            FireErrorMessage(text, MessageType.Warning);
          }
        }
      }
      return true;
    }


    /// <summary>
    /// Maps one imported response parameter onto the model by looking up its SignalKey in
    /// oldResponseParameterList. It returns the written parameter, or null when a reused parameter
    /// is skipped because sync is false, or when writing fails. newSignalCreated tells the caller
    /// whether it must add the result to a parent.
    /// </summary>
    private Acquisition.Model.IDiagnosticResponseParameter TryTransferJobResponseParameter(Acquisition.Model.IDiagnosticResponseParameter signal, Dictionary<string, Acquisition.Model.IDiagnosticResponseParameter> oldResponseParameterList, bool sync, out bool newSignalCreated)
    {
      bool modelChanged = sync;

      Acquisition.Model.IDiagnosticResponseParameter newParam = null;

      if (oldResponseParameterList.ContainsKey(signal.SignalKey))
      {
        newParam = oldResponseParameterList[signal.SignalKey];
        // Removing the match means a later signal with the same key creates a new parameter
        // instead of sharing this one. After all calls, the dictionary holds only model parameters
        // the import did not mention.
        oldResponseParameterList.Remove(signal.SignalKey);
      }

      newSignalCreated = false;
      if (newParam == null)
      {
        newParam = Factory.CreateDiagnosticResponseParameter();
        // SignalKey is set outside any try block, so an exception here leaves the method.
        newParam.SignalKey = signal.SignalKey;
        try
        {
          newParam.Name = signal.Name;
        }
        catch (Exception e)
        {
          string text = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_JOB_RESPONSE_PARAMETER_NAME,
            signal.Name, newParam.Name, e.Message);
          FireErrorMessage(text, MessageType.Warning);
        }
        newParam.Cyclic = false;
        newSignalCreated = true;
        modelChanged = true;
      }

      if (modelChanged)
      {
        try
        {
          newParam.Active = signal.Active;
          TransferSignalBasePropertiesToModel(signal, newParam);
          newParam.CompuMethod = string.Empty;
          // An empty or null DisplayIdentifier falls back to the signal's name.
          newParam.DisplayIdentifier = string.IsNullOrEmpty(signal.DisplayIdentifier) ? signal.Name : signal.DisplayIdentifier;
          newParam.PhysMax = signal.PhysMax;
          newParam.PhysMin = signal.PhysMin;
          newParam.OptScaling = signal.OptScaling;
          SetBestMatchingSampleRate(newParam, signal.SamplingRate, newParam.Cyclic);
          // Only ImportedDiagnosticResponseParameter carries string settings. newParam is then
          // cast to IDiagnosticStringParameter; if the cast fails it throws, and the catch below
          // reports a create or modify failure.
          if (signal is ImportedDiagnosticResponseParameter importedSignal)
          {
            ((Acquisition.Model.IDiagnosticStringParameter)newParam).StringEncoding = importedSignal.StringEncoding;
            ((Acquisition.Model.IDiagnosticStringParameter)newParam).StringLengthInfo = importedSignal.StringLengthInfo;
            ((Acquisition.Model.IDiagnosticStringParameter)newParam).StringTermination = importedSignal.StringTermination;
            ((Acquisition.Model.IDiagnosticStringParameter)newParam).StringMinLength = importedSignal.StringMinLength;
            ((Acquisition.Model.IDiagnosticStringParameter)newParam).StringMaxLength = importedSignal.StringMaxLength;
          }
          return newParam;
        }
        catch (Exception e)
        {
          if (newSignalCreated)
          {
            string text = string.Format(Properties.Resources.WARNING_UNABLE_TO_CREATE_SIGNAL, signal.Name, e.Message);
            FireErrorMessage(text, MessageType.Warning);
          }
          else
          {
            string text = string.Format(Properties.Resources.WARNING_UNABLE_TO_MODIFY_SIGNAL, signal.Name, e.Message);
            FireErrorMessage(text, MessageType.Warning);
          }
        }
      }

      // A parameter created before a failure is discarded here, since the caller only adds
      // non-null results.
      return null;
    }


    /// <summary>
    /// Finds the model negative response with the same ResponseKey, or creates one under destJob,
    /// then passes each imported parameter through TryTransferJobResponseParameter.
    /// </summary>
    private void TransferJobNegativeResponse(Acquisition.Model.IDiagnosticNegativeResponse negativeResponse, Acquisition.Model.IDiagnosticJob destJob, Dictionary<string, Acquisition.Model.IDiagnosticNegativeResponse> oldMessageList, bool sync)
    {
      bool modelChanged = sync;

      Acquisition.Model.IDiagnosticNegativeResponse newMessage = null;

      if (oldMessageList.ContainsKey(negativeResponse.ResponseKey))
      {
        newMessage = oldMessageList[negativeResponse.ResponseKey];
        // Removing the entry stops a later response with the same key from reusing this message.
        oldMessageList.Remove(negativeResponse.ResponseKey);
      }

      if (newMessage == null)
      {
        newMessage = Factory.CreateDiagnosticNegativeResponse();
        // If the factory yields no message, the method returns silently and none of the parameters
        // are transferred.
        if (newMessage == null)
          return;
        // The message is attached to destJob before its name and key are set, so a failed name
        // still leaves it in the job.
        destJob.AddNegativeResponse(newMessage);

        try
        {
          newMessage.Name = negativeResponse.Name;
        }
        catch (Exception e)
        {
          string text = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_JOB_NEGATIVE_RESPONSE_NAME,
            negativeResponse.Name, newMessage.Name, e.Message);
          FireErrorMessage(text, MessageType.Warning);
        }
        newMessage.ResponseKey = negativeResponse.ResponseKey;

        modelChanged = true;
      }

      if (modelChanged)
      {
        // A null comment is stored as an empty string.
        newMessage.Comment = string.IsNullOrEmpty(negativeResponse.Comment) ? string.Empty : negativeResponse.Comment;
      }

      // Built from the message's current children, keyed by SignalKey. Dictionary.Add throws if
      // two children share a key.
      Dictionary<string, Acquisition.Model.IDiagnosticResponseParameter> oldParameterList = new Dictionary<string, Acquisition.Model.IDiagnosticResponseParameter>();

      foreach (Acquisition.Model.IImportedSignal param in newMessage.GetChildList())
      {
        oldParameterList.Add(param.SignalKey, (Acquisition.Model.IDiagnosticResponseParameter)param);
      }

      foreach (Acquisition.Model.IDiagnosticResponseParameter signal in negativeResponse.ParameterList)
      {
        Acquisition.Model.IDiagnosticResponseParameter newParam = TryTransferJobResponseParameter(signal, oldParameterList, sync, out bool newSignalCreated);

        // Reused parameters are already children of newMessage, since the dictionary came from
        // them, so only new ones are added. Entries left in oldParameterList are not removed from
        // the message here.
        if (newParam != null && newSignalCreated)
        {
          newMessage.AddParameter(newParam);
        }
      }

    }


    /// <summary>
    /// Reduces protocols to the bits that can really be added, in order: supported set, diagnostic
    /// capability, connector ECU limit, allowed combinations with protocols already present, and
    /// per-protocol ECU limits. Each stage that empties the set throws ApplicationException with
    /// its own message. The result is always a subset of the input protocols.
    /// </summary>
    protected ProtocolTypes CheckForValidProtocols(ProtocolTypes protocols, string fileName, string selectedEcuName, bool diagnosticProtocol)
    {
      ProtocolTypes possibleProtocols = supportedProtocols;

      //remove all other than diagnostic protocols
      if (diagnosticProtocol)
      {
        for (int i = 0; i < 32; ++i)
        {
          // Isolates bit i. For example, possibleProtocols 0b0110 with i = 1 gives p = 0b0010, and
          // i = 0 gives 0, which is skipped.
          ProtocolTypes p = (ProtocolTypes)((int)possibleProtocols & (1 << i));
          if (p != 0 && !BusConnector.ProtocolSupportsDiagnostic(p))
          {
            // XOR clears the bit here because p came from possibleProtocols, so that bit is known
            // to be set.
            possibleProtocols = (ProtocolTypes)((int)possibleProtocols ^ (int)p);
          }
        }
      }

      //only protocol combinations that are possible are left now
      protocols = (ProtocolTypes)((int)protocols & (int)possibleProtocols);

      //no valid protocols found
      if (protocols == 0)
      {
        throw new ApplicationException(Properties.Resources.ERROR_NO_SUPPORTED_PROTOCOL_FOUND);
      }

      //Check if the ECU limit of the given Connector is exceeded
      //Check if the ECU limit of one or several protocol is exceeded or count the already existing protocols
      //Checks if the protocols are valid
      Dictionary<ProtocolTypes, int> protocolCount;
      // Fills protocolCount with per-protocol counts and existingEcu with the matching model ECU,
      // if any. The connector limit below is skipped when existingEcu is set.
      int ecuCount = GetEcuCountsByProtocols(fileName, selectedEcuName, diagnosticProtocol, out protocolCount, out Acquisition.Model.IEcu existingEcu);


      int maxEcuCount = BusConnector.MaxEcuCount;
      // A negative MaxEcuCount means the connector has no limit.
      if (maxEcuCount >= 0 && ecuCount >= maxEcuCount && existingEcu == null)
      {
        // Keeps only the protocol bits that are also set in this fixed mask; every other protocol
        // is dropped once the connector is full.
        protocols = (ProtocolTypes)((int)protocols & -673500);

        //no valid protocols found
        if (protocols == 0)
        {
          throw new ApplicationException(string.Format(Properties.Resources.ERROR_ECU_LIMIT_FOR_CONNECTOR_EXCEEDED, maxEcuCount));
        }
      }

      //Test if the read protocols could be combined together on one device
      foreach (ProtocolTypes pt in protocolCount.Keys)
      {
        //protocol already exists and could be added
        if (protocolCount[pt] >= 1)
        {
          for (int i = 0; i < 32; ++i)
          {
            ProtocolTypes p = (ProtocolTypes)((int)protocols & (1 << i));
            // Each present protocol pt is paired with every other remaining bit. Any bit whose
            // pair is not allowed is cleared, so several present protocols can each prune the set.
            if (p != 0 && pt != p)
            {
              if (!BusConnector.IsProtocolCombinationAllowed(pt | p))
              {
                protocols = (ProtocolTypes)((int)protocols & ~(int)p);
              }
            }
          }
        }
      }

      //no valid protocols found
      if (protocols == 0)
      {
        throw new ApplicationException(Properties.Resources.ERROR_NO_SUPPORTED_PROTOCOL_COMBINATION_FOUND);
      }

      //Check if the maximum number of ECUs for one protocol are exceeded
      for (int i = 0; i < 32; ++i)
      {
        ProtocolTypes p = (ProtocolTypes)((int)protocols & (1 << i));
        if (p != 0)
        {
          bool isAllowed = false;

          // Each model protocol type maps to one ProtocolTypes bit. IJ1939Protocol matches both
          // J1939 and J1939WithDiagnostic. XCPonTCP excludes the IxxatFlexRay subtype so that it
          // counts only as XCPonTCPfx.
          if (existingEcu != null)
          {
            // search in list for the selected protocol
            foreach (Acquisition.Model.IProtocol protocol in existingEcu.Protocols)
            {
              // search
              if ((protocol is Acquisition.Model.ICcpProtocol && p == ProtocolTypes.CCP) ||
               (protocol is Acquisition.Model.IFreeRunningProtocol && p == ProtocolTypes.FreeRunning) ||
               (protocol is Acquisition.Model.IGmLanProtocol && p == ProtocolTypes.GMLan) ||
               (protocol is Acquisition.Model.IKwpOnCanProtocol && p == ProtocolTypes.KWPonCAN) ||
               (protocol is Acquisition.Model.ILinProtocol && p == ProtocolTypes.LIN) ||
               (protocol is Acquisition.Model.IUdsProtocol && p == ProtocolTypes.UDS) ||
               (protocol is Acquisition.Model.IUdsProtocolCanFd && p == ProtocolTypes.UDSonCANFD) ||
               (protocol is Acquisition.Model.IUdsProtocolEth && p == ProtocolTypes.UDSonEthernet) ||
               (protocol is Acquisition.Model.IXcpProtocolCan && p == ProtocolTypes.XCPonCAN) ||
               (protocol is Acquisition.Model.IXcpProtocolCanFd && p == ProtocolTypes.XCPonCANFD) ||
               (protocol is Acquisition.Model.IXcpProtocolIxxatFlexRay && p == ProtocolTypes.XCPonTCPfx) ||
               (protocol is Acquisition.Model.IXcpProtocolUdp && p == ProtocolTypes.XCPonUDP) ||
               (protocol is Acquisition.Model.IXcpProtocolTcp && !(protocol is Acquisition.Model.IXcpProtocolIxxatFlexRay) && p == ProtocolTypes.XCPonTCP) ||
               (protocol is Acquisition.Model.IXcpProtocolFlexRay && p == ProtocolTypes.XCPonFlexRay) ||
               (protocol is Acquisition.Model.IFlexRayProtocol && p == ProtocolTypes.FlexRay) ||
               (protocol is Acquisition.Model.IPduProtocol && p == ProtocolTypes.Pdu) ||
               (protocol is Acquisition.Model.ISomeIpProtocol && p == ProtocolTypes.SomeIp) ||
               (protocol is Acquisition.Model.IJ1939Protocol && p == ProtocolTypes.J1939) ||
               (protocol is Acquisition.Model.IJ1939Protocol && p == ProtocolTypes.J1939WithDiagnostic))
              {
                isAllowed = true;
                // protocol exists
                break;
              }
            }

            // A protocol the existing ECU already has skips the per-protocol limit check.
            if (isAllowed)
            {
              //protocol already exists and could be added
              continue;
            }
          }

          //protocol does not exist yet
          int protocolCountCount = BusConnector.GetMaxEcuCountByProtocol(p);
          // A limit of zero or less means unlimited. For example, a limit of 2 with
          // protocolCount[p] at 2 drops p with a warning, and the loop goes on with the remaining
          // bits.
          if (protocolCountCount > 0 && protocolCount[p] >= protocolCountCount)
          {
            //limit exceeded
            string s = new EProtocolToString(p, EProtocolToStringType.Full).ToString();
            string warning = string.Format(Properties.Resources.ERROR_ECU_LIMIT_FOR_PROTOCOL_EXCEEDED, protocolCountCount, s);
            FireErrorMessage(warning, MessageType.Warning);

            protocols = (ProtocolTypes)((int)protocols & ~(int)p);
          }
        }
      }

      //no valid protocols found
      if (protocols == 0)
      {
        throw new ApplicationException(Properties.Resources.ERROR_NON_OF_THE_CONTAINED_PROTOCOLS_CAN_BE_ADDED);
      }

      return protocols;
    }


    /// <summary>
    /// Decides whether a plug-in accepts a signal. A BIT signal is changed in place to
    /// INT8 when only that type is supported, which requires the signal to be an
    /// ImportedSignal. The reject reason defaults to the data type case and changes only when the
    /// bit count is too large.
    /// </summary>
    public static bool IsSignalDataTypeSupported(IImportDialogSignal signal, int maxSignalBitCount, ICollection<DataType> supportedDataTypes, out SignalRejectReason rejectReason)
    {
      rejectReason = SignalRejectReason.DataTypeNotSupportedByPlugIn;

      if (!supportedDataTypes.Contains(signal.DataType))
      {
        // Only BIT has a fallback. Any other unsupported type is rejected with the default reason.
        if (signal.DataType == DataType.BIT && supportedDataTypes.Contains(DataType.INT8))
        {
          ((ImportedSignal)signal).DataType = DataType.INT8;
        }
        else // default fallback types cannot be found
        {
          return false;
        }
      }

      // Data-type is TEXT or BLOCK -> BitCount is not important
      if (signal.DataType == DataType.TEXT
        || signal.DataType == DataType.BLOCK
        )
        return true;

      // BIT signals that were converted are checked here with their original bit count.
      if (signal.BitCount > maxSignalBitCount)
      {
        // For example, a 64-bit signal with maxSignalBitCount 32 is rejected with
        // BitCountExceedsPlugInLimit.
        rejectReason = SignalRejectReason.BitCountExceedsPlugInLimit;
        return false;
      }

      return true;
    }


    /// <summary>
    /// Returns the widest bit count any of the given types can hold, for example {BIT, FLOAT32}
    /// gives 32. An empty collection or only unlisted types give 0, which then rejects every signal
    /// except TEXT and BLOCK ones.
    /// </summary>
    public static int GetMaxSignalBitCount(ICollection<DataType> dataTypes)
    {
      int bitCount = 0;
      foreach (DataType dataType in dataTypes)
      {
        // Each case only raises bitCount, so the order of the collection does not matter, and
        // types with no case leave it unchanged.
        switch (dataType)
        {
          case DataType.BIT:
            if (bitCount < 1)
              bitCount = 1;
            break;
          case DataType.U_INT8:
          case DataType.INT8:
            if (bitCount < 8)
              bitCount = 8;
            break;
          case DataType.INT16:
          case DataType.U_INT16:
            if (bitCount < 16)
              bitCount = 16;
            break;
          case DataType.U_INT32:
          case DataType.INT32:
          case DataType.FLOAT32:
            if (bitCount < 32)
              bitCount = 32;
            break;
          case DataType.U_INT64:
          case DataType.INT64:
          case DataType.FLOAT64:
            if (bitCount < 64)
              bitCount = 64;
            break;
          case DataType.BLOCK_FIXED:
          case DataType.TEXT_FIXED:
            // BLOCK_FIXED and TEXT_FIXED remove the bit limit entirely, since no bit count can exceed
            // int.MaxValue.
            if (bitCount < int.MaxValue)
              bitCount = int.MaxValue;
            break;
        }
      }
      // The result is 0, 1, 8, 16, 32, 64 or int.MaxValue.
      return bitCount;
    }

  }
}
