/*
 * Prepares the import dialog when its form loads. It sets the window caption from the source
 * file's extension, and for XML files also from the first signal's protocol type and the importer.
 * It wraps the protocol's DAQ lists or GMLan transmission classes in dialog-side list objects
 * configured from the importer factory's capabilities, renaming them when an earlier import of the
 * same file is found. Each non-virtual signal is then pointed at the matching wrapper, J1939 CAN
 * IDs are adjusted against their message mask, and the signal list is bound to the grid while a
 * shared progress dialog is shown. FindSignalDaqList picks the list for XCP signals when several
 * wrappers share the same key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;

namespace CALVETIX.Import.Dialog
{
    /// <summary>
    /// Dialog view to import a file
    /// </summary>
    public partial class ImportDialog : IPEForm
    {
        /// <summary>
        /// ImportDialog_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportDialog_Load(object sender, EventArgs e)
        {
            // Project.SourceFilename supplies both the extension that selects the caption and the
            // directory later used as the grid's default CSV filter folder.
            FileInfo fileInfo = new FileInfo(Project.SourceFilename);

            // ToUpper makes the match case-insensitive, so "a.a2l" and "A.A2L" give the same
            // caption; an extension not listed here leaves the caption empty before any connector
            // name is appended.
            switch (fileInfo.Extension.ToUpper())
            {
                case ".A2L":
                    Text = Resources.DIALOG_CAPTION_IMPORT_A2L;
                    break;
                case ".DBC":
                case ".JBC":
                    Text = Resources.DIALOG_CAPTION_IMPORT_DBC;
                    break;
                case ".LDF":
                    Text = Resources.DIALOG_CAPTION_IMPORT_LDF;
                    break;
                // An .XML extension is shared by several formats, so the caption comes from the
                // protocol type of the first signal; reading SignalList[0] requires at least one
                // signal.
                case ".XML":
                    switch (Project.SignalList[0].ProtocolType)
                    {
                        case ProtocolTypes.FreeRunning:
                            // For free-running signals the caption depends on the importer in use:
                            // the Fibex importer gets the Fibex caption, every other importer the
                            // DBC caption.
                            if(handler.Importer is FibexImporter.FibexImporter)
                            {
                                Text = Resources.DIALOG_CAPTION_IMPORT_FIBEX;
                            }
                            else
                            {
                                Text = Resources.DIALOG_CAPTION_IMPORT_DBC;
                            }
                            break;
                        case ProtocolTypes.GMLan:
                        case ProtocolTypes.UDSonEthernet:
                            Text = Resources.DIALOG_CAPTION_IMPORT_DBC;
                            break;
                        case ProtocolTypes.LIN:
                            Text = Resources.DIALOG_CAPTION_IMPORT_LDF;
                            break;
                        case ProtocolTypes.FlexRay:
                            Text = Resources.DIALOG_CAPTION_IMPORT_FIBEX;
                            break;
                        case ProtocolTypes.UDS:
                            Text = Resources.DIALOG_CAPTION_IMPORT_UDS_XML;
                            break;
                        case ProtocolTypes.SomeIp:
                            Text = Resources.DIALOG_CAPTION_IMPORT_FIBEX;
                            break;
                        case ProtocolTypes.Pdu:
                            Text = Resources.DIALOG_CAPTION_IMPORT_FIBEX;
                            break;
                        default:
                            Text = string.Empty;
                            break;
                    }
                    break;
                case ".ARXML":
                    Text = Resources.DIALOG_CAPTION_IMPORT_AUTOSAR;
                    break;
                case ".ODX":
                    Text = Resources.DIALOG_CAPTION_IMPORT_ODX;
                    break;
                case ".PDX":
                    Text = Resources.DIALOG_CAPTION_IMPORT_UDS_XML;
                    break;
                default:
                    Text = string.Empty;
                    break;
            }

            // The connector name is appended only when a connector exists and its name is
            // non-empty, e.g. caption "X" with connector "CAN1" becomes "X: CAN1".
            if(Project.Connector != null && !string.IsNullOrEmpty(Project.Connector.Name))
            {
                Text += ": " + Project.Connector.Name;
            }

            // Points the grid's CSV filter file dialog at the folder that holds the imported file.
            ipeGridViewSignals.OptionsFilter.CSVFileFilterDefaultDirectory = fileInfo.DirectoryName;

            // When the factory does not implement the importer interface the cast yields null, and
            // the capability lookups below fall back to unlimited polling channels and no
            // combining, bit mask or splitting.
            IAcquisitionFactoryImporter importerFactory = factory as IAcquisitionFactoryImporter;

            // The first signal's protocol type stands for the whole list; it selects the wrapping
            // branch below, and a protocol type with no case there adds nothing to daqLists.
            ProtocolTypes ptype = Project.SignalList[0].ProtocolType;
            List<IDaqList> oldDaqLists = null;

            switch (ptype)
            {
                case ProtocolTypes.CCP:
                    // The CCP protocol is taken as the first signal's grandparent, and the
                    // protocol's parent is taken as the ECU.
                    ICcpProtocol ccpProtocol = (ICcpProtocol)Project.SignalList[0].Parent.Parent;

                    // Determine the maximum number of ccp polling channels
                    int maxChannels = importerFactory == null ? Int32.MaxValue : importerFactory.GetMaxPollingChannelCount(ptype);
                    // Capabilities are looked up once per protocol type and copied onto every
                    // wrapped list below.
                    bool canCombineSignals = importerFactory == null ? false : importerFactory.CanCombineSignals(ptype);
                    // The conditional operator binds last, so the bit mask is considered only when
                    // the factory supports it for this protocol and the handler does not ask to
                    // ignore it.
                    bool considerBitMask = importerFactory == null ? false : importerFactory.ConsiderBitMask(ptype) && !handler.IgnoreBitMask;
                    bool canSplitSignals = importerFactory == null ? false : importerFactory.CanSplitSignals(ptype);

                    // try to find olds daqLists by searching for a older IEcu
                    IEcu ccpEcu = (IEcu)ccpProtocol.Parent;
                    if (ccpEcu != null && handler != null)
                    {
                        // Looks for ECUs imported earlier from the same A2L file and source path;
                        // only the first ECU returned is used.
                        List<IEcu> oldEcus = handler.FindOldEcusFromSameFile(ccpEcu.A2LFile, ccpEcu.SourcePath, false);
                        if(oldEcus.Count > 0)
                        {
                            // The old lists are kept only for name comparison; their first CCP
                            // protocol supplies them, and an empty result skips the renaming
                            // below.
                            oldDaqLists = oldEcus[0].GetChildList().OfType<ICcpProtocol>().ToArray()[0].DaqLists.Cast<IDaqList>().ToList();
                        }
                    }

                    // Collect the DAQ Lists (new generation)
                    foreach (ICcpDaqList ccpDaqList in ccpProtocol.DaqLists)
                    {
                        // Each protocol DAQ list is wrapped in a dialog object that carries the
                        // capability settings; later steps work on these wrappers, not on the
                        // protocol lists.
                        ImportedCcpDaqList newDaqList = new ImportedCcpDaqList(ccpDaqList)
                        {
                            MaxPollingChannelCount = maxChannels,
                            CanCombineSignals = canCombineSignals,
                            ConsiderBitMask = considerBitMask,
                            CanSplitSignals = canSplitSignals
                        };

                        
                        if(oldDaqLists != null && oldDaqLists.Count > 0)
                        {
                            // Old lists are matched by name, event number and list number, and
                            // only the first match is used.
                            IList<IDaqList> matchingOldDaqLists = ImportHandlerNoUi.FindDaqListsByNameAndEventNumberAndListNumberFromList(oldDaqLists, newDaqList);
                            
                            // Renaming happens only when a match exists and its name differs from
                            // the new name.
                            if( matchingOldDaqLists.Count > 0 && !newDaqList.Name.Equals(matchingOldDaqLists[0].Name))
                            {
                                // If the old name equals the new list's key, the key alone becomes
                                // the name; otherwise the key is followed by the old name in
                                // brackets, e.g. key "DAQ1" and old name "Fast" give "DAQ1
                                // (Fast)".
                                if(newDaqList.ListKey.Equals(matchingOldDaqLists[0].Name))
                                {
                                    newDaqList.Name = newDaqList.ListKey;
                                }
                                else
                                {
                                    newDaqList.Name = newDaqList.ListKey + " (" + matchingOldDaqLists[0].Name + ")";
                                }
                            }
                        }

                        // daqLists is filled here and read again below when signals are pointed at
                        // their wrappers; this method only adds to it.
                        daqLists.Add(newDaqList);
                    }

                    // Create the dummy protocol
                    dummyProto = CreateDummyCcpProtocol((ImportedProtocolCcp)ccpProtocol);
                    break;

                case ProtocolTypes.XCPonCAN:
                case ProtocolTypes.XCPonCANFD:
                case ProtocolTypes.XCPonUDP:
                case ProtocolTypes.XCPonTCP:
                case ProtocolTypes.XCPonTCPfx:
                    // All XCP transports share this path; the protocol is again the first signal's
                    // grandparent and its parent the ECU.
                    IXcpProtocol xcpProtocol = (IXcpProtocol)Project.SignalList[0].Parent.Parent;

                    // Determine the maximum number of xcp polling channels
                    maxChannels = importerFactory == null ? Int32.MaxValue : importerFactory.GetMaxPollingChannelCount(ptype);
                    // These assignments reuse variables declared in the CCP section, since all
                    // sections of a switch share one scope; each section assigns them before use.
                    canCombineSignals = importerFactory == null ? false : importerFactory.CanCombineSignals(ptype);
                    considerBitMask = importerFactory == null ? false : importerFactory.ConsiderBitMask(ptype) && !handler.IgnoreBitMask;
                    canSplitSignals = importerFactory == null ? false : importerFactory.CanSplitSignals(ptype);

                    // try to find olds daqLists by searching for a older IEcu
                    IEcu xcpEcu = (IEcu)xcpProtocol.Parent;
                    if (xcpEcu != null && handler != null)
                    {
                        List<IEcu> oldEcus = handler.FindOldEcusFromSameFile(xcpEcu.A2LFile, xcpEcu.SourcePath, false);
                        if(oldEcus.Count > 0)
                        {
                            // The old lists come from the first XCP protocol of the first matching
                            // old ECU; OfType keeps only entries that are DAQ lists.
                            oldDaqLists = oldEcus[0].GetChildList().OfType<IXcpProtocol>().ToArray()[0].DaqListList.OfType<IDaqList>().ToList();
                        }
                    }

                    // XcpPredefinedDaqListI generation
                    if (ptype == ProtocolTypes.XCPonCAN || ptype == ProtocolTypes.XCPonCANFD)
                    {
                        // CAN and CAN FD transports use the CAN-specific wrapper classes; other
                        // transports take the else branch, which runs the same steps with the
                        // generic classes.
                        foreach (IXcpDaqList dlist in xcpProtocol.DaqListList)
                        {
                            ImportedXcpDaqList newDaqList;
                            // Only an IsPredefined value of true selects the predefined wrapper;
                            // the wrapper class chosen here decides how signals are assigned
                            // later.
                            if (dlist.IsPredefined == true)
                            {
                                newDaqList = new ImportedXcpPredefinedDaqListCan(dlist, xcpProtocol)
                                {
                                    MaxPollingChannelCount = maxChannels,
                                    CanCombineSignals = canCombineSignals,
                                    ConsiderBitMask = considerBitMask,
                                    CanSplitSignals = canSplitSignals
                                };
                            }
                            else
                            {
                                newDaqList = new ImportedXcpDaqListCan(dlist, xcpProtocol)
                                {
                                    MaxPollingChannelCount = maxChannels,
                                    CanCombineSignals = canCombineSignals,
                                    ConsiderBitMask = considerBitMask,
                                    CanSplitSignals = canSplitSignals
                                };

                            }

                            // cpu data only XcpDaqLists
                            var xcpDaqListImporter = dlist as IXcpDaqListImporter;
                            // CPU load data is copied only when the source list also implements
                            // the importer interface that carries it; other wrappers keep their
                            // own values.
                            if(xcpDaqListImporter != null)
                            {
                                newDaqList.SetCpuLoadDaq(xcpDaqListImporter.CpuLoadDaq);
                                newDaqList.SetCpuLoadStim(xcpDaqListImporter.CpuLoadStim);
                                newDaqList.CpuLoadOdtFactorQueue = xcpDaqListImporter.CpuLoadOdtFactorQueue;
                                newDaqList.CpuLoadOdtElementLoad = xcpDaqListImporter.CpuLoadOdtElementLoad;

                            }

                            if (oldDaqLists != null && oldDaqLists.Count > 0)
                            {
                                // Same old-name matching as in the CCP case, so a renamed list
                                // shows its key together with the earlier name.
                                IList<IDaqList> matchingOldDaqLists = ImportHandlerNoUi.FindDaqListsByNameAndEventNumberAndListNumberFromList(oldDaqLists, newDaqList);

                                if (matchingOldDaqLists.Count > 0 && !newDaqList.Name.Equals(matchingOldDaqLists[0].Name))
                                {
                                    if (newDaqList.ListKey.Equals(matchingOldDaqLists[0].Name))
                                    {
                                        newDaqList.Name = newDaqList.ListKey;
                                    }
                                    else
                                    {
                                        newDaqList.Name = newDaqList.ListKey + " (" + matchingOldDaqLists[0].Name + ")";
                                    }
                                }
                            }

                            daqLists.Add(newDaqList);
                        }
                    }
                    else
                    {
                        // Non-CAN XCP transports go through the same wrapping, CPU-load and
                        // renaming steps with the generic wrapper classes.
                        foreach (IXcpDaqList dList in xcpProtocol.DaqListList)
                        {
                            ImportedXcpDaqList newDaqList;
                            if (dList.IsPredefined == true)
                            {
                                newDaqList = new ImportedXcpPredefinedDaqList(dList, xcpProtocol)
                                {
                                    MaxPollingChannelCount = maxChannels,
                                    CanCombineSignals = canCombineSignals,
                                    ConsiderBitMask = considerBitMask,
                                    CanSplitSignals = canSplitSignals
                                };
                            }
                            else
                            {
                                newDaqList = new ImportedXcpDaqList(dList, xcpProtocol)
                                {
                                    MaxPollingChannelCount = maxChannels,
                                    CanCombineSignals = canCombineSignals,
                                    ConsiderBitMask = considerBitMask,
                                    CanSplitSignals = canSplitSignals
                                };
                                
                            }

                            // cpu data only XcpDaqLists
                            var xcpDaqListImporter = dList as IXcpDaqListImporter;
                            if (xcpDaqListImporter != null)
                            {
                                newDaqList.SetCpuLoadDaq(xcpDaqListImporter.CpuLoadDaq);
                                newDaqList.SetCpuLoadStim(xcpDaqListImporter.CpuLoadStim);
                                newDaqList.CpuLoadOdtFactorQueue = xcpDaqListImporter.CpuLoadOdtFactorQueue;
                                newDaqList.CpuLoadOdtElementLoad = xcpDaqListImporter.CpuLoadOdtElementLoad;

                            }


                            if (oldDaqLists != null && oldDaqLists.Count > 0)
                            {
                                IList<IDaqList> matchingOldDaqLists = ImportHandlerNoUi.FindDaqListsByNameAndEventNumberAndListNumberFromList(oldDaqLists, newDaqList);

                                if (matchingOldDaqLists.Count > 0 && !newDaqList.Name.Equals(matchingOldDaqLists[0].Name))
                                {
                                    if (newDaqList.ListKey.Equals(matchingOldDaqLists[0].Name))
                                    {
                                        newDaqList.Name = newDaqList.ListKey;
                                    }
                                    else
                                    {
                                        newDaqList.Name = newDaqList.ListKey + " (" + matchingOldDaqLists[0].Name + ")";
                                    }
                                }
                            }

                            daqLists.Add(newDaqList);
                        }
                    }
                    // Create the dummy protocol
                    dummyProto = CreateDummyXcpProtocol((ImportedProtocolXcp)xcpProtocol);
                    break;

                case ProtocolTypes.GMLan:
                    // GMLan has no DAQ lists, so its transmission classes are wrapped instead,
                    // with the request rate converted to an int.
                    IGmLanProtocol gmLanProtocol = (IGmLanProtocol)Project.SignalList[0].Parent.Parent;

                    // GmLan request rate
                    foreach (ITransmissionClass transmissionClass in gmLanProtocol.TransmissionClassList)
                    {
                        ImportedGmLanTransmissionClass newDaqList = new ImportedGmLanTransmissionClass(transmissionClass) { RequestRate = Convert.ToInt32(transmissionClass.RequestRate) };

                        // Only one signal per channel is allowed
                        newDaqList.MaxPollingChannelCount = 1;
                        // These fixed settings bypass the factory: one polling channel and no
                        // combining, bit mask or splitting for every transmission class.
                        newDaqList.CanCombineSignals = false;
                        newDaqList.ConsiderBitMask = false;
                        newDaqList.CanSplitSignals = false;

                        daqLists.Add(newDaqList);
                    }
                    break;
            }
            

            // Signals are reassigned only when the switch produced wrappers; other protocol types
            // keep their signals' existing DAQ list references.
            if(daqLists.Count > 0)
            {
                // When any wrapper is of the predefined XCP class, signals are assigned through
                // FindSignalDaqList, which chooses among all lists with the same key; otherwise
                // the first list with the same key is taken.
                bool isOldImport = false;
                foreach(ImportedDialogDaqList daqList in daqLists)
                {
                    if(daqList is ImportedXcpPredefinedDaqList)
                    {
                        isOldImport = true;
                        break;
                    }
                }

                // Virtual signals keep their list; every other signal gets the wrapper with equal
                // name, event number, list number and DAQ type.
                foreach (IImportDialogSignal sig in Project.SignalList)
                {
                    // Signals have to be appended to the DAQ Lists
                    if (sig.SignalType != ImportedSignalType.Virtual)
                    {
                        ImportedDialogDaqList reference;
                        // fix for odt lists we can only find again over the daqlist name
                        if (!isOldImport)
                        {
                            reference = daqLists.Find(o => o.Name.Equals(sig.DaqList.Name)
                                && o.EventNumber == sig.DaqList.EventNumber
                                && o.ListNumber == sig.DaqList.ListNumber
                                && o.DaqType == sig.DaqList.DaqType);

                            // With no matching wrapper the signal keeps its original list
                            // reference.
                            if (reference != null)
                            {
                                sig.DaqList = reference;
                            }
                        }
                        // try to find sort it into new daq list
                        else
                        {
                            List<ImportedDialogDaqList> candidateDaqLists = daqLists.FindAll(o => o.Name.Equals(sig.DaqList.Name)
                                && o.EventNumber == sig.DaqList.EventNumber
                                && o.ListNumber == sig.DaqList.ListNumber
                                && o.DaqType == sig.DaqList.DaqType);

                            // No candidate means no change, and the signal keeps its current list.
                            if (candidateDaqLists.Count < 1)
                                continue;

                            // FindSignalDaqList returns null for non-XCP signals and when nothing
                            // matches, which also leaves the signal unchanged.
                            reference = FindSignalDaqList(candidateDaqLists, sig);
                            if (reference != null)
                            {
                                sig.DaqList = reference;
                            }
                        }
                    }
                }
            }

            // J1939 adjustment applies only to free-running protocols that report IsJ1939; the
            // loop casts every signal to a CAN DB signal and its parent to a CAN message.
            if (ptype == ProtocolTypes.FreeRunning && ((IFreeRunningProtocol)Project.SignalList[0].Protocol).IsJ1939 == true)
            {
                // The CAN ID has to be set in the signal is will also be 
                // set in the message
                foreach (ImportedCanDbSignal signal in Project.SignalList)
                {
                    ImportedCanMessage canMessage = (ImportedCanMessage)signal.Parent;
                    uint canId = signal.CanID;

                    // ID bytes not covered by the message mask are normalised: an unmasked low
                    // byte is cleared, an unmasked second byte set to all ones, e.g. ID 0x0CF00401
                    // with mask 0x03FF0000 becomes 0x0CF00400, then 0x0CF0FF00.
                    if ((canMessage.CanMask & 0xff) == 0)
                    {
                        canId &= ~(uint)0xff;
                    }
                    if ((canMessage.CanMask & 0xff00) == 0)
                    {
                        canId |= 0xff00;
                    }
                    // The same value goes to signal and message so both agree; a message with
                    // several signals is written once per signal.
                    signal.CanID = canId;
                    canMessage.CanID = canId;
                }
            }

            // Only the ASAP2 importer supplies functional groups and group groups, so it alone can
            // keep the panel's original contents.
            var asap2Importer = handler.Importer as ASAP2Importer.ASAP2Importer;

            if (asap2Importer != null)
            {
                List<FunctionalGroup> functionalGroups = asap2Importer.FunctionalGroups;
                List<GroupGroup> groupGroups = asap2Importer.GroupGroups;
                if (functionalGroups.Count < 1 && groupGroups.Count < 1)
                {
                    // When there are no groups of either kind, or the importer is not ASAP2, the
                    // panel's controls are replaced by the signal grid alone.
                    ipeSplitContainer6.Panel1.Controls.Clear();
                    ipeSplitContainer6.Panel1.Controls.Add(ipeGridSignals);
                }
            }
            else
            {
                ipeSplitContainer6.Panel1.Controls.Clear();
                ipeSplitContainer6.Panel1.Controls.Add(ipeGridSignals);
            }

            // The progress dialog is a shared instance; the finally block releases it even if
            // setting up the grid throws.
            IProgress progressDialog = null;

            try
            {
                // AcquireInstance may return null, in which case the work below runs without a
                // progress display.
                progressDialog = IPEThreadedProgressDialog.AcquireInstance();
                if (progressDialog != null)
                {
                    // The abort button is disabled, so the sorting step cannot be cancelled from
                    // the progress dialog.
                    progressDialog.AbortButtonEnabled = false;
                    progressDialog.Caption = handler.GetImporterProgressCaption();
                    progressDialog.Delay = 500;
                    progressDialog.Maximum = 0;
                    progressDialog.StatusTextLinesCount = 1;
                    progressDialog.StatusText = Resources.PROGRESS_TEXT_SORTING_SIGNALS;
                    progressDialog.AdaptToSkin(CommonSkins.GetSkin(LookAndFeel));
                    // The handler's default look and feel, when present, passes its skin
                    // assemblies to the progress dialog; otherwise null is passed.
                    progressDialog.Start(this, handler.defaultLookAndFeel != null ? handler.defaultLookAndFeel.SkinAssemblies : null);
                }

                // IPv6 support is read from the bus connector for the protocol type found above.
                supportsIPv6 = handler.BusConnector.SupportsEthernetIpV6(ptype);

                // Assign the Signal list to the table
                ipeGridSignals.DataSource = Project.SignalList;
            }
            finally
            {
                // The instance is released only if one was acquired.
                if (progressDialog != null)
                {
                    progressDialog.ReleaseInstance();
                }
            }
        }

        /// <summary>
        /// Picks a list from candidates that already share the signal's key: first a predefined XCP
        /// list whose ODT entries hold the signal's address, then the first non-predefined list
        /// with the same name, event number, list number and DAQ type, else null.
        /// </summary>
        private ImportedDialogDaqList FindSignalDaqList(List<ImportedDialogDaqList> lists, IImportDialogSignal sig)
        {
            // xcp can handle multiple datalist, so we have to catch this
            IXcpSignal xsig = sig as IXcpSignal;


            // Only XCP signals carry an address here, so any other signal gets null and keeps its
            // list.
            if (xsig == null)
                return null;

            foreach (ImportedDialogDaqList daqList in lists)
            {
                if(daqList is ImportedXcpPredefinedDaqList)
                {
                    // The as cast repeats the is check above, so predefinedDaqList is never null here.
                    ImportedXcpPredefinedDaqList predefinedDaqList = daqList as ImportedXcpPredefinedDaqList;
                    if(predefinedDaqList != null)
                    {
                        foreach (IOdt odt in predefinedDaqList.OdtList)
                        {
                            foreach (IOdtEntry odtEntry in odt.OdtEntries)
                            {
                                // A match needs both address and address extension to be equal;
                                // the first matching entry in list and ODT order wins.
                                if(odtEntry.Address == xsig.Address && odtEntry.AddressExt == xsig.AddressExt)
                                {
                                    return predefinedDaqList;
                                }
                            }
                        }
                    }
                }
            }

            // Used when no predefined list holds the address: the same key comparison that built
            // the candidates, limited to non-predefined lists.
            foreach (ImportedDialogDaqList daqList in lists)
            {
                if (!(daqList is ImportedXcpPredefinedDaqList)
                    && daqList.Name.Equals(sig.DaqList.Name)
                    && daqList.EventNumber == sig.DaqList.EventNumber
                    && daqList.ListNumber == sig.DaqList.ListNumber
                    && daqList.DaqType == sig.DaqList.DaqType)
                {
                    return daqList;
                }
            }

            // Null tells the caller to leave the signal's list unchanged.
            return null;
        }
    }
}
