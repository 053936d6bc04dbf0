using CALVETIX.Import.Handler.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

using CALVETIX.Import.Interfaces;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
  /// <summary>
  /// SynchronizingObject for synchronizing signals of Dlt message..
  /// <para>
  /// Used to compare Dlt message. Can therefor update the properties changed.
  /// </para>
  /// </summary>
  /// <threadsafety static="true" instance="false"/>
  /// <seealso cref="CALVETIX.Import.Interfaces.ISynchronizableImporterObject"/>
  public class SynchronizingDltMessage : SynchronizingObject
  {
#region Data
    /// <summary>
    /// Resource name of message id
    /// </summary>
    private const string PROPERTY_MESSAGE_ID = "MessageIdentifier";
    /// <summary>
    /// Resource name of length
    /// </summary>
    private const string PROPERTY_LENGTH = "Length";
    /// <summary>
    /// Resource name of message info
    /// </summary>
    private const string PROPERTY_MESSAGE_INFO = "MessageInfo";
    /// <summary>
    /// Resource name of application id
    /// </summary>
    private const string PROPERTY_APPLICATION_ID = "ApplicationId";
    /// <summary>
    /// Resource name of context id
    /// </summary>
    private const string PROPERTY_CONTEXT_ID = "ContextId";
    /// <summary>
    /// Resource name of source file name
    /// </summary>
    private const string PROPERTY_SOURCE_FILE_NAME = "SourceFileName";
    /// <summary>
    /// Resource name of line number
    /// </summary>
    private const string PROPERTY_LINE_NUMBER = "LineNumber";
    /// <summary>
    /// The names of all properties supported by this object
    /// </summary>
    private static readonly string[] supportedProperties = new string[] { "MessageIdentifier", "Length", "MessageInfo", "ApplicationId", "ContextId", "SourceFileName", "LineNumber" };

#endregion

    #region Constructor

    /// <summary>
    /// Create SynchronizingObject for DLT Message
    /// </summary>
    /// <param name="protocol">The protocol, needed as parent</param>
    /// <param name="message">The DltMessage in the project to update</param>
    /// <param name="oldMessage">The DltMessage in the .pfa to use</param>
    /// <param name="missingSignalHandling">The option to handle signals that are missing in the project but are in the .pfa</param>
    protected internal SynchronizingDltMessage(SynchronizingProtocolDltEthernet protocol, IDltMessage message, IDltMessage oldMessage, MissingSignalHandling missingSignalHandling)
      : base(message, protocol, oldMessage as ISynchronizableImporterObject, SynchronizingObject.ImporterObjectType.MESSAGE_DLT)
    {
      objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_DLT;

      // With a counterpart in the project, the properties are compared and each old signal is
      // matched against the new signals of this message.
      if (oldMessage != null)
      {
          // TestProperties runs before HandleSignals, so the property entries of this message are
          // recorded before any signal children are added.
          TestProperties(message, oldMessage);
          HandleSignals(message, oldMessage, missingSignalHandling);
      }
      else // Message only exists in new fibex => Add Message and all Signals as missing
      {
          // Without a counterpart, every signal of the new message becomes a missing-signal child,
          // so none of them is compared property by property.
          foreach (ISignal sig in message.GetSignalList())
          {
              childs.Add(new SynchronizingMissingSignal(sig as IDltSignal, this, SynchronizingObject.ImporterObjectType.SIGNAL_DLT, missingSignalHandling));
          }
      }
    }

    /// <summary>
    /// Create SynchronizingObject for DLT Message
    /// Version 1 _ only changes on the message level_
    /// </summary>
    /// <param name="protocol">The protocol containing this message as SynchronizingObject</param>
    /// <param name="message">The DltMessage in the project to update</param>
    /// <param name="oldMessage">The DltMessage in the .pfa to use</param>
    internal SynchronizingDltMessage(SynchronizingProtocolDltEthernet protocol, IDltMessage message, IDltMessage oldMessage)
      : base(message, protocol, oldMessage as ISynchronizableImporterObject, SynchronizingObject.ImporterObjectType.MESSAGE_DLT)
    {
      objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_DLT;

      // A null oldMessage leaves this object with no compared properties and no children, because
      // this constructor never looks at signals.
      if (oldMessage != null)
      {
        TestProperties(message, oldMessage);
      }
    }
    #endregion

    /// <summary>
    /// The properties supported by this objects
    /// </summary>
    protected override List<string> SupportedProperties
    {
      get
      {
        // A fresh list is returned on each call, so callers can change it without touching the
        // static array.
        List<string> names = new List<string>();
        foreach (string prop in supportedProperties)
        {
          names.Add(prop);
        }
        return names;
      }
    }

    /// <summary>
    /// Revert the change done by SetDataCore.
    /// </summary>
    /// <param name="prop">The SynchronizingProperty</param>
    public override void ResetProperty(SynchronizingProperty prop)
    {
      switch (prop.Property)
      {
        case PROPERTY_MESSAGE_ID:
          ((IDltMessage)prop.ImporterObject).MessageId = (uint)prop.OldValue;
          break;
        case PROPERTY_LENGTH:
          ((IDltMessage)prop.ImporterObject).Length = (uint)prop.OldValue;
          break;
        case PROPERTY_MESSAGE_INFO:
          ((IDltMessage)prop.ImporterObject).MessageInfo = (byte)prop.OldValue;
          break;
        case PROPERTY_APPLICATION_ID:
          ((IDltMessage)prop.ImporterObject).ApplicationId = (uint)prop.OldValue;
          break;
        case PROPERTY_CONTEXT_ID:
          ((IDltMessage)prop.ImporterObject).ContextId = (uint)prop.OldValue;
          break;
        case PROPERTY_SOURCE_FILE_NAME:
          ((IDltMessage)prop.ImporterObject).SourceFileName = (string)prop.OldValue;
          break;
        case PROPERTY_LINE_NUMBER:
          ((IDltMessage)prop.ImporterObject).LineNumber = (ulong)prop.OldValue;
          break;
      }
    }


    /// <summary>
    /// Test all properties if they need to be updated
    /// </summary>
    /// <param name="message"></param>
    /// <param name="oldMessage"></param>
    private void TestProperties(IDltMessage message, IDltMessage oldMessage)
    {

      // Id
      CompareProperty(PROPERTY_MESSAGE_ID, oldMessage.MessageId, message.MessageId, Resources.PROPERTY_GRID_MESSAGE_MESSAGE_ID, PropertyValueDisplayFormat.Hex32);
      // Length
      CompareProperty(PROPERTY_LENGTH, oldMessage.Length, message.Length, Resources.PROPERTY_GRID_MESSAGE_LENGTH);
      // MessageInfo
      CompareProperty(PROPERTY_MESSAGE_INFO, oldMessage.MessageInfo, message.MessageInfo, Resources.PROPERTY_GRID_MESSAGE_INFO);
      // ApplicationId
      CompareProperty(PROPERTY_APPLICATION_ID, oldMessage.ApplicationId, message.ApplicationId, Resources.PROPERTY_GRID_MESSAGE_APPLICATION_ID);
      // ContextId
      CompareProperty(PROPERTY_CONTEXT_ID, oldMessage.ContextId, message.ContextId, Resources.PROPERTY_GRID_MESSAGE_CONTEXT_ID);
      // SourceFileName
      CompareProperty(PROPERTY_SOURCE_FILE_NAME, oldMessage.SourceFileName, message.SourceFileName, Resources.PROPERTY_GRID_MESSAGE_SOURCE_FILE_NAME);
      // LineNumber
      CompareProperty(PROPERTY_LINE_NUMBER, oldMessage.LineNumber, message.LineNumber, Resources.PROPERTY_GRID_MESSAGE_LINE_NUMBER);
    }

    /// <summary>
    /// Handle the signals of the message. Signals are handled like in <see cref="SynchronizingProtocolDltEthernet"/>
    /// </summary>
    /// <param name="message">The message to handle</param>
    /// <param name="oldMessage">The old message</param>
    /// <param name="missingSignalHandling">The option to deal with missing signals</param>
    private void HandleSignals(IDltMessage message, IDltMessage oldMessage, MissingSignalHandling missingSignalHandling)
    {
      // Make our life easier by using the SignalArray
      SignalArray newSignals = new SignalArray();
      ISignalArray newSignalArray = message.GetSignalList();
      newSignals.AddRange(newSignalArray);

      // Create a Dictionary and sort the signals by key like in SynchronizingProtocolDltEthernet
      Dictionary<string, List<IDltSignal>> newSignalDictionary = new Dictionary<string, List<IDltSignal>>();
      // Signals sharing a SignalKey are collected in one list, so a key that appears twice in the
      // new message keeps both signals.
      foreach (IDltSignal signal in newSignals)
      {
        // We need to check the key because we can have two different signals in one message
        if (newSignalDictionary.ContainsKey(signal.SignalKey))
        {
          newSignalDictionary[signal.SignalKey].Add(signal);
        }
        else
        {
          newSignalDictionary.Add(signal.SignalKey, new List<IDltSignal>() { signal });
        }
      }

      // Match each existing signal against the new signals
      foreach (IDltSignal oldSignal in oldMessage.GetSignalList())
      {
        // An old signal with no match is reported as missing; one old signal can match the same
        // new signal as another old signal, since matched entries are not removed.
        IDltSignal match = FindMatchingSignal(newSignalDictionary, oldSignal);
        if (match == null)
        {
          childs.Add(new SynchronizingMissingSignal(oldSignal, this, SynchronizingObject.ImporterObjectType.SIGNAL_DLT, missingSignalHandling));
        }
        else
        {
          childs.Add(new SynchronizingSignalDlt(this, match, oldSignal));
        }
      }

    }

    /// <summary>
    /// Get the signal with the given properties from the dictionary.
    /// </summary>
    /// <param name="newSignals">A Dictionary (indexed by key of IDltSignal) containing lists of IDltSignals. All IDltSignals in the list have the same key. Can never be null</param>
    /// <param name="oldSignal">The old signal we want to find the match for</param>
    /// <returns>The matching signal or null</returns>
    private IDltSignal FindMatchingSignal(Dictionary<string, List<IDltSignal>> newSignals, IDltSignal oldSignal)
    {
      // If there are no signals with the key in the dictionary return null
      if (!newSignals.ContainsKey(oldSignal.SignalKey))
      {
        // A key not present among the new signals means the old signal is missing.
        return null;
      }

      // Get the signals with the key
      List<IDltSignal> signalsByKey = newSignals[oldSignal.SignalKey];

      // It is not really likely that we find more than one signal with the key
      if (signalsByKey.Count == 1)
      {
        // A single signal under the key is taken without checking its length or start bit.
        return signalsByKey[0];
      }

      // If there are more signals with the key use advanced search queries
      // First search for signals wit the same length
      List<IDltSignal> matchingSignals = signalsByKey.FindAll(o => o.BitCount == oldSignal.BitCount);

      // Ensure there are any signals else return
      if (matchingSignals.Count < 1)
      {
        // Several signals share the key but none has the old bit count, so there is no match.
        return null;
      }

      // If there is one signal we are done
      if (matchingSignals.Count == 1)
      {
        return matchingSignals[0];
      }

      // If there are multiple signals with the same length find the one at the correct bit
      List<IDltSignal> tmpSignals = matchingSignals.FindAll(o => o.StartBit == oldSignal.StartBit);

      // Zero or several candidates at the same start bit count as no match, so an ambiguous case
      // is reported as missing instead of being guessed.
      if (tmpSignals.Count != 1)
      {
        return null;
      }
      return tmpSignals[0];
    }
  }
}
