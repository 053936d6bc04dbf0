using System;

using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// The page which is placed inside a MAL CCP master.
    /// </summary>
    public class CalibrationCcp : Calibration, ICcpCalibrationPage, IMalCalibrationCcp
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationCcp"/> class.
        /// </summary>
        public CalibrationCcp()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationCcp"/> class.
        /// </summary>
        /// <param name="idServer">The ID server.</param>
        public CalibrationCcp(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion

        /// <summary>
        /// Determines in which node of the setup tree this node should be shown.
        /// </summary>
        /// <returns>One of the item codes from <see cref="IItemCodes"/>.</returns>
        public override int ShownInSetupTree()
        {
            return 27;
        }

        /// <summary>
        /// Inserts a node into this node.
        /// </summary>
        /// <param name="sourceNode">The source node.</param>
        /// <param name="insertIndex">The insert index.</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base paste runs first. The page settings below are copied only when the source
            // is also a CCP page; any other node type stops after the base paste.
            base.EditPaste(sourceNode, insertIndex);

            CalibrationCcp sourceCalibration = sourceNode as CalibrationCcp;
            if (sourceCalibration == null)
            {
                return;
            }

            // Each property is copied in its own try block, so one failing value does not stop the
            // remaining ones from being copied. Each failure adds a status entry naming the
            // property and writes a warning trace with the exception.
            try
            {
                // Goes through the setter, so an equal value fires no change and a different one
                // raises ConfiguredRtInit.
                this.BaseAddress = sourceCalibration.BaseAddress;
            }
            catch (Exception exc)
            {
                this.AddStatusInformation(
                    string.Format(
                        Resources.VALUE_NOT_AVAILABALE,
                        Resources.PROPERTY_ADDRESS));

                IpeTrace.Trace(
                    IpeTrace.Severity.Warning,
                    IpeTrace.Filter.CONFIGURATION,
                    "CONFIGURATION",
                    "Paste-BaseAddress {0}: {1}",
                    this.Name,
                    exc.ToString());
            }

            try
            {
                this.AddressExtension = sourceCalibration.AddressExtension;
            }
            catch (Exception exc)
            {
                this.AddStatusInformation(
                    string.Format(
                        Resources.VALUE_NOT_AVAILABALE,
                        Resources.PROPERTY_ADDRESS_EXTENSION));

                IpeTrace.Trace(
                    IpeTrace.Severity.Warning,
                    IpeTrace.Filter.CONFIGURATION,
                    "CONFIGURATION",
                    "Paste-PageAddressExtension {0}: {1}",
                    this.Name,
                    exc.ToString());
            }

            try
            {
                // The page number and length are copied after the address fields. Each copy is
                // independent of the others.
                this.PageNumber = sourceCalibration.PageNumber;
            }
            catch (Exception exc)
            {
                this.AddStatusInformation(
                    string.Format(
                        Resources.VALUE_NOT_AVAILABALE,
                        Resources.PROPERTY_PAGE_NUMBER));

                IpeTrace.Trace(
                    IpeTrace.Severity.Warning,
                    IpeTrace.Filter.CONFIGURATION,
                    "CONFIGURATION",
                    "Paste-PageNumber {0}: {1}",
                    this.Name,
                    exc.ToString());
            }

            try
            {
                this.PageLength = sourceCalibration.PageLength;
            }
            catch (Exception exc)
            {
                this.AddStatusInformation(
                    string.Format(
                        Resources.VALUE_NOT_AVAILABALE,
                        Resources.PROPERTY_PAGE_LENGTH));

                IpeTrace.Trace(
                    IpeTrace.Severity.Warning,
                    IpeTrace.Filter.CONFIGURATION,
                    "CONFIGURATION",
                    "Paste-PageLength {0}: {1}",
                    this.Name,
                    exc.ToString());
            }
        }

        #region ICcpCalibrationPage Members
        /// <summary>
        /// Adds new a MAL CCP signal to this MAL CCP calibration.
        /// </summary>
        /// <param name="signal">The CCP signal.</param>
        /// <param name="signalAlreadyExists">If set to <c>true</c> the child already exists and must not be initialized.</param>
        /// <exception cref="NodeNameAlreadyExistsException">A child with the same name already exists. The name of the signal will be changed by the exception's NewName property.</exception>
        public void AddSignal(ICcpSignal signal, Boolean signalAlreadyExists)
        {
            // Only a newly created signal gets its parent set and database defaults applied. An
            // existing signal keeps its parent and values.
            if (!signalAlreadyExists)
            {
                // IpeMotionNode operation
                signal.Parent = this;

                // Sets the default values by the database if needed.
                ((SignalCcp)signal).InitAfterCreation();
            }

            // The base may throw NodeNameAlreadyExistsException. Setup before this point has
            // already been applied to the signal when that happens.
            base.AddChild(signal);

            Signal rawSignal = signal as Signal;

            // Logger channels are made local before SetVariable runs, so the configuration sees
            // this node's channels when it registers the signal.
            if (!signalAlreadyExists)
            {
                this.MakeLoggerChannelsLocal();
            
                // Without a configuration the signal is added but not registered as a variable.
                if (this.Configuration != null)
                {
                    // this method shall know the logger channels of the master device
                    this.Configuration.SetVariable(rawSignal);
                }
            }

            ((SignalCcp)signal).FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// Removes the specified CCP signal.
        /// </summary>
        /// <param name="signal">The CCP signal to remove.</param>
        /// <param name="signalWillBeReused">if set to <c>true</c> the child signal will be added to another calibration child again.</param>
        public void RemoveSignal(ICcpSignal signal, Boolean signalWillBeReused)
        {
            // A signal that will be added to another calibration skips PrepareRemove so its state
            // survives the move.
            if (!signalWillBeReused)
            {
                ((Signal)signal).PrepareRemove();
            }

            base.RemoveChild(signal);
        }
        #endregion

        #region Static
        /// <summary>
        /// The property set of this class
        /// </summary>
        private static IpeMotionNodePropertySet propertySetCalibrationCcp;

        /// <summary>
        /// Gets the property set.
        /// </summary>
        /// <returns>An IpeMotionNodePropertySet object with all properties of this object.</returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // The property set is static and built on the first call, then shared by all CCP
            // pages.
            if (propertySetCalibrationCcp == null)
            {
                propertySetCalibrationCcp = new IpeMotionNodePropertySet("CalibrationCcp");
                IpeMotionNodePropertyGroup groupGeneral = new IpeMotionNodePropertyGroup(Resources.GROUP_GENERAL, Resources.GROUP_GENERAL);

                // Address and extension are bound to the Ui properties and shown as hexadecimal
                // text boxes. Page number and length use the default control.
                groupGeneral.AddNode(new IpeMotionNodePropertySetable("BaseAddress", "AddressUi", Resources.PROPERTY_ADDRESS, Resources.PROPERTY_DESCRIPTION_ADDRESS, ControlType.IntegerEdit));
                groupGeneral.AddNode(new IpeMotionNodePropertySetable("AddressExtension", "AddressExtensionUi", Resources.PROPERTY_ADDRESS_EXTENSION, Resources.PROPERTY_DESCRIPTION_ADDRESS_EXTENSION, ControlType.IntegerEdit));
                groupGeneral.AddNode(new IpeMotionNodePropertySetable("PageNumber", "PageNumber", Resources.PROPERTY_PAGE_NUMBER, Resources.PROPERTY_DESCRIPTION_PAGE_NUMBER));
                groupGeneral.AddNode(new IpeMotionNodePropertySetable("PageLength", "PageLength", Resources.PROPERTY_PAGE_LENGTH, Resources.PROPERTY_DESCRIPTION_PAGE_LENGTH));

                propertySetCalibrationCcp.AddGroup(groupGeneral);
                // Init runs after the group is added so the set is complete when it is
                // initialized.
                propertySetCalibrationCcp.Init();
            }

            return propertySetCalibrationCcp;
        }
        #endregion

        #region Mal Api Helper
        /// <summary>
        /// Gets or sets the base address as shown in the user interface.
        /// </summary>
        public UInt32 AddressUi
        {
            get
            {
                // Same value as BaseAddress; this property is the one the settings screen binds
                // to.
                return this.BaseAddress;
            }

            set
            {
                if (value > UInt32.MaxValue)
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }

                this.BaseAddress = value;
            }
        }

        /// <summary>
        /// Gets or sets the address extension as shown in the user interface.
        /// </summary>
        public byte AddressExtensionUi
        {
            get
            {
                // Same value as AddressExtension, exposed for the settings screen.
                return this.AddressExtension;
            }

            set
            {
                if (value > 255)
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                }

                this.AddressExtension = value;
            }
        }
        #endregion
    }
}
