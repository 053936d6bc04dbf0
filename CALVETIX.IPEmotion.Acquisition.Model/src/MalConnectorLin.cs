namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using CALVETIX;
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.IPEmotion.Acquisition.MalPool;
    using CALVETIX.IPEmotion.Acquisition.Model.Properties;
    using CALVETIX.IPEmotion.Base;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// Implements the IPE Motion LIN connector object.
    /// </summary>
    public class MalConnectorLin : MalConnectorBus, CALVETIX.Acquisition.Model.ILinConnector, CALVETIX.Acquisition.Model.IMLogConnector, IMalConnectorLin, IMalConnectorBus, IMalNode
    {
        /// <summary>
        /// The name of the user value for baud rate
        /// </summary>
        public const String PARAMETER_BAUDRATE = "baudRate";

        /// <summary>
        /// The name of the user value for LIN version
        /// </summary>
        public const String PARAMETER_LIN_VERSION = "linVersion";

        /// <summary>
        /// Property, that can be accessed by user script code.
        /// </summary>
        private static Dictionary<String, String> commands;

        /// <summary>
        /// Indicates, that general command list is initialized with script language
        /// </summary>
        private static Boolean commandListInited = false;

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public MalConnectorLin()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="idServer">Id server for handling object id.</param>
        public MalConnectorLin(IDServer idServer)
            : base(idServer)
        {
        }

        #region Interface: IPEmotion

        /// <summary>
        /// Copies the container object.
        /// </summary>
        /// <param name="sourceNode">Node of type IpeMotionNodeType object to copy.</param>
        /// <param name="insertIndex">Insert index for insert paste operations</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // Base values are copied first; the LIN-specific values below are only copied when the
            // source is itself a LIN connector.
            base.EditPaste(sourceNode, insertIndex);

            MalConnectorLin sourceConnector = sourceNode as MalConnectorLin;
            // Other connector types leave only the base values pasted.
            if (sourceConnector == null)
            {
                return;
            }

            // Each value is copied in its own try block, so a failed baud rate read does not stop
            // the LIN version from being copied.
            try
            {
                Baudrate = sourceConnector.Baudrate;
            }
            catch (Exception exception)
            {
                // could not read value because of pool error
                AddStatusInformation(String.Format(Resources.VALUE_NOT_AVAILABALE, Resources.BAUDRATE));
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-Baudrate {0}: {1}", Name, exception.ToString());
            }

            // A failed LIN version copy is only traced, with no status information, unlike the
            // baud rate.
            try
            {
                LinVersion = sourceConnector.LinVersion;
            }
            catch (Exception exception)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-LinVersion {0}: {1}", Name, exception.ToString());
            }
        }

        #endregion

        #region Interface: IpeMotionNode

        #region Compare methods

        /// <summary>
        /// Compares two similar nodes and returns their differences
        /// </summary>
        /// <param name="compareNode">The node to compare with.</param>
        /// <param name="differenceList">The list with the differences.</param>
        public override void CompareNode(IpeMotionNode compareNode, List<NodeDifference> differenceList)
        {
            base.CompareNode(compareNode, differenceList);

            MalConnectorLin busConnector = compareNode as MalConnectorLin;
            if (busConnector == null)
            {
                return;
            }

            // The doubles are compared exactly; the unit conversion is used only for the displayed
            // texts.
            if (BaudRate != busConnector.BaudRate)
            {
                NodeDifference newDifference = new NodeDifference();
                newDifference.ObjectId = Name;
                newDifference.DifferenceName = Resources.BAUDRATE;
                newDifference.Difference = DifferenceType.ParameterChange;
                newDifference.OriginalValue = UnitConverter.PhysicalValueToDisplayString(BaudRate, PhysicalDimensionTypes.Time);
                newDifference.ComparisonValue = UnitConverter.PhysicalValueToDisplayString(busConnector.BaudRate, PhysicalDimensionTypes.Time);
                differenceList.Add(newDifference);
            }

            // The check is numeric while the list shows one-decimal strings, so 2.1 and 2.14 are
            // reported as different but both appear as "2.1".
            if (LinVersion != busConnector.LinVersion)
            {
                NodeDifference newDifference = new NodeDifference();
                newDifference.ObjectId = Name;
                newDifference.DifferenceName = Resources.LIN_VERSION;
                newDifference.Difference = DifferenceType.ParameterChange;
                newDifference.OriginalValue = this.LinVersionString;
                newDifference.ComparisonValue = busConnector.LinVersionString;
                differenceList.Add(newDifference);
            }
        }

        #endregion Compare methods

        #region Connector properties

        /// <summary>
        /// Returns the connector index in the format "LIN-Index"
        /// </summary>
        public override String ConnectionIndex
        {
            get
            {
                // A connector without a parent has no index text.
                if (this.parent == null)
                {
                    return String.Empty;
                }

                // Counts only direct LIN siblings, 1-based: the second LIN child gives "LIN-2". A
                // connector not in the list gives IndexOf -1, which becomes 0.
                Int32 index = this.parent.GetChildListWithType(typeof(MalConnectorLin), false).IndexOf(this) + 1;
                return Resources.LIN + '-' + index.ToString();
            }
        }

        /// <summary>
        /// Is true if this node is suitable for imports of type dbc, false otherwise.
        /// </summary>
        /// <returns>True, if import is possible, false otherwise.</returns>
        public override bool IsSuitableForImportDbc()
        {
            bool result = this.IsSuitableForImport();
            // Suitable only when the base check passes and the CAN DB protocol flag is set.
            if (result && ((this.SupportedProtocols & ProtocolTypes.LIN) == 0))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Getter for the supported protocols of this connector
        /// </summary>
        /// <returns>The protocol list as flag enum.</returns>
        public override ProtocolTypes SupportedProtocols
        {
            get
            {
                ProtocolTypes supportedProtocols = new ProtocolTypes();
                // The flag is set only when the LIN template has a MalProtocolLin descendant anywhere below
                // it, because the search is recursive.
                MalTemplate connectorTemplate = this.MalTemplate.FindChildFromClass(MalClassType.MalEcuConfiguration, false);
                if (connectorTemplate.FindChildFromClass(MalClassType.MalProtocolLin, true) != null)
                {
                    supportedProtocols |= ProtocolTypes.LIN;
                }

                return supportedProtocols;
            }
        }
        #endregion

        #region Connector valuse

        /// <inheritdoc/>
        [MalPropertyPublicValueWithUnit(MalPropertyTarget.All, PhysicalDimensionTypes.Time)]
        public double BaudRate
        {
            get
            {
                // Returns 9600 when no value is stored yet.
                return (double)GetValue(PARAMETER_BAUDRATE, 9600.0);
            }

            set
            {
                // An equal value returns early, so nothing is recorded and no node change is
                // fired.
                if (value == this.BaudRate)
                {
                    return;
                }

                this.SetOrAddRecordableValue(PARAMETER_BAUDRATE, value);
                // A changed baud rate needs runtime reinitialisation of the configuration.
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Returns or sets the baud rate
        /// </summary>
        public override UInt32 Baudrate
        {
            get 
            {
                // Convert.ToUInt32 rounds to the nearest integer, with ties going to the even
                // value: 9600.5 gives 9600 and 9601.5 gives 9602. A negative value throws
                // OverflowException.
                return Convert.ToUInt32(this.BaudRate);
            }

            set
            {
                // The new value is compared against the rounded value. The write goes through
                // BaudRate, so recording and notification are the same as for that property.
                if (value == this.Baudrate)
                {
                    return;
                }

                this.BaudRate = Convert.ToDouble(value);
            }
        }

        /// <summary>
        /// Returns the connector index
        /// </summary>
        public UInt32 LinIndex
        {
            get
            {
                // Unlike ConnectionIndex, this counts LIN connectors across the whole system,
                // recursively. It returns 0 when there is no MalSystem ancestor.
                IParamObject red = GetAncestorWithType(typeof(MalSystem));

                if (red == null)
                {
                    return 0;
                }

                IParamObjectList children = red.GetChildListWithType(typeof(MalConnectorLin), true);
                // A connector not found in the list gives -1 + 1 = 0.
                Int32 canIndex = children.IndexOf(this) + 1;
                return (UInt32)canIndex;
            }
            set
            {
                // The index is derived, so the setter always throws.
                throw new NotAvailableException(this, "LinIndex", value);
            }
        }

        /// <summary>
        /// Returns or sets the connector version format (1.2)
        /// </summary>
        [MalPropertyPublicVersion(MalPropertyTarget.All)]
        public double LinVersion
        {
            get 
            {
                // Returns 2.0 when no version is stored yet.
                return (double)GetValue(PARAMETER_LIN_VERSION, 2.0);
            }

            set
            {
                if (value == this.LinVersion)
                {
                    return;
                }

                // With a template property, validation runs before the value is stored and
                // notification runs after it. Without a template or property, the value is stored
                // unchecked.
                if (this.malTemplate != null)
                {
                    MalProperty property = this.malTemplate.FindProperty("LinVersion");
                    if (property != null)
                    {
                        property.Validate(this, value);
                        this.SetOrAddRecordableValue(PARAMETER_LIN_VERSION, value);
                        property.Notify(this, value);
                    }
                    else
                    {
                        this.SetOrAddRecordableValue(PARAMETER_LIN_VERSION, value);
                    }
                }
                else
                {
                    this.SetOrAddRecordableValue(PARAMETER_LIN_VERSION, value);
                }

                // This is reached on all three storing paths.
                this.FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the LinVersion
        /// </summary>
        public double Version
        {
            // Alias for LinVersion, with the same validation and notification.
            get
            {
                return LinVersion;
            }
            set
            {
                LinVersion = value;
            }
        }

        #endregion Connector values

        /// <summary>
        /// Returns true, if the dialog with the given tab index should be shown.
        /// </summary>
        /// <param name="tabIndex">The index of the tab</param>
        /// <returns>True, if tab should be shown, false otherwise.</returns>
        public override bool HasDialogTab(int tabIndex)
        {
            // A LIN connector always shows the MLog tab, whatever the base class decides.
            if (tabIndex == (int)AcquisitionNodeTab.MLOG) //MLog
            {
                return true;
            }

            return base.HasDialogTab(tabIndex);
        }

        /// <summary>
        /// Returns the LIN version as text with one decimal place and a point as separator.
        /// </summary>
        public String LinVersionString
        {
            get
            {
                // The fixed "." separator makes the text independent of the current culture: 2
                // gives "2.0" everywhere.
                NumberFormatInfo numberFormat = new NumberFormatInfo();
                numberFormat.NumberDecimalSeparator = ".";
                return this.LinVersion.ToString("F1", numberFormat);
            }
        }

        #endregion

        #region User property access with scripting

        /// <summary>
        /// Must be implemented by user objects in order to expose public values (properties) to user scripting code.
        /// </summary>
        public override Dictionary<String, String> KnownProperties
        {
            get
            {
                // The list is built once per process and shared by all LIN connectors. It includes
                // whatever the base returns on the first call.
                if (!commandListInited)
                {
                    commands = new Dictionary<String, String>(base.KnownProperties);
                    // The keys are the same names as the stored user values, so script names match
                    // the persisted parameters.
                    commands.Add(MalConnectorLin.PARAMETER_BAUDRATE, "GetInterface(\"IMalConnectorLin\").BaudRate");
                    commands.Add(MalConnectorLin.PARAMETER_LIN_VERSION, "GetInterface(\"IMalConnectorLin\").LinVersion");

                    commandListInited = true;
                }

                return commands;
            }
        }

        /// <summary>
        /// Liefert den Pfad des Objektes von der Wurzel bis zur aktuellen Position.
        /// </summary>
        /// <returns>Der Pfad im aktuell ausgewählten ScriptLanguage-Format.</returns>
        public override string HierarchieToScriptCode()
        {
            String hier = base.HierarchieToScriptCode();

            return hier;
        }

        /// <summary>
        /// Wandelt ggf. die Möglichen IPEScript-Kommandos um, in für den speziellen Nutzer kompatible Kommandos.
        /// </summary>
        /// <param name="command">Das einzusetzende Kommando in Wiedergabe-Syntax.</param>
        /// <param name="parameter">Array mit den für das Kommando nötigen Parametern, in Weidergabe-Syntax.</param>
        /// <param name="hier">Hierarchiestring bis zum aktuellen Knoten</param>
        /// <returns>Wenn für dieses Kommando keine Kompatiblen (Nutzer-) Kommandos im generischen Fall möglich sind
        /// (sondern nur die speziellen), so wird das Kommando einfach zurückgegeben.
        /// Ansonsten wird das Nutzerkommando inklusive Hierarchie des aktuellen Knotens zurückgegeben.</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string retVal=base.CommandToVBScriptCode(command, parameter, hier);

            return retVal;
        }

        #endregion
    }    
}
