using CALVETIX.Import.Handler.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Import.Interfaces;

namespace CALVETIX.Import.Handler
{
  /// <summary>
  /// SynchronizingObject for synchronizing the ECUs.
  /// Is most important part of the ImportHandler!
  /// 
  /// Used to compare the ECUs of the imported project with the ECUs 
  /// of the different imported .pfas/fibex files and update.
  /// First childs are the protocols.
  /// </summary>
  /// <threadsafety static="true" instance="false"/>
  /// <seealso cref="CALVETIX.Import.Interfaces.ISynchronizableImporterObject"/>
  public class SynchronizingEcu : SynchronizingObject
  {

    #region Data
    /// <summary>
    /// Resource name of epk
    /// </summary>
    private const string PROPERTY_EPK = "Epk";
    /// <summary>
    /// Resource name of epk address
    /// </summary>
    private const string PROPERTY_EPK_ADDRESS = "EpkAddress";
    /// <summary>
    /// Resource name of sgbd
    /// </summary>
    private const string PROPERTY_SGBD = "DescriptionFile";
    /// <summary>
    /// Resource name of version
    /// </summary>
    private const string PROPERTY_VERSION = "Version";
    /// <summary>
    /// The names of all properties supported by this object
    /// </summary>
    private static readonly string[] supportedProperties = new string[] { "Epk", "EpkAddress", "DescriptionFile", "Version" };
    /// <summary>
    /// Current step of progress
    /// </summary>
    private int step;
    #endregion

    #region Constructor

    /// <summary>
    /// The one and only constructor of this important class <br/>
    /// Determines which SynchronizingObjects to construct
    /// </summary>
    /// <param name="importHandler">ImportHandler: Used to surface error messages</param>
    /// <param name="ecu">The ECU we want to update</param>
    /// <param name="old">The old ECU we want to use</param>
    /// <param name="missingSignalHandling">The option to deal with missing signals in the project, but found in the .pfa</param>
    /// <param name="syncByNameOnly">The option to enable, disable the synchronization by shorten name of unknown protocols</param>
    /// <param name="changeProtocolType">The option to allow changing protocol types like CanFD -> CAN</param>
    public SynchronizingEcu(ImportHandlerNoUi importHandler, IEcu ecu, IEcu old, MissingSignalHandling missingSignalHandling, bool syncByNameOnly, bool changeProtocolType)
      : base(ecu, null, old as ISynchronizableImporterObject, SynchronizingObject.ImporterObjectType.ECU)
    {

      this.Handler = importHandler;
      objectTypeName = Resources.PROPERTY_GRID_CAPTION_ECU;

      // old is dereferenced here and in the protocol loop with no null check, so this constructor
      // needs an existing ECU.
      TestProperties(ecu, old);

      // Sort the protocols of the new ecu
      foreach (IImportedProtocol newProt in ecu.Protocols)
      {
        // Look in the old ecu
          foreach (IProtocol oldProt in old.Protocols)
          {
              // Each new protocol is paired with the first old protocol of a compatible type; the
              // break stops the search, so any later old protocol of the same type is never paired
              // with it.
              if (oldProt is ICcpProtocol && newProt is ICcpProtocol)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolCcp(this, (ICcpProtocol)newProt, (ICcpProtocol)oldProt, missingSignalHandling));
                    break;
                }
                else if (oldProt is IKwpOnCanProtocol && newProt is IKwpOnCanProtocol)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolKwpOnCan(this, (IKwpOnCanProtocol)newProt, (IKwpOnCanProtocol)oldProt, missingSignalHandling));
                    break;
                }
                else if (oldProt is IXcpProtocol && newProt is IXcpProtocol)
                {
                    // CAN FD is tested before plain CAN; the next branch excludes CAN FD on both
                    // sides, so a CAN FD pair cannot end up as plain CAN.
                    if (oldProt is IXcpProtocolCanFd && newProt is IXcpProtocolCanFd)
                    {
                        //###Protocol-type found###
                        childs.Add(new SynchronizingProtocolXcpOnCanFd(this, (IXcpProtocol)newProt, (IXcpProtocol)oldProt, missingSignalHandling));
                        break;
                    }
                    else if (oldProt is IXcpProtocolCan && !(oldProt is IXcpProtocolCanFd) && newProt is IXcpProtocolCan && !(newProt is IXcpProtocolCanFd))
                    {
                        //###Protocol-type found###
                        childs.Add(new SynchronizingProtocolXcpOnCan(this, (IXcpProtocol)newProt, (IXcpProtocol)oldProt, missingSignalHandling));
                        break;
                    }
                    else if (changeProtocolType && oldProt is IXcpProtocolCan && newProt is IXcpProtocolCanFd)
                    {
                        //modulares System: User wants to change the protocol type!
                        //###Protocol-type found modular Sys###
                        childs.Add(new SynchronizingProtocolXcpOnCan(this, (IXcpProtocol)newProt, (IXcpProtocol)oldProt, missingSignalHandling));
                        break;
                    }
                    else if (changeProtocolType && oldProt is IXcpProtocolCanFd && newProt is IXcpProtocolCan)
                    {
                        //modulares System: User wants to change the protocol type!
                        //###Protocol-type found modular Sys###
                        childs.Add(new SynchronizingProtocolXcpOnCan(this, (IXcpProtocol)newProt, (IXcpProtocol)oldProt, missingSignalHandling));
                        break;
                    }
                    else if (oldProt is IXcpProtocolFlexRay && newProt is IXcpProtocolFlexRay)
                    {
                        //###Protocol-type found###
                        childs.Add(new SynchronizingProtocolXcpOnFlexRay(this, (IXcpProtocol)newProt, (IXcpProtocol)oldProt, missingSignalHandling));
                        break;
                    }
                    else if (oldProt is IXcpProtocolIxxatFlexRay && newProt is IXcpProtocolIxxatFlexRay)
                    {
                        //###Protocol-type found###
                        childs.Add(new SynchronizingProtocolXCPonTCPfx(this, (IXcpProtocol)newProt, (IXcpProtocol)oldProt, missingSignalHandling));
                        break;
                    }
                    else if (oldProt is IXcpProtocolUdp && newProt is IXcpProtocolUdp)
                    {
                        //###Protocol-type found###
                        childs.Add(new SynchronizingProtocolXcpOnUdp(this, (IXcpProtocol)newProt, (IXcpProtocol)oldProt, missingSignalHandling));
                        break;
                    }
                    else if (oldProt is IXcpProtocolTcp && newProt is IXcpProtocolTcp && !((oldProt is IXcpProtocolIxxatFlexRay) || (newProt is IXcpProtocolIxxatFlexRay)))
                    {
                        //###Protocol-type found###
                        childs.Add(new SynchronizingProtocolXcpOnTcp(this, (IXcpProtocol)newProt, (IXcpProtocol)oldProt, missingSignalHandling));
                        break;
                    }
                    // Any XCP pair that no branch above matched continues the search, so later
                    // old protocols still get checked against this new protocol.
                    continue;
                }
                else if (oldProt is IFreeRunningProtocol && newProt is IFreeRunningProtocol)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolFreeRunning(this, (IFreeRunningProtocol)newProt, (IFreeRunningProtocol)oldProt, missingSignalHandling, syncByNameOnly));
                    break;
                }
                else if (oldProt is ILinProtocol && newProt is ILinProtocol)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolLin(this, (ILinProtocol)newProt, (ILinProtocol)oldProt, missingSignalHandling, syncByNameOnly));
                    break;
                }
                else if (oldProt is IJ1939Protocol && newProt is IJ1939Protocol)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolJ1939(this, (IJ1939Protocol)newProt, (IJ1939Protocol)oldProt, missingSignalHandling, syncByNameOnly));
                    break;
                }
                else if (oldProt is IUdsProtocolEth && newProt is IUdsProtocolEth)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolUdsOnEth(this, (IUdsProtocolEth)newProt, (IUdsProtocolEth)oldProt, missingSignalHandling, syncByNameOnly));
                    break;
                }
                else if (oldProt is IUdsProtocolCanFd && newProt is IUdsProtocolCanFd)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolUdsOnCANfd(this, (IUdsProtocolCanFd)newProt, (IUdsProtocolCanFd)oldProt, missingSignalHandling, syncByNameOnly));
                    break;
                }
                else if (oldProt is IUdsProtocol && newProt is IUdsProtocol)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolUds(this, (IUdsProtocol)newProt, (IUdsProtocol)oldProt, missingSignalHandling, syncByNameOnly));
                    break;
                }
                else if (oldProt is IFlexRayProtocol && newProt is IFlexRayProtocol)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolFlexRay(this, (IFlexRayProtocol)newProt, (IFlexRayProtocol)oldProt, missingSignalHandling, syncByNameOnly));
                    break;
                }
                else if (oldProt is IGmLanProtocol && newProt is IGmLanProtocol)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolGmLan(this, (IGmLanProtocol)newProt, (IGmLanProtocol)oldProt, missingSignalHandling));
                    break;
                }
                else if (oldProt is ISomeIpProtocol && newProt is ISomeIpProtocol)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolSomeIp(this, (ISomeIpProtocol)newProt, (ISomeIpProtocol)oldProt, missingSignalHandling, syncByNameOnly));
                    break;
                }
                else if (oldProt is IPduProtocol && newProt is IPduProtocol)
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolPdu(this, (IPduProtocol)newProt, (IPduProtocol)oldProt, missingSignalHandling, syncByNameOnly));
                    break;
                }
                else if ((oldProt is IDltProtocolUdp && newProt is IDltProtocolUdp) || (oldProt is IDltProtocolTcp && newProt is IDltProtocolTcp))
                {
                    //###Protocol-type found###
                    childs.Add(new SynchronizingProtocolDltEthernet(this, (IDltProtocolEthernet)newProt, (IDltProtocolEthernet)oldProt, missingSignalHandling, syncByNameOnly));
                    break;
                }
            }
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
        case PROPERTY_EPK:
          ((IEcu)prop.ImporterObject).Epk = (string)prop.OldValue;
          break;
        case PROPERTY_EPK_ADDRESS:
          ((IEcu)prop.ImporterObject).EpkAddress = (uint)prop.OldValue;
          break;
        case PROPERTY_SGBD:
          ((IEcu)prop.ImporterObject).Sgbd = (string)prop.OldValue;
          break;
        case PROPERTY_VERSION:
          ((IEcu)prop.ImporterObject).Version = (string)prop.OldValue;
          break;
      }
    }

    /// <summary>
    /// Get the IBusConnector instance of the ImportHandler
    /// </summary>
    internal IBusConnectorImporter Connector
    {
      // Connector, Factory and FireErrorMessage all go through Handler, which only the public
      // constructor sets.
      get { return this.Handler.BusConnector; }
    }

    /// <summary>
    /// Get the Factory instance of the ImportHandler
    /// </summary>
    internal IAcquisitionFactory Factory
    {
      get { return this.Handler.Factory; }
    }

    /// <summary>
    /// Show an error message to the user. May be displayed in a messagebox or added to the ErrorHandlingGrid.
    /// </summary>
    internal void FireErrorMessage(string msg, Shared.Base.ErrorHandling.MessageType type, bool addToGrid = false)
    {
      this.Handler.FireErrorMessage(msg, type, addToGrid);
    }

    #region Progress Handling
    /// <summary>
    /// Initialize progress bar
    /// </summary>
    /// <param name="max">The maximum for the progress bar</param>
    internal void SetupProgress(int max)
    {
      // Max starts at 100
      Handler.SetProgressMaximum((Math.Max(max / 100, 1)));
      Handler.SetProgressStatus(Resources.PROGRESS_TEXT_COMPARING_SIGNALS);
      Handler.SetProgressCaption(Resources.PROGRESS_TEXT_SYNCHRONIZING_SIGNALS);

      // Resetting step here makes the next PerformStep come after exactly 100 calls of
      // PerformProgressStep.
      step = 0;
    }

    /// <summary>
    /// Shows that we did a progresssstep and updates the progress bar in certain intervals.
    /// Needed becaus editing values on UI thread is very time consuming
    /// </summary>
    internal void PerformProgressStep()
    {
        step++;
      // The handler is called only once per 100 steps, which keeps progress updates on the UI
      // thread rare.
      if (step >= 100)
      {
        Handler.PerformStep();
        step = 0;
      }
    }
    #endregion

    /// <summary>
    /// Test all properties if they need to be updated
    /// </summary>
    /// <param name="ecu">ECU to update</param>
    /// <param name="old">Old ECU</param>
    private void TestProperties(IEcu ecu, IEcu old)
    {
      // EPK
      CompareProperty(PROPERTY_EPK, old.Epk, ecu.Epk, Resources.PROPERTY_GRID_PROJECT_PROP_ECU_EPK);
      // EPK Address
      CompareProperty(PROPERTY_EPK_ADDRESS, old.EpkAddress, ecu.EpkAddress, Resources.PROPERTY_GRID_PROJECT_PROP_ECU_EPK_ADDRESS);
      // Sgbd
      CompareProperty(PROPERTY_SGBD, old.Sgbd, ecu.Sgbd, Resources.PROPERTY_GRID_PROJECT_PROP_ECU_SGBD);
      // Version
      CompareProperty(PROPERTY_VERSION, old.Version, ecu.Version, Resources.PROPERTY_GRID_PROJECT_PROP_ECU_VERSION );
    }
  }
}
