/*
 * Merges an imported J1939 protocol into an ECU's model, creating or updating the protocol, its
 * messages and its signals. TransferJ1939ProtocolToModel finds or creates the protocol and syncs
 * bus settings. It builds a name-keyed map of the existing messages and passes each imported
 * message on. It then applies missingSignalHandling to whatever is left in that map. The two
 * signal-transfer methods share one pattern: when no model signal is given they create one, attach
 * it, name it and activate it, and then force sync. That sync flag decides whether the full
 * property set is copied. Naming fallbacks share the signalIndex counter, and the
 * supportsEventSignals flag controls whether Cyclic is copied.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
   /// <summary> The import handler. </summary> 
   public partial class ImportHandlerNoUi : IImporterProgress
   {
      #region J1939 import       

      /// <summary> Synchronizes the properties of a J1939 message with the model. </summary>
      /// <param name="j1939Proto">              Protocol object model. </param>
      /// <param name="j1939Message">          J1939 message synchronized with the model. </param>
      /// <param name="importedJ1939Message">  J1939 message importer with data to synchronize with. </param>       
      /// <returns> <c>True</c> if the change of cyclic of the message impacted the events/status signals, otherwise <c>false</c>. </returns>
      protected bool SyncJ1939MessageProperties( IJ1939Protocol j1939Proto, IJ1939Message j1939Message, IJ1939Message importedJ1939Message )
      {
         // Stays false unless both messages implement the importer interface and their Cyclic
         // values differ before the copy below.
         bool cyclicOfStatusEventSignalChanged = false;

         // These three base properties are copied for every message type, even when the
         // importer-specific block below is skipped.
         j1939Message.CanID = importedJ1939Message.CanID;
         j1939Message.Length = importedJ1939Message.Length;
         j1939Message.Sender = importedJ1939Message.Sender;         

         // Comment, cycle time, cyclic and on-request-only exist only on the importer interface,
         // so a plain message gets just the three base properties and the method returns false.
         if ( j1939Message is IJ1939MessageImporter && importedJ1939Message is IJ1939MessageImporter )
         {
            ( (IJ1939MessageImporter)j1939Message ).Comment = ( (IJ1939MessageImporter)importedJ1939Message ).Comment;
            // A cycle time of zero or less in the import keeps the model's value; for example a
            // model value of 100 with an import of 0 stays 100.
            if ( ( (IJ1939MessageImporter)importedJ1939Message ).CycleTime > 0 )
            {
               ( (IJ1939MessageImporter)j1939Message ).CycleTime = ( (IJ1939MessageImporter)importedJ1939Message ).CycleTime;
            }
            // The comparison must come before Cyclic is overwritten on the next lines, otherwise
            // the two values would always be equal here.
            if ( ( (IJ1939MessageImporter)j1939Message ).Cyclic != ( (IJ1939MessageImporter)importedJ1939Message ).Cyclic )
            {
               cyclicOfStatusEventSignalChanged = true;
            }
            ( (IJ1939MessageImporter)j1939Message ).Cyclic = ( (IJ1939MessageImporter)importedJ1939Message ).Cyclic;
            ((IJ1939MessageImporter)j1939Message).OnRequestOnly = ((IJ1939MessageImporter)importedJ1939Message).OnRequestOnly;
         }

         return cyclicOfStatusEventSignalChanged;
      }

      /// <summary>
      /// Returns how many of the up to three SPN status companions (status, FMI, occurrence count)
      /// were created or updated, so 0 to 3. Matched companions are removed from the caller's
      /// oldSignals list, which changes that list for the caller.
      /// </summary>
      private int CreateStatusSignals( ImportedJ1939Signal signal, IJ1939Message destJ1939Message, List<IJ1939Signal> oldSignals, bool removeUnselectedSignals, bool sync )
      {
         // helper count of created signals
         int numOfCreatedSignals = 0;

         // search for existing SPN status signal in model         
         IJ1939Signal spnStatusSig = null;
         // Each slot keeps only the first model signal that matches it; later matches for an
         // already filled slot are ignored.
         IJ1939Signal spnStatusFmiSig = null;
         IJ1939Signal spnStatusOcSig = null;
         List<IJ1939Signal> removeFromOldSignalsList = new List<IJ1939Signal>();
         // A single model signal can fill more than one slot if it passes more than one comparer,
         // but it is queued for removal only once.
         foreach ( IJ1939Signal modelSignals in oldSignals )
         {
            bool signalFired = false;

            // The comparer formats the imported signal's SignalKey with the status name format and
            // compares it ordinally with the model key; it also requires the same Sender on both
            // parent messages.
            if ( spnStatusSig == null && CompareJ1939SpnStatusSignals( signal, modelSignals ) )
            {
               spnStatusSig = modelSignals;
               signalFired = true;
            }

            if ( spnStatusFmiSig == null && CompareJ1939SpnFMISignals( signal, modelSignals ) )
            {
               spnStatusFmiSig = modelSignals;
               signalFired = true;
            }

            if ( spnStatusOcSig == null && CompareJ1939SpnOcSignals( signal, modelSignals ) )
            {
               spnStatusOcSig = modelSignals;
               signalFired = true;
            }

            if ( signalFired )
            {
               // Matches are collected rather than removed here because changing oldSignals while
               // the foreach enumerates it would throw InvalidOperationException.
               removeFromOldSignalsList.Add( modelSignals );
            }
         }
         foreach ( IJ1939Signal signalToRemove in removeFromOldSignalsList )
         {
            oldSignals.Remove( signalToRemove );
         }

         // signals in newly imported signal list
         if ( signal.CreateStatusSignal )
         {
            // When no existing companion was found, spnStatusSig is null and the transfer method
            // creates a new signal.
            TransferJ1939SpnStatusSignalToModel( signal, destJ1939Message, spnStatusSig, SpnSignalType.SpnStatusSignal, sync );
            ++numOfCreatedSignals;
         }
         else if ( removeUnselectedSignals && spnStatusSig != null )
         {
            // An unselected companion is deleted only on request; otherwise it stays in the
            // message but is no longer in oldSignals.
            destJ1939Message.RemoveSignal( spnStatusSig );
         }

         if ( signal.CreateFMISignal )
         {
            TransferJ1939SpnStatusSignalToModel( signal, destJ1939Message, spnStatusFmiSig, SpnSignalType.SpnStatusFMISignal, sync );
            ++numOfCreatedSignals;
         }
         else if ( removeUnselectedSignals && spnStatusFmiSig != null )
         {
            destJ1939Message.RemoveSignal( spnStatusFmiSig );
         }

         if ( signal.CreateOcSignal )
         {
            TransferJ1939SpnStatusSignalToModel( signal, destJ1939Message, spnStatusOcSig, SpnSignalType.SpnStatusOccuranceCountSignal, sync );
            ++numOfCreatedSignals;
         }
         else if ( removeUnselectedSignals && spnStatusOcSig != null )
         {
            destJ1939Message.RemoveSignal( spnStatusOcSig );
         }

         return numOfCreatedSignals;
      }

      /// <summary>
      /// Creates, names and activates the model signal when destSignal is null, and that forces
      /// sync. With sync set, it copies properties, multiplexing, data filters and SPN. Without
      /// sync, only the sample rate and Cyclic of an existing signal are touched.
      /// </summary>
      private void TransferJ1939SignalToModel( ImportedJ1939Signal importedSignal, IJ1939Message j1939Message, IJ1939Signal destSignal, bool sync )
      {
         // check if signal already exists in message, if not, then create it
         if ( destSignal == null )
         {
            destSignal = Factory.CreateJ1939Signal();
            // The signal is attached to the message before naming, so it stays in the message even
            // if every naming attempt below fails.
            j1939Message.AddSignal( destSignal );

            // try to set name
            try
            {
               destSignal.Name = importedSignal.Name;
            }
            catch ( System.Exception ex )
            {
               // Yellow warning if signal name is invalid
               // locals               
               int incrementalIndexer = 0;
               // Builds a fallback name by appending signalIndex + incrementalIndexer to the
               // signal's current name. For example, a current name of "Sig" and signalIndex 5
               // give "Sig5", then "Sig6", and so on, for at most 100 attempts.
               string nameToChangeSignalTo = destSignal.Name + ( signalIndex + incrementalIndexer ).ToString();
               bool continueIter = true;
               while ( continueIter && ( incrementalIndexer < 100 ) )
               {
                  try
                  {
                     destSignal.Name = nameToChangeSignalTo;
                     continueIter = false;
                     // signalIndex advances by only one on success, however many attempts were
                     // needed, so a later fallback may retry numbers already used here.
                     ++signalIndex;
                  }
                  catch
                  {
                     ++incrementalIndexer;
                     // The candidate is rebuilt from the signal's current Name on each failure.
                     nameToChangeSignalTo = destSignal.Name + ( signalIndex + incrementalIndexer ).ToString();
                  }
               }

               // The warning fires whether a fallback name was accepted or all 100 attempts
               // failed.
               string message = string.Format( Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME,
                                               importedSignal.Name, destSignal.Name, ex.Message );
               FireErrorMessage( message, MessageType.Warning );
            }                                   

            // try to set signal active
            try
            {
               // A failed activation only raises a warning; the signal remains in the message.
               destSignal.Active = true;
            }
            catch ( System.Exception ex )
            {
               string message = string.Format( Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE,
                                               destSignal.Name, ex.Message );
               FireErrorMessage( message, MessageType.Warning );
            }

            // if event signals are supported by protocol, then set new created signal flag          
            if ( supportsEventSignals )
            {
                    // Cyclic is copied for a new signal only when the protocol supports event
                    // signals.
                    destSignal.Cyclic = importedSignal.Cyclic;
            }

            // re-synchronize signal
            sync = true;
         }

         // set sampling rate
         if ( importedSignal.SamplingRate > 0 )
         {
            // The sample rate is adjusted only for a positive imported rate, using the Cyclic
            // value that may have just been set.
            SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate, destSignal.Cyclic );
         }         

         // signal exists ...
         IJ1939MessageImporter j1939ModelMessage = j1939Message as IJ1939MessageImporter;
         // Without sync, an existing signal still gets Cyclic updated, but only for importer
         // messages on protocols with event signals.
         if ( !sync && j1939ModelMessage != null && supportsEventSignals )
         {
                destSignal.Cyclic = importedSignal.Cyclic;
         }

         if ( sync )
         {
            TransferSignalPropertiesToModel( importedSignal, destSignal );

                // the signal display name can be overwritten, i.e. should be synchronized in protocol
                destSignal.DisplayIdentifier =
               string.IsNullOrEmpty( importedSignal.DisplayIdentifier ) ? importedSignal.Name : importedSignal.DisplayIdentifier;
                destSignal.SignalKey = importedSignal.SignalKey;
            // Multiplexer key, bit layout and values are written only for multiplexed signals; for
            // other types these fields keep their previous values.
            if ( importedSignal.MultiplexerType == MultiplexerType.MultiplexedSignal )
            {
               // The excess is only reported: with 3 values, the warning quotes count 3 and the
               // first value, and all values are still passed to TransferMultiplexerValues.
               if ( !supportsMultipleMultiplexerValuesPerSignal && importedSignal.MultiplexerValues.Count > 1 )
               {
                  string message = string.Format( Properties.Resources.WARNING_MULTIPLE_MULTIPLEXER,
                                                  importedSignal.MultiplexerValues.Count, destSignal.Name,
                                                  importedSignal.MultiplexerValues[0] );
                  FireErrorMessage( message, MessageType.Warning );
               }

                    destSignal.MultiplexerSignalKey = importedSignal.MultiplexerSignalKey;
                    destSignal.MultiplexerBitCount = importedSignal.MultiplexerBitCount;
                    destSignal.MultiplexerStartBit = importedSignal.MultiplexerStartBit;
                    destSignal.MultiplexerByteOrder = importedSignal.MultiplexerByteOrder;
               TransferMultiplexerValues( destSignal, importedSignal.MultiplexerValues );
            }

            // remove existing data filters
            if (destSignal.DataFilters != null)
            {
               // need to create a temporary list to iterate on until all data filters are delete
               // -> if one would delete a filter directly iterating on data filters, then the indexers of the iteration would not match incrementally to the list
               List<IDataFilter> dataFiltersList = new List<IDataFilter>();
               foreach (IDataFilter filter in destSignal.DataFilters)
               {
                  dataFiltersList.Add(filter);
               }
               foreach (IDataFilter filter in dataFiltersList)
               {
                  destSignal.RemoveDataFilter(filter);
               }
            }

            // apply new imported data filters
            if (importedSignal.DataFilters != null)
            {
               // Each imported filter is copied into a new factory-made filter in the same order;
               // order matters because CompareJ1939Signals compares filters by position.
               foreach (IDataFilter filter in importedSignal.DataFilters)
               {
                  IDataFilter newFilter = Factory.CreateDataFilter();
                  newFilter.FilterIndex = filter.FilterIndex;
                  newFilter.FilterMask = filter.FilterMask;
                  newFilter.FilterValue = filter.FilterValue;
                  destSignal.AddDataFilter( newFilter );
               }
            }

                // meta data
                destSignal.MultiplexerType = importedSignal.MultiplexerType;

            destSignal.SPN = importedSignal.SPN;
         }
      }

      /// <summary>
      /// Same create-then-sync flow as TransferJ1939SignalToModel, but the name and bit layout come
      /// from sigType rather than from the imported signal's properties.
      /// </summary>
      private void TransferJ1939SpnStatusSignalToModel( ImportedJ1939Signal importedSignal, IJ1939Message j1939Message, IJ1939Signal destSignal, SpnSignalType sigType, bool sync )
      {
         // define status signal name
         string sigName;
         // An unsupported sigType throws before anything in the message is changed.
         switch ( sigType )
         {
            case SpnSignalType.SpnStatusSignal:
               // The three SPN kinds format the imported Name with a resource pattern, while
               // Dm1StatusSignal uses the imported Name unchanged.
               sigName = string.Format( Properties.Resources.SPN_STATUS_SIGNAL_NAME_FORMAT, importedSignal.Name );
               break;
            case SpnSignalType.SpnStatusFMISignal:
               sigName = string.Format( Properties.Resources.SPN_STATUS_FMI_SIGNAL_NAME_FORMAT, importedSignal.Name );
               break;
            case SpnSignalType.SpnStatusOccuranceCountSignal:
               sigName = string.Format( Properties.Resources.SPN_STATUS_OCCURANCE_COUNT_SIGNAL_NAME_FORMAT, importedSignal.Name );
               break;
            case SpnSignalType.Dm1StatusSignal:
               sigName = importedSignal.Name;
               break;
            default:
               throw new System.NotImplementedException();
         }

         // check if signal already exists in message, if not, then create it
         if ( destSignal == null )
         {
            switch ( sigType )
            {
               case SpnSignalType.SpnStatusSignal:
               case SpnSignalType.Dm1StatusSignal:
                  // Dm1 status signals share the factory method of the plain SPN status signal.
                  destSignal = Factory.CreateJ1939SpnStatusSignal();
                  break;
               case SpnSignalType.SpnStatusFMISignal:
                  destSignal = Factory.CreateJ1939SpnStatusFMISignal();
                  break;
               case SpnSignalType.SpnStatusOccuranceCountSignal:
                  destSignal = Factory.CreateJ1939SpnStatusOccuranceCountSignal();
                  break;
            }
            j1939Message.AddSignal( destSignal );

            // try to set name
            try
            {
               destSignal.Name = sigName;
            }
            catch ( System.Exception ex )
            {
               // Yellow warning if signal name is invalid
               // locals               
               int incrementalIndexer = 0;
               // Same fallback naming as in TransferJ1939SignalToModel, sharing the signalIndex
               // counter.
               string nameToChangeSignalTo = destSignal.Name + ( signalIndex + incrementalIndexer ).ToString();
               bool continueIter = true;
               while ( continueIter && ( incrementalIndexer < 100 ) )
               {
                  try
                  {
                     destSignal.Name = nameToChangeSignalTo;
                     continueIter = false;
                     ++signalIndex;
                  }
                  catch
                  {
                     ++incrementalIndexer;
                     nameToChangeSignalTo = destSignal.Name + ( signalIndex + incrementalIndexer ).ToString();
                  }
               }

               string message = string.Format( Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME,
                                               sigName, destSignal.Name, ex.Message );
               FireErrorMessage( message, MessageType.Warning );
            }

            // try to set signal active
            try
            {
               destSignal.Active = true;
            }
            catch ( System.Exception ex )
            {
               string message = string.Format( Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE,
                                               destSignal.Name, ex.Message );
               FireErrorMessage( message, MessageType.Warning );
            }

            // re-synchronize signal
            sync = true;
         }

         // Each kind gets a fixed layout: start bit 0, Motorola order, unsigned, and empty comment
         // and unit. The mask is (1 << BitCount) - 1: 1 bit gives 0x1, 5 bits give 0x1F (0–31) and
         // 7 bits give 0x7F (0–127).
         if ( sync )
         {
            switch ( sigType )
            {
               case SpnSignalType.SpnStatusSignal:
               case SpnSignalType.Dm1StatusSignal:
                  // The status and Dm1 branches leave DataType unchanged, unlike the FMI and
                  // occurrence-count branches.
                  destSignal.BitCount = 1;
                  destSignal.BitMask = 0x00000001;
                  destSignal.ByteOrder = ByteOrder.MOTOROLA;
                  destSignal.Comment = "";
                  destSignal.IsSigned = false;
                  destSignal.StartBit = 0;
                  destSignal.Unit = "";
                  break;
               case SpnSignalType.SpnStatusFMISignal:
                  destSignal.BitCount = 5;
                  destSignal.BitMask = 0x0000001F;
                  destSignal.ByteOrder = ByteOrder.MOTOROLA;
                  destSignal.Comment = "";
                  destSignal.DataType = DataType.U_INT8;
                  destSignal.IsSigned = false;
                  destSignal.StartBit = 0;
                  destSignal.Unit = "";
                  break;
               case SpnSignalType.SpnStatusOccuranceCountSignal:
                  destSignal.BitCount = 7;
                  destSignal.BitMask = 0x0000007F;
                  destSignal.ByteOrder = ByteOrder.MOTOROLA;
                  destSignal.Comment = "";
                  destSignal.DataType = DataType.U_INT8;
                  destSignal.IsSigned = false;
                  destSignal.StartBit = 0;
                  destSignal.Unit = "";
                  break;
               default:
                  throw new System.NotImplementedException();
            }
            // An existing factor/offset scaling is reused, otherwise a new one is attached; either
            // way it is reset to factor 1 and offset 0 so raw and physical values are equal.
            IFactorOffsetScaling scaling = destSignal.OptScaling as IFactorOffsetScaling;
            if ( scaling == null )
            {
               scaling = Factory.CreateFactorOffsetScaling();
               destSignal.OptScaling = scaling;
            }
            scaling.Factor = 1;
            scaling.Offset = 0;
            // Status signals always get the best matching rate for 1, regardless of the imported
            // sampling rate.
            SetBestMatchingSampleRate(destSignal, 1d );
            // if event signals are supported by protocol, then set new created signal flag          
            if (j1939Message is IJ1939MessageImporter && supportsEventSignals )
            {
                    destSignal.Cyclic = importedSignal.Cyclic;
            }
                // The key is the formatted name even when a fallback display name was used. The
                // Compare* helpers format the imported SignalKey instead of its Name, so later
                // matching needs both to produce the same text.
                destSignal.SignalKey = sigName;
            destSignal.SPN = importedSignal.SPN;
         }
      }

      /// <summary> Compares two j1939 signals. </summary>
      /// <param name="sig1"> The first J1939 signal to compare. </param>
      /// <param name="sig2"> The second J1939 signal to compare. </param>
      /// <returns> <c>True</c> in case both signals have same names and sender, otherwise <c>false</c>. </returns>
      public static bool CompareJ1939Signals( IJ1939Signal sig1, IJ1939Signal sig2 )
      {
         // compare names
         if ( !sig1.SignalKey.Equals( sig2.SignalKey, System.StringComparison.Ordinal ) )
         {
            return false;
         }

         // compare sender
         if ( !( (IJ1939Message)sig1.Parent ).Sender.Equals( ( (IJ1939Message)sig2.Parent ).Sender, System.StringComparison.Ordinal ) )
         {
            return false;
         }

         // datafilters must be be same count
         int sig1CountDataFilters = sig1.DataFilters != null ? sig1.DataFilters.Count : 0;
         // A null filter collection counts as 0, so null and an empty collection compare equal.
         int sig2CountDataFilters = sig2.DataFilters != null ? sig2.DataFilters.Count : 0;
         if ( sig1CountDataFilters != sig2CountDataFilters )
         {
            return false;
         }

         // datafilters which must be the same
         if ( sig1CountDataFilters == 0 )
         {
            // With no filters on either side, key and sender alone decide.
            return true;
         }
         // The loop is bounded by sig1's count, which equals sig2's count at this point. Identical
         // filters in a different order make the signals unequal.
         for ( int ndx = 0; ndx < sig1.DataFilters.Count; ++ndx )
         {
            if ( sig1.DataFilters[ndx].FilterIndex != sig2.DataFilters[ndx].FilterIndex )
            {
               return false;
            }
            if ( sig1.DataFilters[ndx].FilterMask != sig2.DataFilters[ndx].FilterMask )
            {
               return false;
            }
            if ( sig1.DataFilters[ndx].FilterValue != sig2.DataFilters[ndx].FilterValue )
            {
               return false;
            }
         }

         return true;
      }

      /// <summary> Compare j1939 SPN status signal part. </summary>
      private bool CompareJ1939SpnStatusSignals( IJ1939Signal sig1, IJ1939Signal sig2 )
      {
         // compare names
         if ( !string.Format( Properties.Resources.SPN_STATUS_SIGNAL_NAME_FORMAT, sig1.SignalKey ).Equals( sig2.SignalKey, System.StringComparison.Ordinal ) )
         {
            return false;
         }

         // compare sender
         if ( !( (IJ1939Message)sig1.Parent ).Sender.Equals( ( (IJ1939Message)sig2.Parent ).Sender, System.StringComparison.Ordinal ) )
         {
            return false;
         }

         return true;
      }

      /// <summary> Compare j1939 SPN FMI signal. </summary>
      private bool CompareJ1939SpnFMISignals( IJ1939Signal sig1, IJ1939Signal sig2 )
      {
         // compare names
         if ( !string.Format( Properties.Resources.SPN_STATUS_FMI_SIGNAL_NAME_FORMAT, sig1.SignalKey ).Equals( sig2.SignalKey, System.StringComparison.Ordinal ) )
         {
            return false;
         }

         // compare sender
         if ( !( (IJ1939Message)sig1.Parent ).Sender.Equals( ( (IJ1939Message)sig2.Parent ).Sender, System.StringComparison.Ordinal ) )
         {
            return false;
         }

         return true;
      }

      /// <summary> Compare j1939 SPN occurance count signal. </summary>
      private bool CompareJ1939SpnOcSignals( IJ1939Signal sig1, IJ1939Signal sig2 )
      {
         // compare names
         if ( !string.Format( Properties.Resources.SPN_STATUS_OCCURANCE_COUNT_SIGNAL_NAME_FORMAT, sig1.SignalKey ).Equals( sig2.SignalKey, System.StringComparison.Ordinal ) )
         {
            return false;
         }

         // compare sender
         if ( !( (IJ1939Message)sig1.Parent ).Sender.Equals( ( (IJ1939Message)sig2.Parent ).Sender, System.StringComparison.Ordinal ) )
         {
            return false;
         }

         return true;
      }

      /// <summary> Transfers a J1939 protocol from an importer object to the model. </summary>
      /// <param name="importedJ1939Proto"> Protocol importer object. </param>
      /// <param name="ecu">                An ECU. </param>
      /// <param name="removeUnselectedSignals"> <c>True</c> to remove unselected signals</param>
      /// <param name="sync"> Indicates whether the protocol should be synchronized with the hardware model. </param>
      protected void TransferJ1939ProtocolToModel( IJ1939Protocol importedJ1939Proto, IEcu ecu, bool removeUnselectedSignals, bool sync )
      {
         // find existing protocol object in ECU
         IJ1939Protocol j1939Proto = null;
         if ( ecu.Protocols != null )
         {
            // Only the first J1939 protocol in the ECU is used.
            foreach ( IProtocol proto in ecu.Protocols )
            {
               if ( proto is IJ1939Protocol )
               {
                  j1939Proto = (IJ1939Protocol)proto;
                  break;
               }
            }
         }
         // An import without signals never creates a protocol; an existing one is removed only
         // when removeUnselectedSignals is set.
         if ( !CkeckForSignalsInProtocol( importedJ1939Proto ) )
         {
            if ( j1939Proto != null )
            {
               if ( removeUnselectedSignals )
               {
                  ecu.RemoveProtocol( j1939Proto );
               }
            }
            return;
         }

         // create protocol object if necessary
         if ( j1939Proto == null )
         {
            // A newly created protocol is named from the ECU's A2L file, added to the ECU and
            // forces sync.
            j1939Proto = Factory.CreateJ1939Protocol( ecu );
            if ( j1939Proto == null )
            {
               throw new System.ApplicationException( string.Format( Properties.Resources.ERROR_PROTOCOL_CREATION_FAILED,
                                                                     Properties.Resources.PROTOCOL_NAME_J1939 ) );
            }

            SetProtocolName( j1939Proto, ecu.A2LFile );

            ecu.AddProtocol( j1939Proto );
            sync = true;
         }

         // protocol exists ...         
         // synchronize the baud rate and sample point (only if a value is supported, i.e. > 0)...         
         if ( sync )
         {
            // baud rate
            if ( importedJ1939Proto.Baudrate > 0 )
            {
               // An unsupported baud rate keeps the previous value and raises a warning instead of
               // aborting the import.
               try
               {
                  j1939Proto.Baudrate = importedJ1939Proto.Baudrate;                  
               }
               catch
               {
                  string message = string.Format( Properties.Resources.WARNING_CONNECTOR_UNSUPPORTED_BAUDRATE, importedJ1939Proto.Baudrate );
                  FireErrorMessage( message, MessageType.Warning );
               }
            }

            // sample point
            if ( importedJ1939Proto.SamplePoint > 0 )
            {
                // The sample point is written only for a positive imported value.
                j1939Proto.SamplePoint = importedJ1939Proto.SamplePoint;
            }
         }

         // synchronize sample rate
         ProtocolTypes protoType = SelectedProtocol == ProtocolTypes.J1939WithDiagnostic ? ProtocolTypes.J1939WithDiagnostic : ProtocolInterface2ProtocolType( j1939Proto );
         // Without any known supported rates, one range from 0.000001 to 1000000000 is used, which
         // accepts practically any rate.
         supportedProtocolSampleRates = supportedSampleRates.Count > 0 ? supportedSampleRates[protoType] : new List<DoubleValueRange> { new DoubleValueRange( 0.000001, 1000000000 ) };

         // now go through all messages and transfer to model         
         SetProgressStatus( string.Format( Properties.Resources.MESSAGE_PROGRESS_PROTOCOL, Properties.Resources.PROTOCOL_NAME_J1939 ) );
         // Dictionary.Add throws ArgumentException if two model messages share a name.
         Dictionary<string, IJ1939Message> modelMessageList = new Dictionary<string, IJ1939Message>();
         foreach ( IJ1939Message modelMsg in j1939Proto.J1939MessageList )
         {
            modelMessageList.Add( modelMsg.Name, modelMsg );
         }
         foreach ( IJ1939Message j1939Message in importedJ1939Proto.J1939MessageList )
         {
            // The same map is passed to every message call; whatever remains in it after this loop
            // is treated as no longer imported.
            TransferJ1939MessageToModel( j1939Message, j1939Proto, removeUnselectedSignals, modelMessageList, importedJ1939Proto, sync );
            // One progress step per imported message.
            PerformStep();
         }

         // process old signals (signals which still exist in model but are no longer imported) ...
         foreach ( KeyValuePair<string, IJ1939Message> oldMessage in modelMessageList )
         {
            switch ( missingSignalHandling )
            {
               case MissingSignalHandling.RemoveMissingSignals:
                  {
                     // RemoveMissingSignals drops the whole leftover message with all its signals.
                     j1939Proto.RemoveJ1939Message( oldMessage.Value );
                     break;
                  }
               case MissingSignalHandling.KeepSignals:
                  {
                     // KeepSignals prunes only when removeUnselectedSignals is set. For example,
                     // active A and inactive B means B is removed and the message is kept. A
                     // message with only inactive signals, or with none, is removed.
                     if ( removeUnselectedSignals )
                     {
                        bool signalsLeftInMessage = false;
                        foreach ( IJ1939Signal signal in oldMessage.Value.GetSignalList() )
                        {
                           if ( !signal.Active )
                           {
                              oldMessage.Value.RemoveSignal( signal );
                           }
                           else
                           {
                              signalsLeftInMessage = true;
                           }
                        }

                        if ( !signalsLeftInMessage )
                        {
                           j1939Proto.RemoveJ1939Message( oldMessage.Value );
                        }
                     }
                     break;
                  }
               case MissingSignalHandling.DisableMissingSignals:
                  {
                     foreach ( IJ1939Signal signal in oldMessage.Value.GetSignalList() )
                     {
                                // DisableMissingSignals keeps the message and its signals but
                                // deactivates every one of them.
                                signal.Active = false;
                     }
                     break;
                  }
            }
         }
      }

      #endregion
   }
}
