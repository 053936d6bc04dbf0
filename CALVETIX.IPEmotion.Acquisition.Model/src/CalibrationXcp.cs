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
    /// The page which is placed inside a MAL XCP master.
    /// </summary>
    public class CalibrationXcp : Calibration, IXcpCalibrationPage, IMalCalibrationXcp
    {
        #region Constants
        /// <summary>
        /// The parameter memory segment attribute key.
        /// </summary>
        private const string PARAMETER_MEMORY_SEGMENT_ATTRIBUTE = "memorySegmentAttribute";

        /// <summary>
        /// The parameter memory segment PRG type key.
        /// </summary>
        private const string PARAMETER_MEMORY_SEGMENT_PRG_TYPE = "memorySegmentPrgType";

        /// <summary>
        /// The parameter read access key.
        /// </summary>
        private const string PARAMETER_READ_ACCESS = "readAccess";

        /// <summary>
        /// The parameter write access key.
        /// </summary>
        private const string PARAMETER_WRITE_ACCESS = "writeAccess";

        /// <summary>
        /// The parameter segment number key.
        /// </summary>
        private const string PARAMETER_SEGMENT_NUMBER = "segmentNumber";

        /// <summary>
        /// The default segment number. It's 0.
        /// </summary>
        private const byte defaultSegmentNumber = 0;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationXcp"/> class.
        /// </summary>
        public CalibrationXcp()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationXcp"/> class.
        /// </summary>
        /// <param name="idServer">The ID server.</param>
        public CalibrationXcp(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion

        /// <summary>
        /// Gets or sets the NVM/PAG segment number.
        /// </summary>
        /// <value>The NVM/PAG segment number.</value>
        public Byte SegmentNumber
        {
            get
            {
                // The value must be stored as a boxed byte. An absent key reads as segment 0.
                return (Byte)GetValue(PARAMETER_SEGMENT_NUMBER, defaultSegmentNumber);
            }

            set
            {
                // Equal values are ignored so no change is fired.
                if (value == SegmentNumber)
                {
                    return;
                }

                SetOrAddRecordableValue(PARAMETER_SEGMENT_NUMBER, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Determines in which node of the setup tree this node should be shown.
        /// </summary>
        /// <returns>One of the item codes from <see cref="IItemCodes"/>.</returns>
        public override int ShownInSetupTree()
        {
            return 28;
        }

        /// <summary>
        /// Inserts a node into this node.
        /// </summary>
        /// <param name="sourceNode">The source node.</param>
        /// <param name="insertIndex">The insert index.</param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // Unlike the CCP page, pasting copies no page settings from the source; only the base
            // paste runs.
            base.EditPaste(sourceNode, insertIndex);
        }

        /// <summary>
        /// Gets or sets the memory segment attribute.
        /// </summary>
        /// <value>The memory segment attribute.</value>
        public MemorySegmentAttribute Attribute
        {
            get
            {
                // Stored as int and cast back to the enum. An absent key reads as Unknown.
                return (MemorySegmentAttribute)GetValue(PARAMETER_MEMORY_SEGMENT_ATTRIBUTE, MemorySegmentAttribute.INTERN);
            }

            set
            {
                if (value == Attribute)
                {
                    return;
                }

                // The enum is stored as its int value, which the getter casts back.
                SetOrAddRecordableValue(PARAMETER_MEMORY_SEGMENT_ATTRIBUTE, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the memory segment PRG type.
        /// </summary>
        /// <value>The memory segment PRG type.</value>
        public MemorySegmentPrgType PrgType
        {
            get
            {
                // An absent key reads as Data.
                return (MemorySegmentPrgType)GetValue(PARAMETER_MEMORY_SEGMENT_PRG_TYPE, MemorySegmentPrgType.DATA);
            }

            set
            {
                if (value == PrgType)
                {
                    return;
                }

                // Stored as int, matching the cast in the getter.
                SetOrAddRecordableValue(PARAMETER_MEMORY_SEGMENT_PRG_TYPE, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the read access.
        /// </summary>
        /// <value>The read access.</value>
        public MemorySegmentReadAccessType ReadAccess
        {
            get
            {
                // An absent key reads as READ_ACCESS_DONT_CARE.
                return (MemorySegmentReadAccessType)GetValue(PARAMETER_READ_ACCESS, MemorySegmentReadAccessType.READ_ACCESS_DONT_CARE);
            }

            set
            {
                if (value == ReadAccess)
                {
                    return;
                }

                SetOrAddRecordableValue(PARAMETER_READ_ACCESS, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets or sets the write access.
        /// </summary>
        /// <value>The write access.</value>
        public MemorySegmentWriteAccessType WriteAccess
        {
            get
            {
                // An absent key reads as WRITE_ACCESS_DONT_CARE.
                return (MemorySegmentWriteAccessType)GetValue(PARAMETER_WRITE_ACCESS, MemorySegmentWriteAccessType.WRITE_ACCESS_DONT_CARE);
            }

            set
            {
                if (value == WriteAccess)
                {
                    return;
                }

                // Stored as int. Every setter here raises ConfiguredRtInit after the store, so
                // listeners see the new value.
                SetOrAddRecordableValue(PARAMETER_WRITE_ACCESS, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        #region IXcpCalibrationPage Members
        /// <summary>
        /// Adds a new MAL XCP signal to this MAL XCP calibration.
        /// </summary>
        /// <param name="signal">The XCP signal.</param>
        /// <param name="signalAlreadyExists">If set to <c>true</c> the child already exists and must not be initialized.</param>
        /// <exception cref="NodeNameAlreadyExistsException">A child with the same name already exists. The name of the signal will be changed by the exception's NewName property.</exception>
        public void AddSignal(IXcpSignal signal, Boolean signalAlreadyExists)
        {
            // Only a new signal gets its parent and database defaults. An existing one is added as
            // it is.
            if (!signalAlreadyExists)
            {
                // IpeMotionNode operation
                signal.Parent = this;

                // Sets the default values by the database if needed.
                ((SignalXcp)signal).InitAfterCreation();
            }

            // May throw NodeNameAlreadyExistsException after the signal's setup has already run.
            base.AddChild(signal);

            Signal rawSignal = signal as Signal;

            // Logger channels are made local first so SetVariable can see the master's channels.
            if (!signalAlreadyExists)
            {
                this.MakeLoggerChannelsLocal();

                // With no configuration the signal is added but not registered.
                if (this.Configuration != null)
                {
                    // this method shall know the logger channels of the master device
                    this.Configuration.SetVariable(rawSignal);
                }
            }

            ((SignalXcp)signal).FireNodeChange(ConfigurationActions.Created);
        }

        /// <summary>
        /// Removes the specified XCP signal.
        /// </summary>
        /// <param name="signal">The XCP signal to remove.</param>
        /// <param name="signalWillBeReused">if set to <c>true</c> the child signal will be added to another calibration child again.</param>
        public void RemoveSignal(IXcpSignal signal, Boolean signalWillBeReused)
        {
            // A signal moving to another calibration keeps its state because PrepareRemove is
            // skipped.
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
        private static IpeMotionNodePropertySet propertySetCalibrationXcp;

        /// <summary>
        /// Gets the property set.
        /// </summary>
        /// <returns>An IpeMotionNodePropertySet object with all properties of this object.</returns>
        public override IpeMotionNodePropertySet GetPropertySet()
        {
            // Built once and shared by all XCP pages.
            if (propertySetCalibrationXcp == null)
            {
                propertySetCalibrationXcp = new IpeMotionNodePropertySet("CalibrationXcp");
                IpeMotionNodePropertyGroup groupGeneral = new IpeMotionNodePropertyGroup(Resources.GROUP_GENERAL, Resources.GROUP_GENERAL);

                groupGeneral.AddNode(new IpeMotionNodePropertySetable("BaseAddress", "AddressUi", Resources.PROPERTY_ADDRESS, Resources.PROPERTY_DESCRIPTION_ADDRESS, ControlType.IntegerEdit));
                groupGeneral.AddNode(new IpeMotionNodePropertySetable("AddressExtension", "AddressExtensionUi", Resources.PROPERTY_ADDRESS_EXTENSION, Resources.PROPERTY_DESCRIPTION_ADDRESS_EXTENSION, ControlType.IntegerEdit));
                // Segment number sits between the address fields and the page fields, so the
                // screen shows the rows in the order they are added.
                groupGeneral.AddNode(new IpeMotionNodePropertySetable("SegmentNumber", "SegmentNumber", Resources.PROPERTY_SEGMENT_NUMBER, Resources.PROPERTY_DESCRIPTION_SEGMENT_NUMBER));
                groupGeneral.AddNode(new IpeMotionNodePropertySetable("PageNumber", "PageNumber", Resources.PROPERTY_PAGE_NUMBER, Resources.PROPERTY_DESCRIPTION_PAGE_NUMBER));
                groupGeneral.AddNode(new IpeMotionNodePropertySetable("PageLength", "PageLength", Resources.PROPERTY_PAGE_LENGTH, Resources.PROPERTY_DESCRIPTION_PAGE_LENGTH));

                propertySetCalibrationXcp.AddGroup(groupGeneral);
                // Initialized only after the group is complete.
                propertySetCalibrationXcp.Init();
            }

            return propertySetCalibrationXcp;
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
                // Mirrors BaseAddress for the settings screen binding.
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
                // Mirrors AddressExtension for the settings screen binding.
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
