/*
 * Builds acquisition model objects (ECUs, protocols, DAQ lists, signals, messages, diagnostic and
 * scaling objects) for two factory interfaces by finding a matching MalTemplate under a root
 * template and creating a node from it. Most creators follow one chain: find the
 * MalEcuConfiguration child of rootTemplate, then find the class-specific template beneath it (or
 * beneath the ECU's own template for ECU-bound protocols). The chain then calls
 * MalNode.CreateFromMalTemplate with the shared documentIdServer, casts to the concrete type,
 * attaches the template with AssignMalTemplate and usually applies ConfigureFromDefault. In these
 * creators a missing template or a null node returns null instead of throwing. Other members
 * return plain new objects, throw NotAvailableException, or answer capability queries from
 * template MaxCount values and Options bits, all reading the same two readonly fields.
 */
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Base;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// Implements both factory interfaces over one root template. Nothing is cached between calls,
	/// so each template-backed creator repeats its whole template search every time it is invoked.
	/// </summary>
	public class AcquisitionNodeCreator : IAcquisitionFactory, IAcquisitionFactoryImporter
	{
        /// <summary>
        /// Top of the template tree. Every template-backed creator first looks up its
        /// MalEcuConfiguration child here, and the capability queries read their protocol and DAQ
        /// list templates below that same child.
        /// </summary>
        private readonly MalTemplate rootTemplate;
        /// <summary>
        /// Id source passed to every node construction and to each InitId call, so all objects from
        /// this factory draw their ids from the same document server.
        /// </summary>
        private readonly IDServer documentIdServer;

        /// <summary>
        /// Neither argument is checked for null. A null rootTemplate makes the first
        /// template-backed call fail with NullReferenceException, while creators that only use new,
        /// such as CreateFactorOffsetScaling or CreateDtcDop, still work.
        /// </summary>
        public AcquisitionNodeCreator(MalTemplate rootTemplate, IDServer idServer)
	    { 
            this.rootTemplate = rootTemplate;
            this.documentIdServer = idServer;
	    }
        
        /// <summary>
        /// Creates the configuration container itself from the MalEcuConfiguration template. Unlike
        /// the ECU creators it skips ConfigureFromDefault, so the returned list carries only what
        /// node construction and AssignMalTemplate set up.
        /// </summary>
        public IEcuList CreateEcuList()
        {
            // The lookup on rootTemplate passes false, searches below the configuration template
            // pass true, and searches on an ECU's own template pass false; a new creator built on
            // this pattern should keep the same flags.
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;
            
            // The hard cast lets a null result through to the check below but throws
            // InvalidCastException if the template yields a node of another type. Every
            // cast-and-check in this class works the same way, and all of these calls pass the
            // same literal 1.
            EcuConfiguration configuration = (EcuConfiguration)MalNode.CreateFromMalTemplate(ecuConfigTemplate, 1, documentIdServer);
            if (null == configuration)
                return null;

            configuration.AssignMalTemplate(ecuConfigTemplate);
            return configuration;
        }

        /// <summary>
        /// Creates an ECU from whatever MalEcu template FindChildFromClass returns under the
        /// configuration, with no regard to protocol. The overload taking ProtocolTypes picks a
        /// protocol-specific ECU template instead.
        /// </summary>
        public IEcu CreateEcu()
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate ecuTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalEcu, true);
            if (null == ecuTemplate)
                return null;
            
            Ecu ecu = (Ecu)MalNode.CreateFromMalTemplate(ecuTemplate, 1, documentIdServer);
            if (null == ecu)
                return null;
            
            // The ECU-bound protocol creators check Ecu.MalTemplate and fall back to a
            // configuration-wide search when it is null, so attaching the template here decides
            // which path they take for this ECU.
            ecu.AssignMalTemplate(ecuTemplate);
            // ConfigureFromDefault runs after AssignMalTemplate here and in every creator that
            // calls both, so defaults are always applied to a node that already has its template
            // attached.
            ecu.ConfigureFromDefault();
            return ecu;
        }

        /// <summary>
        /// Same as CreateEcu() except that FindEcu chooses the ECU template for the given protocol
        /// type. If the configuration has no template for that protocol, the result is null instead
        /// of a generic ECU.
        /// </summary>
        public IEcu CreateEcu(ProtocolTypes protocolType)
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate ecuTemplate = ecuConfigTemplate.FindEcu(protocolType);
            if (null == ecuTemplate)
                return null;
            
            Ecu ecu = (Ecu)MalNode.CreateFromMalTemplate(ecuTemplate, 1, documentIdServer);
            if (null == ecu)
                return null;
            
            ecu.AssignMalTemplate(ecuTemplate);
            ecu.ConfigureFromDefault();
            return ecu;
        }


		#region Protocol

		/// <summary>
		/// ECU-bound creator. When ecu is a concrete Ecu with a template, the free-running protocol
		/// template is taken from under that ECU's template; otherwise it is taken from under the
		/// configuration. Example: passing null skips the ECU branch and searches the whole
		/// configuration.
		/// </summary>
		public IFreeRunningProtocol CreateFreeRunningProtocol(IEcu ecu)
		{
			// The as-cast yields null both for a null argument and for IEcu objects that are not
			// Ecu, so both cases take the configuration branch, just as an Ecu without a template
			// does.
			Ecu e = ecu as Ecu;
            MalTemplate freerunProtocolTemplate;
			if (null == e || null == e.MalTemplate)
			{
                MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (null == ecuConfigTemplate)
                    return null;

				freerunProtocolTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolFreerunning, true);
			}
			else
			{
				// This branch needs no configuration lookup, so a missing MalEcuConfiguration does
				// not stop creation when the ECU already carries its own template.
				freerunProtocolTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolFreerunning, false);
			}
            if (null == freerunProtocolTemplate)
                return null;

            ProtocolFreerunning freerunProtocol = (ProtocolFreerunning)MalNode.CreateFromMalTemplate(freerunProtocolTemplate, 1, documentIdServer);
            if (null == freerunProtocol)
                return null;

            freerunProtocol.AssignMalTemplate(freerunProtocolTemplate);
            freerunProtocol.ConfigureFromDefault();
            return freerunProtocol;
		}

		/// <summary>
		/// Cloning is not offered by this factory. Every call throws NotAvailableException, so
		/// callers cannot rely on this overload and must use the IEcu one.
		/// </summary>
		public IFreeRunningProtocol CreateFreeRunningProtocol(IFreeRunningProtocol protToClone)
		{
            throw new NotAvailableException(this, "CreateFreeRunningProtocol");
		}

		/// <summary>
		/// Creates a CAN database message list. Like the other list and container creators it
		/// attaches the template but does not call ConfigureFromDefault.
		/// </summary>
		public ICanMessageList CreateCanMessageList()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

            MalTemplate messageListTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalMessageListCanDb, true);
            if (null == messageListTemplate)
                return null;

            MessageListCanDb messageList = (MessageListCanDb)MalNode.CreateFromMalTemplate(messageListTemplate, 1, documentIdServer);
            if (null == messageList)
                return null;

            messageList.AssignMalTemplate(messageListTemplate);
            return messageList;
        }

        /// <summary>
        /// Returns null when the configuration or message template is absent. Otherwise the message
        /// has its template attached and defaults applied, but no InitId call, unlike the signal
        /// creators.
        /// </summary>
        public ICanMessage CreateCanMessage()
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            // The MalMessageCanDb template is preferred. The generic CanMessage template is the
            // fallback. Both must produce a node castable to MessageCanDb, or the cast below
            // throws.
            MalTemplate canMsgTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalMessageCanDb, true);
            if (null == canMsgTemplate)
            {
                canMsgTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalMessageCanDb, true);
                if (null == canMsgTemplate)
                    return null;
            }

            MessageCanDb canMsg = (MessageCanDb)MalNode.CreateFromMalTemplate(canMsgTemplate, 1, documentIdServer);
            if (null == canMsg)
                return null;

            canMsg.AssignMalTemplate(canMsgTemplate);
            canMsg.ConfigureFromDefault();
            return canMsg;
        }

        /// <summary>
        /// Signals also get an InitId call with the document id server on top of template
        /// assignment and defaults; the CAN message and message list creators above do not.
        /// </summary>
        public ICanDBSignal CreateCanDBSignal()
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate canSigTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalCanDb, true);
            if (null == canSigTemplate)
                return null;

            SignalCanDb canSig = (SignalCanDb)MalNode.CreateFromMalTemplate(canSigTemplate, 1, documentIdServer);
            if (null == canSig)
                return null;

            canSig.AssignMalTemplate(canSigTemplate);
            canSig.InitId(documentIdServer);
            canSig.ConfigureFromDefault();
            return canSig;
        }

        /// <summary>
        /// Not template-backed: always returns a new SignalDataFilter bound to the shared id
        /// server, so it works even when rootTemplate holds no configuration template.
        /// </summary>
        public IDataFilter CreateDataFilter()
        {
            return new SignalDataFilter(this.documentIdServer);
        }

		/// <summary>
		/// LIN protocol, chosen the same way as CreateFreeRunningProtocol: the ECU's own template
		/// when one is attached, otherwise the template found under the configuration.
		/// </summary>
		public ILinProtocol CreateLinProtocol(IEcu ecu)
		{
			Ecu e = ecu as Ecu;
            MalTemplate linProtocolTemplate;
			if (null == e || null == e.MalTemplate)
			{
                MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (null == ecuConfigTemplate)
                    return null;

				linProtocolTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolLin, true);
			}
			else
			{
				linProtocolTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolLin, false);
			}
            if (null == linProtocolTemplate)
                return null;

            ProtocolLin linProtocol = (ProtocolLin)MalNode.CreateFromMalTemplate(linProtocolTemplate, 1, documentIdServer);
            if (null == linProtocol)
                return null;

            linProtocol.AssignMalTemplate(linProtocolTemplate);
            linProtocol.ConfigureFromDefault();
            return linProtocol;
		}

		#endregion

		#region CCP
		/// <summary>
		/// CCP protocol, chosen by the same ECU-or-configuration rule. The result is a configured
		/// ProtocolCcp, or null if no MalProtocolCcp template can be reached on the chosen path.
		/// </summary>
		public ICcpProtocol CreateCcpProtocol(IEcu ecu)
		{
			Ecu e = ecu as Ecu;
			MalTemplate ccpProtocolTemplate;
			if (null == e || null == e.MalTemplate)
			{
			    MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (null == ecuConfigTemplate)
                    return null;

                ccpProtocolTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolCcp, true);
			}
			else
			{
                ccpProtocolTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolCcp, false);
			}
            if (null == ccpProtocolTemplate)
                return null;
 
			ProtocolCcp ccpProtocol = (ProtocolCcp)MalNode.CreateFromMalTemplate(ccpProtocolTemplate, 1, documentIdServer);
            if (null == ccpProtocol)
                return null;

            ccpProtocol.AssignMalTemplate(ccpProtocolTemplate);
            ccpProtocol.ConfigureFromDefault();
            return ccpProtocol;
		}

		/// <summary>
		/// Building a CCP signal from an existing signal is not offered here. Every call throws
		/// NotAvailableException; the ImportedSignalType overload is the one that creates nodes.
		/// </summary>
		public ICcpSignal CreateCcpSignal(ISignal signal)
		{
            throw new NotAvailableException(this, "CreateCcpSignal");
		}

		/// <summary>
		/// Picks the parent template by signal kind: Characteristic uses the CCP calibration
		/// template and every other kind uses the CCP DAQ list template. The signal template is
		/// then searched under that parent. Example: ImportedSignalType.Measurement takes the
		/// MalDaqListCcp path.
		/// </summary>
		public ICcpSignal CreateCcpSignal(ImportedSignalType signalType)
		{
			MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate parentTemplate;
			if (signalType == ImportedSignalType.Characteristic)
                parentTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalCalibrationCcp, true);
			else
				parentTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalDaqListCcp, true);
            if (null == parentTemplate)
                return null;

            // Searching under the chosen parent, not the whole configuration, means calibration
            // and DAQ signals can come from different MalSignalCcp templates with different
            // defaults.
            MalTemplate ccpSigTemplate = parentTemplate.FindChildFromClass(MalClassType.MalSignalCcp, true);
            if (null == ccpSigTemplate)
                return null;

            SignalCcp ccpSig = (SignalCcp)MalNode.CreateFromMalTemplate(ccpSigTemplate, 1, documentIdServer);
            if (null == ccpSig)
                return null;

            ccpSig.InitId(documentIdServer);
            ccpSig.AssignMalTemplate(ccpSigTemplate);
            ccpSig.ConfigureFromDefault();
            return ccpSig;
        }

		/// <summary>
		/// DAQ list for CCP. The same MalDaqListCcp template is the parent CreateCcpSignal uses for
		/// non-characteristic signals and the one GetCcpPollingDaqListMaxChannelCount reads the
		/// channel limit from.
		/// </summary>
		public ICcpDaqList CreateCcpDaqList()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

            MalTemplate daqListTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalDaqListCcp, true);
            if (null == daqListTemplate)
                return null;

            DaqListCcp daqList = (DaqListCcp)MalNode.CreateFromMalTemplate(daqListTemplate, 1, documentIdServer);
            if (null == daqList)
                return null;

            daqList.AssignMalTemplate(daqListTemplate);
            daqList.ConfigureFromDefault();
            return daqList;
		}
		#endregion

		#region KWP On Can

		/// <summary>
		/// KWP-on-CAN protocol, using the same ECU-or-configuration template rule as the other
		/// ECU-bound protocol creators.
		/// </summary>
		public IKwpOnCanProtocol CreateKocProtocol(IEcu ecu)
		{
			Ecu e = ecu as Ecu;
            MalTemplate kocProtocolTemplate;
			if (null == e || null == e.MalTemplate)
			{
			    MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (null == ecuConfigTemplate)
                    return null;

				kocProtocolTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolKwpOnCan, true);
			}
			else
			{
				kocProtocolTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolKwpOnCan, false);
			}
            if (null == kocProtocolTemplate)
                return null;

            ProtocolKwpOnCan kocProtocol = (ProtocolKwpOnCan)MalNode.CreateFromMalTemplate(kocProtocolTemplate, 1, documentIdServer);
            if (null == kocProtocol)
                return null;

            kocProtocol.AssignMalTemplate(kocProtocolTemplate);
            kocProtocol.ConfigureFromDefault();
            return kocProtocol;
		}

		#endregion

		#region UDS
		/// <summary>
		/// UDS protocol via the ECU-or-configuration rule. Only this UDS template is handled; the
		/// CAN FD and Ethernet variants near the end of the class return null.
		/// </summary>
		public IUdsProtocol CreateUdsProtocol(IEcu ecu)
		{
			Ecu e = ecu as Ecu;
            MalTemplate udsProtocolTemplate;
			if (null == e || null == e.MalTemplate)
			{
			    MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (null == ecuConfigTemplate)
                    return null;

				udsProtocolTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolUds, true);
			}
			else
			{
				udsProtocolTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolUds, false);
			}
            if (null == udsProtocolTemplate)
                return null;

            ProtocolUds udsProtocol = (ProtocolUds)MalNode.CreateFromMalTemplate(udsProtocolTemplate, 1, documentIdServer);
            if (null == udsProtocol)
                return null;

            udsProtocol.AssignMalTemplate(udsProtocolTemplate);
            udsProtocol.ConfigureFromDefault();
            return udsProtocol;
		}

		/// <summary>
		/// UDS signal from the configuration-wide MalSignalUds template, with id initialisation
		/// followed by template assignment and defaults.
		/// </summary>
		public IUdsSignal CreateUdsSignal()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate udsSigTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalUds, true);
            if (null == udsSigTemplate)
                return null;

            SignalUds udsSig = (SignalUds)MalNode.CreateFromMalTemplate(udsSigTemplate, 1, documentIdServer);
            if (null == udsSig)
                return null;

            udsSig.InitId(documentIdServer);
            udsSig.AssignMalTemplate(udsSigTemplate);
            udsSig.ConfigureFromDefault();
            return udsSig;
		}
		#endregion

		#region C167Om
		/// <summary>
		/// KWP-on-CAN signal, built like the UDS signal but from the MalSignalKwpOnCan template.
		/// </summary>
		public IKwpOnCanSignal CreateKocSignal()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate kocSigTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalKwpOnCan, true);
            if (null == kocSigTemplate)
                return null;

            SignalKwpOnCan kocSig = (SignalKwpOnCan)MalNode.CreateFromMalTemplate(kocSigTemplate, 1, documentIdServer);
            if (null == kocSig)
                return null;

            kocSig.InitId(documentIdServer);
            kocSig.AssignMalTemplate(kocSigTemplate);
            kocSig.ConfigureFromDefault();
            return kocSig;
		}
		#endregion

		#region XCP
		/// <summary>
		/// XCP-on-CAN DAQ list. CreateXcpDaqList returns such an object unchanged when it is passed
		/// one as the transport layer.
		/// </summary>
		public IXcpDaqCan CreateXcpDaqCan()
		{
			MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate daqListTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalDaqListXcpCan, true);
            if (null == daqListTemplate)
                return null;

            DaqListXcpCan daqList = (DaqListXcpCan)MalNode.CreateFromMalTemplate(daqListTemplate, 1, documentIdServer);
            if (null == daqList)
                return null;

            daqList.AssignMalTemplate(daqListTemplate);
            daqList.ConfigureFromDefault();
            return daqList;
		}

		/// <summary>
		/// When the transport layer is already a DaqListXcpCan, it is returned as the DAQ list
		/// itself and no template is searched. Any other value, including null, produces a new
		/// generic DaqListXcp from the MalDaqListXcp template.
		/// </summary>
		public IXcpDaqList CreateXcpDaqList(IXcpDaqTransLayer daqTransLayer)
		{
			if (daqTransLayer is DaqListXcpCan)
				return daqTransLayer as DaqListXcpCan;

			MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate) return null;

            MalTemplate daqListTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalDaqListXcp, true);
            if (null == daqListTemplate) return null;

            DaqListXcp daqList = (DaqListXcp)MalNode.CreateFromMalTemplate(daqListTemplate, 1, documentIdServer);
            if (null == daqList) return null;

            daqList.AssignMalTemplate(daqListTemplate);
            daqList.ConfigureFromDefault();
            return daqList;
		}

        /// <summary>
        /// Predefined XCP DAQ list built from the configuration-wide MalDaqListXcpPredefined
        /// template, with template and defaults applied.
        /// </summary>
        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList(IXcpDaqTransLayer daqTransLayer)
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate daqListTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalDaqListXcpPredefined, true);
            if (null == daqListTemplate)
                return null;

            DaqListXcpPredefined daqList = (DaqListXcpPredefined)MalNode.CreateFromMalTemplate(daqListTemplate, 1, documentIdServer);
            if (null == daqList)
                return null;

            daqList.AssignMalTemplate(daqListTemplate);
            daqList.ConfigureFromDefault();
            return daqList;
        }

		/// <summary>
		/// Creates an ODT node from the MalOdt template found under the configuration, attaching
		/// the template but applying no defaults and no InitId.
		/// </summary>
		public IOdt CreateOdt()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate parentTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalOdt, true);
            if (null == parentTemplate)
                return null;

            Odt odt = (Odt)MalNode.CreateFromMalTemplate(parentTemplate, 1, documentIdServer);
            if (null == odt)
                return null;

            odt.AssignMalTemplate(parentTemplate);
            return odt;
        }

        /// <summary>
        /// ODT entry, created like CreateOdt from its own MalOdtEntry template and likewise left
        /// without defaults.
        /// </summary>
        public IOdtEntry CreateOdtEntry()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

			MalTemplate parentTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalOdtEntry, true);
			if (null == parentTemplate)
				return null;

            OdtEntry odtEntry = (OdtEntry)MalNode.CreateFromMalTemplate(parentTemplate, 1, documentIdServer);
			if (null == odtEntry)
				return null;

			odtEntry.AssignMalTemplate(parentTemplate);
			return odtEntry;
		}


        /// <summary>
        /// CCP calibration page. MalCalibrationCcp is also the parent template CreateCcpSignal
        /// searches for Characteristic signals.
        /// </summary>
        public ICcpCalibrationPage CreateCcpCalibrationPage()
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate ccpCalibrationTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalCalibrationCcp, true);
            if (null == ccpCalibrationTemplate)
                return null;

            CalibrationCcp ccpCalibration = (CalibrationCcp)MalNode.CreateFromMalTemplate(ccpCalibrationTemplate, 1, documentIdServer);
            if (null == ccpCalibration)
                return null;

            ccpCalibration.AssignMalTemplate(ccpCalibrationTemplate);
            return ccpCalibration;
        }

        /// <summary>
        /// XCP calibration page. MalCalibrationXcp is also the parent template
        /// CreateXcpSignal(ImportedSignalType) searches for every non-measurement signal.
        /// </summary>
        public IXcpCalibrationPage CreateXcpCalibrationPage()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate xcpCalibrationTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalCalibrationXcp, true);
            if (null == xcpCalibrationTemplate)
                return null;

            CalibrationXcp xcpCalibration = (CalibrationXcp)MalNode.CreateFromMalTemplate(xcpCalibrationTemplate, 1, documentIdServer);
            if (null == xcpCalibration)
                return null;

            xcpCalibration.AssignMalTemplate(xcpCalibrationTemplate);
            return xcpCalibration;
		}

		/// <summary>
		/// Does not search templates. A null transport layer yields a new ProtocolXcp bound to the
		/// id server, one of the four concrete XCP protocol classes is returned as the protocol
		/// itself, and any other type gives null. Example: passing a ProtocolXcpUdp returns that
		/// same object.
		/// </summary>
		public IXcpProtocol CreateXcpProtocol(IEcu ecu, IXcpProtocolTransLayer transLayer)
		{
            if (null == transLayer)
                return new ProtocolXcp(this.documentIdServer);

			// Each branch returns the argument's own reference through an as-conversion, not a
			// copy, so later changes to the protocol also change the transport layer the caller
			// holds.
			if (transLayer is ProtocolXcpCan)
				return transLayer as ProtocolXcpCan;

			if (transLayer is ProtocolXcpTcp)
				return transLayer as ProtocolXcpTcp;

			if (transLayer is ProtocolXcpUdp)
				return transLayer as ProtocolXcpUdp;

			if (transLayer is ProtocolXcpFlexRay)
				return transLayer as ProtocolXcpFlexRay;

            return null;
		}

		/// <summary>
		/// XCP-on-CAN protocol via the ECU-or-configuration rule, using the MalProtocolXcpCan
		/// template.
		/// </summary>
		public IXcpProtocolCan CreateXcpProtocolCan(IEcu ecu)
		{
			Ecu e = ecu as Ecu;
			MalTemplate xcpProtocolTemplate;
			if (null == e || null == e.MalTemplate)
			{
                MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (null == ecuConfigTemplate)
                    return null;

				xcpProtocolTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpCan, true);
			}
			else
			{
				xcpProtocolTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolXcpCan, false);
			}
            if (null == xcpProtocolTemplate)
                return null;
 
			ProtocolXcpCan xcpProtocol = (ProtocolXcpCan)MalNode.CreateFromMalTemplate(xcpProtocolTemplate, 1, documentIdServer);
            if (null == xcpProtocol)
                return null;

            xcpProtocol.AssignMalTemplate(xcpProtocolTemplate);
            xcpProtocol.ConfigureFromDefault();
            return xcpProtocol;
		}

		/// <summary>
		/// Looks up the MalProtocolXcpTcpFx template, the same one CanCombineSignals uses for
		/// XCPonTCPfx, under the ECU or the configuration, and builds a ProtocolXcpTcpFx from it.
		/// </summary>
		public IXcpProtocolIxxatFlexRay CreateXcpProtocolIxxatFlexRay(IEcu ecu)
		{
			Ecu e = ecu as Ecu;
			MalTemplate xcpProtocolTemplate;
			if (null == e || null == e.MalTemplate)
			{
                MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (null == ecuConfigTemplate)
                    return null;

                xcpProtocolTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpTcpFx, true);
			}
			else
			{
                xcpProtocolTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolXcpTcpFx, false);
			}
            if (null == xcpProtocolTemplate)
                return null;

			ProtocolXcpTcpFx xcpProtocol = (ProtocolXcpTcpFx)MalNode.CreateFromMalTemplate(xcpProtocolTemplate, 1, documentIdServer);
            if (null == xcpProtocol)
                return null;

            xcpProtocol.AssignMalTemplate(xcpProtocolTemplate);
            xcpProtocol.ConfigureFromDefault();
            return xcpProtocol;
		}

		/// <summary>
		/// XCP-on-TCP protocol via the ECU-or-configuration rule with the MalProtocolXcpTcp
		/// template.
		/// </summary>
		public IXcpProtocolTcp CreateXcpProtocolTcp(IEcu ecu)
		{
			Ecu e = ecu as Ecu;
			MalTemplate xcpProtocolTemplate;
			if (null == e || null == e.MalTemplate)
			{
                MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (null == ecuConfigTemplate)
                    return null;

				xcpProtocolTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpTcp, true);
			}
			else
			{
				xcpProtocolTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolXcpTcp, false);
			}
            if (null == xcpProtocolTemplate)
                return null;

            ProtocolXcpTcp xcpProtocol = (ProtocolXcpTcp)MalNode.CreateFromMalTemplate(xcpProtocolTemplate, 1, documentIdServer);
            if (null == xcpProtocol)
                return null;

            xcpProtocol.AssignMalTemplate(xcpProtocolTemplate);
            xcpProtocol.ConfigureFromDefault();
            return xcpProtocol;
		}

		/// <summary>
		/// XCP-on-UDP protocol via the same rule with the MalProtocolXcpUdp template.
		/// </summary>
		public IXcpProtocolUdp CreateXcpProtocolUdp(IEcu ecu)
		{
			Ecu e = ecu as Ecu;
            MalTemplate xcpProtocolTemplate;
			if (null == e || null == e.MalTemplate)
			{
                MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			    if (null == ecuConfigTemplate)
                    return null;

                xcpProtocolTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpUdp, true);
			}
			else
			{
				xcpProtocolTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolXcpUdp, false);
			}
            if (null == xcpProtocolTemplate)
                return null;

			ProtocolXcpUdp xcpProtocol = (ProtocolXcpUdp)MalNode.CreateFromMalTemplate(xcpProtocolTemplate, 1, documentIdServer);
            if (null == xcpProtocol)
                return null;

            xcpProtocol.AssignMalTemplate(xcpProtocolTemplate);
            xcpProtocol.ConfigureFromDefault();
            return xcpProtocol;
		}

		/// <summary>
		/// XCP-on-FlexRay protocol. Unlike the other XCP protocol creators it also calls InitId,
		/// after AssignMalTemplate and before the defaults are applied.
		/// </summary>
		public IXcpProtocolFlexRay CreateXcpProtocolFlexRay(IEcu ecu)
		{
			Ecu e = ecu as Ecu;
            MalTemplate xcpProtocolTemplate;
			if (null == e || null == e.MalTemplate)
			{
                MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (null == ecuConfigTemplate)
                    return null;

                xcpProtocolTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpFlexRay, true);
			}
			else
			{
				xcpProtocolTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolXcpFlexRay, false);
			}
            if (null == xcpProtocolTemplate)
                return null;

            ProtocolXcpFlexRay xcpProtocol = (ProtocolXcpFlexRay)MalNode.CreateFromMalTemplate(xcpProtocolTemplate, 1, documentIdServer);
            if (null == xcpProtocol)
                return null;

            xcpProtocol.AssignMalTemplate(xcpProtocolTemplate);
            xcpProtocol.InitId(documentIdServer);
            xcpProtocol.ConfigureFromDefault();
            return xcpProtocol;
		}

		/// <summary>
		/// XCP signal from the configuration-wide MalSignalXcp template.
		/// CreateXcpSignal(ImportedSignalType) delegates here for Measurement.
		/// </summary>
		public IXcpSignal CreateXcpSignal()
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate) return null;

            MalTemplate xcpSigTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalXcp, true);
            if (null == xcpSigTemplate) return null;

            SignalXcp xcpSig = (SignalXcp)MalNode.CreateFromMalTemplate(xcpSigTemplate, 1, documentIdServer);
            if (null == xcpSig) return null;

            xcpSig.InitId(documentIdServer);
            xcpSig.AssignMalTemplate(xcpSigTemplate);
            xcpSig.ConfigureFromDefault();
            return xcpSig;
        }

        /// <summary>
        /// Only Measurement gets the signal from the top-level search. Every other imported type gets
        /// the signal template found under the XCP calibration template.
        /// </summary>
        public IXcpSignal CreateXcpSignal(ImportedSignalType signalType)
        {
            if (signalType == ImportedSignalType.Measurement)
                return CreateXcpSignal();

            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate) return null;

            // The signal search below is limited to the subtree of this calibration template, so
            // it can return a different MalSignalXcp than the configuration-wide search in
            // CreateXcpSignal().
            MalTemplate daqListTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalCalibrationXcp, true);
            if (null == daqListTemplate) return null;

            MalTemplate xcpSigTemplate = daqListTemplate.FindChildFromClass(MalClassType.MalSignalXcp, true);
            if (null == xcpSigTemplate) return null;

            SignalXcp xcpSig = (SignalXcp)MalNode.CreateFromMalTemplate(xcpSigTemplate, 1, documentIdServer);
            if (null == xcpSig) return null;
            
            xcpSig.InitId(documentIdServer);
            xcpSig.AssignMalTemplate(xcpSigTemplate);
            xcpSig.ConfigureFromDefault();
            return xcpSig;
        }

        /// <summary>
        /// Prefers the MalSignalXcpFx template and falls back to plain MalSignalXcp when the
        /// configuration has none. Either way the node is cast to SignalXcp, so the Fx template
        /// must produce a SignalXcp or a subclass, or the cast throws.
        /// </summary>
        public IXcpSignal CreateXcpFxSignal()
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate) return null;

            MalTemplate xcpSigTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalXcpFx, true);
            if (null == xcpSigTemplate)
            {
                xcpSigTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalXcp, true);
                if (null == xcpSigTemplate) return null;
            }

            SignalXcp xcpSig = (SignalXcp)MalNode.CreateFromMalTemplate(xcpSigTemplate, 1, documentIdServer);
            if (null == xcpSig) return null;

            xcpSig.InitId(documentIdServer);
            xcpSig.AssignMalTemplate(xcpSigTemplate);
            xcpSig.ConfigureFromDefault();
            return xcpSig;
        }
		#endregion

		#region DCM
        /// <summary>
        /// Diagnostic unit from the MalDiagnosticUnit template. None of the creators in this
        /// diagnostic region apply ConfigureFromDefault or InitId.
        /// </summary>
        public IDiagnostic CreateDiagnostic()
		{
			MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

			MalTemplate diagTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalDiagnosticUnit, true);
			if (null == diagTemplate)
				return null;

            DiagnosticUnit diagnostic = (DiagnosticUnit)MalNode.CreateFromMalTemplate(diagTemplate, 1, documentIdServer);
            if (null == diagnostic)
                return null;

            diagnostic.AssignMalTemplate(diagTemplate);
            return diagnostic;
        }

        /// <summary>
        /// Job sequence, built the same way from the MalDiagnosticJobSequence template.
        /// </summary>
        public IDiagnosticJobSequence CreateDiagnosticJobSequence()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

            MalTemplate diagTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalDiagnosticJobSequence, true);
            if (null == diagTemplate)
                return null;

            DiagnosticJobSequence diagSeq = (DiagnosticJobSequence)MalNode.CreateFromMalTemplate(diagTemplate, 1, documentIdServer);
            if (null == diagSeq)
                return null;

            diagSeq.AssignMalTemplate(diagTemplate);
            return diagSeq;
		}


		/// <summary>
		/// Single diagnostic job, built from the MalDiagnosticJob template.
		/// </summary>
		public IDiagnosticJob CreateDiagnosticJob()
		{
			MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

			MalTemplate diagTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalDiagnosticJob, true);
			if (null == diagTemplate)
				return null;

            DiagnosticJob diagJob = (DiagnosticJob)MalNode.CreateFromMalTemplate(diagTemplate, 1, documentIdServer);
            if (null == diagJob)
                return null;

            diagJob.AssignMalTemplate(diagTemplate);
            return diagJob;
		}


        /// <summary>
        /// Diagnostic job parameter, built from the MalDiagnosticJobParameter template and returned
        /// as a DiagnosticJobParameter.
        /// </summary>
        public IDiagnosticJobParameter CreateDiagnosticJobParameter()
		{
			MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

			MalTemplate diagTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalDiagnosticJobParameter, true);
			if (null == diagTemplate)
				return null;

            DiagnosticJobParameter diagJob = (DiagnosticJobParameter)MalNode.CreateFromMalTemplate(diagTemplate, 1, documentIdServer);
            if (null == diagJob)
                return null;

            diagJob.AssignMalTemplate(diagTemplate);
            return diagJob;
		}
		#endregion

		/// <summary>
		/// Parameter object lists are not provided by this factory; every call throws
		/// NotAvailableException.
		/// </summary>
		public IParamObjectList CreateParamObjectList()
		{
            throw new NotAvailableException(this, "CreateParamObjectList");
		}

        #region IAcquisitionFactoryImporter
        /// <summary>
        /// Every importer-side creator in this region throws NotAvailableException. The working
        /// alternatives are the overloads CreateXcpDaqList(IXcpDaqTransLayer),
        /// CreateXcpPredefinedDaqList(IXcpDaqTransLayer), CreateXcpProtocol(IEcu,
        /// IXcpProtocolTransLayer) and CreateXcpSignal().
        /// </summary>
        public IOdtEntryList CreateOdtEntryList()
        {
            throw new NotAvailableException(this, "CreateOdtEntryList");
        }

        public IOdtList CreateOdtList()
        {
            throw new NotAvailableException(this, "CreateOdtList");
        }

        public IXcpDaqList CreateXcpDaqList()
        {
            throw new NotAvailableException(this, "CreateOdtList");
        }

        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList()
        {
            throw new NotAvailableException(this, "CreateXcpPredefinedDaqList");
        }

        public IXcpProtocol CreateXcpProtocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocol");
        }

		public IXcpSignal CreateXcpSignal(int id)
		{
            throw new NotAvailableException(this, "CreateXcpSignal");
		}
        #endregion

		#region FlexRay

		/// <summary>
		/// FlexRay protocol from the configuration-wide template only. The IEcu overload below adds
		/// the ECU-template path and an InitId call.
		/// </summary>
		public IFlexRayProtocol CreateFlexRayProtocol()
		{
			MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

			MalTemplate protFrTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolFlexRay, true);
			if (null == protFrTemplate)
				return null;

			ProtocolFlexRay protFr = (ProtocolFlexRay)MalNode.CreateFromMalTemplate(protFrTemplate, 1, documentIdServer);
            if (null == protFr)
                return null;

            protFr.AssignMalTemplate(protFrTemplate);
            protFr.ConfigureFromDefault();
            return protFr;
		}

		/// <summary>
		/// FlexRay frame with template and defaults but no InitId.
		/// </summary>
		public IFlexRayFrame CreateFlexRayFrame()
		{
			MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

			MalTemplate frNodeTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalFrameFlexRay, true);
			if (null == frNodeTemplate)
				return null;

			FrameFlexRay frNode = (FrameFlexRay)MalNode.CreateFromMalTemplate(frNodeTemplate, 1, documentIdServer);
            if (null == frNode)
                return null;

            frNode.AssignMalTemplate(frNodeTemplate);
            frNode.ConfigureFromDefault();
            return frNode;
		}

		/// <summary>
		/// FlexRay signal: the template is attached first, then InitId runs, then defaults are
		/// applied.
		/// </summary>
		public IFlexRaySignal CreateFlexRaySignal()
		{
			MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

			MalTemplate frSignalTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalFlexRay, true);
			if (null == frSignalTemplate)
				return null;

			SignalFlexRay frNode = (SignalFlexRay)MalNode.CreateFromMalTemplate(frSignalTemplate, 1, documentIdServer);
            if (null == frNode)
                return null;

            frNode.AssignMalTemplate(frSignalTemplate);
            frNode.InitId(documentIdServer);
            frNode.ConfigureFromDefault();
            return frNode;
		}

		/// <summary>
		/// ECU-or-configuration variant of CreateFlexRayProtocol(). With a null or template-less
		/// ECU it reaches the same template as the parameterless overload, but it also calls
		/// InitId.
		/// </summary>
		public IFlexRayProtocol CreateFlexRayProtocol(IEcu ecu)
		{
			Ecu e = ecu as Ecu;
            MalTemplate protFrTemplate;
			if (null == e || null == e.MalTemplate)
			{
                MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (null == ecuConfigTemplate)
                    return null;

				protFrTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolFlexRay, true);
			}
			else
			{
				protFrTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolFlexRay, false);
			}
            if (null == protFrTemplate)
                return null;
 
			ProtocolFlexRay protFr = (ProtocolFlexRay)MalNode.CreateFromMalTemplate(protFrTemplate, 1, documentIdServer);
            if (null == protFr)
                return null;

            protFr.AssignMalTemplate(protFrTemplate);
			protFr.InitId(documentIdServer);
            protFr.ConfigureFromDefault();
            return protFr;
		}
		
		/// <summary>
		/// Returns a new BufferXcpFlexRay with no template or id server involved, so it never
		/// returns null.
		/// </summary>
		public IXcpProtocolFlexRayBuffer CreateXcpProtocolFlexRayBuffer()
		{
            return new BufferXcpFlexRay();
		}		

		#endregion

		#region J1939-SPNxxx
		/// <summary>
		/// J1939 protocol via the ECU-or-configuration rule with the MalProtocolJ1939 template.
		/// </summary>
		public IJ1939Protocol CreateJ1939Protocol(IEcu ecu)
		{
			Ecu e = ecu as Ecu;
            MalTemplate protJ1939Template;
			if (null == e || null == e.MalTemplate)
			{
                MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			    if (null == ecuConfigTemplate)
                    return null;

				protJ1939Template = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolJ1939, true);
			}
			else
			{
				protJ1939Template = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolJ1939, false);
			}
            if (null == protJ1939Template)
                return null;

			ProtocolJ1939 protJ1939 = (ProtocolJ1939)MalNode.CreateFromMalTemplate(protJ1939Template, 1, documentIdServer);
            if (null == protJ1939)
                return null;

            protJ1939.AssignMalTemplate(protJ1939Template);
            protJ1939.ConfigureFromDefault();
            return protJ1939;
		}

        /// <summary>
        /// J1939 message with template and defaults but no InitId; the J1939 signal creators below
        /// add InitId.
        /// </summary>
        public IJ1939Message CreateJ1939Message()
		{
			MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

			MalTemplate msgTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalMessageJ1939, true);
			if (null == msgTemplate)
				return null;

            MessageJ1939 msgJ1939 = (MessageJ1939)MalNode.CreateFromMalTemplate(msgTemplate, 1, documentIdServer);
            if (null == msgJ1939)
                return null;

            msgJ1939.AssignMalTemplate(msgTemplate);
            msgJ1939.ConfigureFromDefault();
            return msgJ1939;
		}

        /// <summary>
        /// J1939 diagnostic message, built like CreateJ1939Message from the
        /// MalMessageJ1939Diagnostic template.
        /// </summary>
        public IJ1939DiagnosticMessage CreateJ1939DiagnosticMessage()
		{
			MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
			if (null == ecuConfigTemplate)
				return null;

			MalTemplate msgTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalMessageJ1939Diagnostic, true);
			if (null == msgTemplate)
				return null;

            MessageJ1939Diagnostic msgJ1939Diag = (MessageJ1939Diagnostic)MalNode.CreateFromMalTemplate(msgTemplate, 1, documentIdServer);
            if (null == msgJ1939Diag)
                return null;

            msgJ1939Diag.AssignMalTemplate(msgTemplate);
            msgJ1939Diag.ConfigureFromDefault();
            return msgJ1939Diag;
		}

        /// <summary>
        /// J1939 signal from the MalSignalJ1939 template, with template, InitId and defaults in
        /// that order.
        /// </summary>
        public IJ1939Signal CreateJ1939Signal()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate sigTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalJ1939, true);
            if (null == sigTemplate)
                return null;

            SignalJ1939 sigJ1939 = (SignalJ1939)MalNode.CreateFromMalTemplate(sigTemplate, 1, documentIdServer);
            if (null == sigJ1939)
                return null;

            sigJ1939.AssignMalTemplate(sigTemplate);
            sigJ1939.InitId(documentIdServer);
            sigJ1939.ConfigureFromDefault();
            return sigJ1939;
		}

        /// <summary>
        /// The three SPN creators from here on differ only in the template class they search and
        /// the concrete type they cast to: DiagnosticStatus, DiagnosticFmi or DiagnosticOc.
        /// </summary>
        public IJ1939SpnStatusSignal CreateJ1939SpnStatusSignal()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate sigTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalJ1939DiagnosticStatus, true);
            if (null == sigTemplate)
                return null;

            SignalJ1939DiagnosticStatus sig = (SignalJ1939DiagnosticStatus)MalNode.CreateFromMalTemplate(sigTemplate, 1, documentIdServer);
            if (null == sig)
                return null;

            sig.AssignMalTemplate(sigTemplate);
            sig.InitId(documentIdServer);
            sig.ConfigureFromDefault();
            return sig;
		}

        public IJ1939SpnStatusFMISignal CreateJ1939SpnStatusFMISignal()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate sigTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalJ1939DiagnosticFmi, true);
            if (null == sigTemplate)
                return null;

            SignalJ1939DiagnosticFmi sig = (SignalJ1939DiagnosticFmi)MalNode.CreateFromMalTemplate(sigTemplate, 1, documentIdServer);
            if (null == sig)
                return null;

            sig.AssignMalTemplate(sigTemplate);
            sig.InitId(documentIdServer);
            sig.ConfigureFromDefault();
            return sig;
		}

        public IJ1939SpnStatusOccuranceCountSignal CreateJ1939SpnStatusOccuranceCountSignal()
		{
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate sigTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalJ1939DiagnosticOc, true);
            if (null == sigTemplate)
                return null;

            SignalJ1939DiagnosticOc sig = (SignalJ1939DiagnosticOc)MalNode.CreateFromMalTemplate(sigTemplate, 1, documentIdServer);
            if (null == sig)
                return null;

            sig.AssignMalTemplate(sigTemplate);
            sig.InitId(documentIdServer);
            sig.ConfigureFromDefault();
            return sig;
		}
		#endregion J1939-SPNxxx

        #region ScalingObjects
        /// <summary>
        /// Scaling objects are plain constructions with no template or id server. Each call returns
        /// a new object and never null, even when rootTemplate has no configuration.
        /// </summary>
        public IFactorOffsetScaling CreateFactorOffsetScaling()
        {
            return new Scaling();
        }

        /// <summary>
        /// Like the factor/offset scaling, this is a plain new CompuTabScaling built without any
        /// template lookup.
        /// </summary>
        public ICompuTabScaling CreateCompuTabScaling(ISignal signal)
		{
			return new CompuTabScaling();
		}

		/// <summary>
		/// Value tables are represented by a new VerbalTable instance, built without any template
		/// lookup.
		/// </summary>
		public IVTabScaling CreateVTabScaling(ISignal signal)
		{
            return new VerbalTable();
		}
		#endregion

        #region DTC
        /// <summary>
        /// Trouble-code objects are also created with new, without template lookup or id server, so
        /// they are available even when no configuration template exists.
        /// </summary>
        public IDtcDop CreateDtcDop()
        {
            return new DiagnosticTroubleCodeDop();
        }

        public IDiagnosticTroubleCode CreateDiagnosticTroubleCode()
        {
            return new DiagnosticTroubleCode();
        }
        #endregion

        #region GMLan

        /// <summary>
        /// GMLAN protocol via the ECU-or-configuration rule with the MalProtocolGmLan template.
        /// </summary>
        public IGmLanProtocol CreateGmLanProtocol(IEcu ecu)
        {
            Ecu e = ecu as Ecu;
            MalTemplate protocolTemplate;
            if (null == e || null == e.MalTemplate)
            {
                MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (null == ecuConfigTemplate)
                    return null;

                protocolTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolGmLan, true);
            }
            else
            {
                protocolTemplate = e.MalTemplate.FindChildFromClass(MalClassType.MalProtocolGmLan, false);
            }
            if (null == protocolTemplate)
                return null;

            ProtocolGmLan protocol = (ProtocolGmLan)MalNode.CreateFromMalTemplate(protocolTemplate, 1, documentIdServer);
            if (null == protocol)
                return null;

            protocol.AssignMalTemplate(protocolTemplate);
            protocol.ConfigureFromDefault();
            return protocol;
        }

        /// <summary>
        /// GMLAN signal: InitId first, then template assignment, then defaults.
        /// </summary>
        public IGmLanExSignal CreateGmLanSignal()
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate sigTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalSignalGmLan, true);
            if (null == sigTemplate)
                return null;

            SignalGmLan sig = (SignalGmLan)MalNode.CreateFromMalTemplate(sigTemplate, 1, documentIdServer);
            if (null == sig)
                return null;

            sig.InitId(documentIdServer);
            sig.AssignMalTemplate(sigTemplate);
            sig.ConfigureFromDefault();
            return sig;
        }

        /// <summary>
        /// Creates a GMLAN transmission class from the configuration-wide template and stamps it
        /// with the requested category.
        /// </summary>
        public ITransmissionClass CreateGmLanTransmissionClass(TransmissionCategory category)
        {
            MalTemplate ecuConfigTemplate = this.rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return null;

            MalTemplate transClassTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalTransmissionClassGmLan, true);
            if (null == transClassTemplate)
                return null;

            TransmissionClassGmLan transClass = (TransmissionClassGmLan)MalNode.CreateFromMalTemplate(transClassTemplate, 1, documentIdServer);
            if (null == transClass)
                return null;

            transClass.InitId(documentIdServer);
            transClass.AssignMalTemplate(transClassTemplate);
            transClass.ConfigureFromDefault();
            // Set after ConfigureFromDefault, so the caller's category is the final value even if
            // the defaults touch this property.
            transClass.TransmissionCategory = category;
            return transClass;
        }
        #endregion GMLan


        /// <summary>
        /// Reports how many channels a polling DAQ list may hold for a protocol, read as the
        /// MaxCount of the signal child entry of that protocol's DAQ list template. It returns
        /// int.MaxValue when no limit can be read. Example: XCPonTCP goes to the MalDaqListXcp
        /// template and returns the MaxCount of its MalSignalXcp entry.
        /// </summary>
        public int GetMaxPollingChannelCount(ProtocolTypes protoType)
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            // Without a configuration template no limit can be read, so this returns the same
            // int.MaxValue as the default case.
            if (null == ecuConfigTemplate)
                return int.MaxValue;

            switch (protoType)
            {
                case ProtocolTypes.CCP:
                    return GetCcpPollingDaqListMaxChannelCount(ecuConfigTemplate);
                case ProtocolTypes.XCPonCAN:
                    return GetXcpCanPollingDaqListMaxChannelCount(ecuConfigTemplate);
                // These four XCP transports share the generic MalDaqListXcp template; only
                // XCPonCAN reads its own DAQ list class.
                case ProtocolTypes.XCPonFlexRay:
                case ProtocolTypes.XCPonTCPfx:
                case ProtocolTypes.XCPonUDP:
                case ProtocolTypes.XCPonTCP:
                    return GetXcpPollingDaqListMaxChannelCount(ecuConfigTemplate);
                default:
                    break;
            }
            return int.MaxValue;
        }

        /// <summary>
        /// Uses FindTemplateChildFromClass, which returns a MalTemplateChild carrying MaxCount,
        /// passing false here where the DAQ list search above passes true.
        /// </summary>
        private static int GetCcpPollingDaqListMaxChannelCount(MalTemplate ecuTemplate)
        {
            MalTemplate pollingDaqListTemplate = ecuTemplate.FindChildFromClass(MalClassType.MalDaqListCcp, true);
            if (null == pollingDaqListTemplate) return int.MaxValue;
            
            MalTemplateChild sigTemplate = pollingDaqListTemplate.FindTemplateChildFromClass(MalClassType.MalSignalCcp, false);
            if (null == sigTemplate) return int.MaxValue;
            return sigTemplate.MaxCount;
        }

        /// <summary>
        /// Tries MalSignalXcp first and MalSignalXcpFx second under the generic XCP DAQ list; the
        /// first entry found supplies MaxCount.
        /// </summary>
        private static int GetXcpPollingDaqListMaxChannelCount(MalTemplate ecuTemplate)
        {
            MalTemplate pollingDaqListTemplate = ecuTemplate.FindChildFromClass(MalClassType.MalDaqListXcp, true);
            if (null == pollingDaqListTemplate) return int.MaxValue;

            MalTemplateChild signalTemplate = pollingDaqListTemplate.FindTemplateChildFromClass(MalClassType.MalSignalXcp, false);
            if (null == signalTemplate)
            {
                signalTemplate = pollingDaqListTemplate.FindTemplateChildFromClass(MalClassType.MalSignalXcpFx, false);
            }
            if (null == signalTemplate)
                return int.MaxValue;
            else
                return signalTemplate.MaxCount;
        }

		/// <summary>
		/// Same two-step signal lookup as the generic XCP variant, but under the MalDaqListXcpCan
		/// template.
		/// </summary>
		private static int GetXcpCanPollingDaqListMaxChannelCount(MalTemplate ecuTemplate)
        {
            MalTemplate daqListTemplate = ecuTemplate.FindChildFromClass(MalClassType.MalDaqListXcpCan, true);
            if (null == daqListTemplate) return int.MaxValue;

            MalTemplateChild sigTemp = daqListTemplate.FindTemplateChildFromClass(MalClassType.MalSignalXcp, false);
            if (null == sigTemp)
            {
                sigTemp = daqListTemplate.FindTemplateChildFromClass(MalClassType.MalSignalXcpFx, false);
            }
            if (null == sigTemp)
                return int.MaxValue;
            else
                return sigTemp.MaxCount;
        }

        /// <summary>
        /// Answers from bit value 1 of the Options of the protocol's template. A missing
        /// configuration or protocol template gives false. Example: Options 9 gives 9 &amp; 1 = 1,
        /// so the result is true.
        /// </summary>
        public bool CanCombineSignals(ProtocolTypes protoType)
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return false;

            MalTemplate protTemplate = null;
            // The switch has no default case, so any protocol type without a case leaves
            // protTemplate null and the method returns false.
            switch (protoType)
            {
                case ProtocolTypes.CCP:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolCcp, true);
                    break;
                case ProtocolTypes.XCPonCAN:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpCan, true);
                    break;
                case ProtocolTypes.XCPonFlexRay:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpFlexRay, true);
                    break;
                case ProtocolTypes.XCPonTCPfx:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpTcpFx, true);
                    break;
                case ProtocolTypes.XCPonTCP:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpTcp, true);
                    break;
                case ProtocolTypes.XCPonUDP:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpUdp, true);
                    break;
            }
            
            if (null == protTemplate)
                return false;

            return (0 != ((int)protTemplate.Options & 1));
        }


        /// <summary>
        /// Same template selection as CanCombineSignals, but it tests bit value 8. Options 9 gives
        /// 9 &amp; 8 = 8, so true, while Options 1 gives 0, so false.
        /// </summary>
        public bool ConsiderBitMask(ProtocolTypes protoType)
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return false;

            MalTemplate protTemplate = null;
            switch (protoType)
            {
                case ProtocolTypes.CCP:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolCcp, true);
                    break;
                case ProtocolTypes.XCPonCAN:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpCan, true);
                    break;
                case ProtocolTypes.XCPonFlexRay:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpFlexRay, true);
                    break;
                case ProtocolTypes.XCPonTCPfx:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpTcpFx, true);
                    break;
                case ProtocolTypes.XCPonTCP:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpTcp, true);
                    break;
                case ProtocolTypes.XCPonUDP:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpUdp, true);
                    break;
            }

            if (null == protTemplate)
                return false;

            return (0 != ((int)protTemplate.Options & 8));
        }

        /// <summary>
        /// Same selection again, testing bit value 32. Options 9 gives 9 &amp; 32 = 0, so false,
        /// and Options 41 gives 41 &amp; 32 = 32, so true.
        /// </summary>
        public bool CanSplitSignals(ProtocolTypes protoType)
        {
            MalTemplate ecuConfigTemplate = rootTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
            if (null == ecuConfigTemplate)
                return false;
            MalTemplate protTemplate = null;
            switch (protoType)
            {
                case ProtocolTypes.CCP:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolCcp, true);
                    break;
                case ProtocolTypes.XCPonCAN:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpCan, true);
                    break;
                case ProtocolTypes.XCPonFlexRay:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpFlexRay, true);
                    break;
                case ProtocolTypes.XCPonTCPfx:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpTcpFx, true);
                    break;
                case ProtocolTypes.XCPonTCP:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpTcp, true);
                    break;
                case ProtocolTypes.XCPonUDP:
                    protTemplate = ecuConfigTemplate.FindChildFromClass(MalClassType.MalProtocolXcpUdp, true);
                    break;
            }
            if (null == protTemplate)
                return false;
            return (0 != ((int)protTemplate.Options & 32));
        }

        /// <summary>
        /// If a file exists at the template's DefaultTemplateFileName, the node is read from that
        /// XML file with the current model version and factory. Otherwise, or if reading fails, it
        /// falls back to building the node from the template. Unlike the public creators it neither
        /// attaches the template nor applies defaults.
        /// </summary>
        private MalNode CreateFromMalTemplate(MalTemplate malTemplate)
        {
            string templateFile = malTemplate.DefaultTemplateFileName;
            // File.Exists returns false for a null or empty name as well as for a missing file, so
            // all of those take the template path.
            if (!System.IO.File.Exists(templateFile))
                return MalNode.CreateFromMalTemplate(malTemplate, 1, documentIdServer);

            try
            {
                IPEmotion.Model.XmlModelReader modelReader = new IPEmotion.Model.XmlModelReader(templateFile, AcquisitionConfiguration.ModelVersion);
                // The cast sits inside the try, so a reader result that is not a MalNode is caught
                // and traced like any read error.
                return (MalNode)modelReader.Read(AcquisitionConfiguration.Factory);
            }
            catch (System.Exception e)
            {
                // The failure is only traced, with the file name and exception text; the caller
                // still gets a node from the template fallback below.
                Shared.Base.ErrorHandling.IpeTrace.Trace(Shared.Base.ErrorHandling.IpeTrace.Severity.Error, Shared.Base.ErrorHandling.IpeTrace.Filter.Base, "CONFIGURATION", "CreateFromMalTemplate {0}: {1}", templateFile, e.ToString());
            }

            return MalNode.CreateFromMalTemplate(malTemplate, 1, documentIdServer);
        }

        #region Node types this model has no classes for: like a missing template, these give null

        public ICanDBSignal CreateCanDBDynamicPDUSignal() { return null; }
        public IDiagnosticJobParameter CreateDiagnosticJobParameterSignal() { return null; }
        public IDiagnosticNegativeResponse CreateDiagnosticNegativeResponse() { return null; }
        public IDiagnosticPositiveResponse CreateDiagnosticPositiveResponse() { return null; }
        public IDiagnosticResponseParameter CreateDiagnosticResponseParameter() { return null; }
        public IDltMessage CreateDltMessage() { return null; }
        public IDltProtocolTcp CreateDltProtocolTcp(IEcu ecu) { return null; }
        public IDltProtocolUdp CreateDltProtocolUdp(IEcu ecu) { return null; }
        public IDltSignal CreateDltSignal() { return null; }
        public IFlexRaySignal CreateFlexRayDynamicPDUSignal() { return null; }
        public IFlexRaySignalMultiCycle CreateFlexRaySignalMultiCycle() { return null; }
        public IPdu CreatePdu() { return null; }
        public IPduIpTransportLayer CreatePduIpTransportLayer(EthernetAddressType ipType) { return null; }
        public IPduMessage CreatePduMessage() { return null; }
        public IPduProtocol CreatePduProtocol(IEcu ecu) { return null; }
        public IPduSignal CreatePduSignal() { return null; }
        public ISomeIpMessage CreateSomeIpMessage() { return null; }
        public ISomeIpProtocol CreateSomeIpProtocol(IEcu ecu) { return null; }
        public ISomeIpSignal CreateSomeIpSignal() { return null; }
        public ISomeIpTransportLayer CreateSomeIpTransportLayer(EthernetAddressType ipType) { return null; }
        public IUdsProtocolCanFd CreateUdsProtocolCanFd(IEcu ecu) { return null; }
        public IUdsProtocolEth CreateUdsProtocolEth(IEcu ecu) { return null; }
        public IXcpProtocolCanFd CreateXcpProtocolCanFd(IEcu ecu) { return null; }

        #endregion
    }
}
