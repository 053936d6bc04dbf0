using System.Collections.Generic;

using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;


namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// The MAL calibration is a container for the MAL calibration signals.
    /// </summary>
    public class Calibration : MalNode, ICalibrationPage
    {
        /// <summary>
        /// The parameter address key.
        /// </summary>
        private const string PARAMETER_ADDRESS = "address";

        /// <summary>
        /// The parameter address extension key.
        /// </summary>
        private const string PARAMETER_ADDRESS_EXTENSION = "addressExt";

        /// <summary>
        /// The parameter page number key.
        /// </summary>
        private const string PARAMETER_PAGE_NUMBER = "pageNumber";

        /// <summary>
        /// The parameter page length key.
        /// </summary>
        private const string PARAMETER_PAGE_LENGTH = "pageLength";

        /// <summary>
        /// The default address. It's 0x0000 0000.
        /// </summary>
        private const uint defaultAddress = 0x00000000;

        /// <summary>
        /// The default address extension. It's 0x00.
        /// </summary>
        private const byte defaultAddressExtension = 0x00;

        /// <summary>
        /// The default page number. It's 1.
        /// </summary>
        private const ushort defaultPageNumber = 1;

        /// <summary>
        /// The default page length. It's 1.
        /// </summary>
        private const uint defaultPageLength = 1;

        /// <summary>
        /// The known properties of this class.
        /// </summary>
        private static Dictionary<string, string> commands;

        /// <summary>
        /// Whether the known properties have been initialized.
        /// </summary>
        private static bool commandListInited;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Calibration"/> class.
        /// </summary>
        public Calibration()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Calibration"/> class.
        /// </summary>
        /// <param name="idServer">The ID server.</param>
        public Calibration(IDServer idServer)
            : base(idServer)
        {
        }
        #endregion

        #region ICalibrationPage Members
        #region Getter/Setter
        /// <summary>
        /// Gets the type of the acquisition node.
        /// </summary>
        /// <value>The type of the acquisition node.
        /// I.e: NODE_TYPE_MAL_CALIBRATION</value>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_MAL_CALIBRATION;
            }
        }

        /// <summary>
        /// Gets the base address of the page.
        /// </summary>
        /// <value>The base address of the page.</value>
        public uint BaseAddress
        {
            get
            {
                // The stored value is unboxed straight to uint, so whatever is kept under this key
                // must be a boxed uint; unboxing a boxed value of another numeric type throws
                // InvalidCastException. When the key is absent the default of 0 is returned.
                return (uint)GetValue(PARAMETER_ADDRESS, defaultAddress);
            }

            set
            {
                // Setting the current value again is a no-op, so a node change is only fired on a
                // real change.
                if (value == BaseAddress)
                {
                    return;
                }

                SetOrAddRecordableValue(PARAMETER_ADDRESS, value);
                // The change is raised only after the value is stored, so listeners reading
                // BaseAddress already see the new address.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets the base address extension of the page.
        /// </summary>
        /// <value>The base address extension of the page.</value>
        public byte AddressExtension
        {
            get
            {
                // The same unboxing rule applies: the value under this key must be a boxed byte.
                // An absent key reads as 0.
                return (byte)GetValue(PARAMETER_ADDRESS_EXTENSION, defaultAddressExtension);
            }

            set
            {
                // Returning early keeps repeated writes of an equal value from firing change
                // notifications.
                if (value == AddressExtension)
                {
                    return;
                }

                SetOrAddRecordableValue(PARAMETER_ADDRESS_EXTENSION, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets the page number.
        /// </summary>
        /// <value>The page number.</value>
        public ushort PageNumber
        {
            get
            {
                // The value must be stored as a boxed ushort for this cast to succeed. An absent
                // key reads as page 1, not 0.
                return (ushort)GetValue(PARAMETER_PAGE_NUMBER, defaultPageNumber);
            }

            set
            {
                if (value == PageNumber)
                {
                    return;
                }

                SetOrAddRecordableValue(PARAMETER_PAGE_NUMBER, value);
                // Raised after the store, matching the other page settings, so every page property
                // reports changes the same way.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Gets the page length.
        /// </summary>
        /// <value>The page length.</value>
        public uint PageLength
        {
            get
            {
                // The value must be stored as a boxed uint. An absent key reads as a length of 1,
                // so a new page never reports zero length.
                return (uint)GetValue(PARAMETER_PAGE_LENGTH, defaultPageLength);
            }

            set
            {
                if (value == PageLength)
                {
                    return;
                }

                SetOrAddRecordableValue(PARAMETER_PAGE_LENGTH, value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }
        #endregion

        /// <summary>
        /// Dummy for memory type.
        /// Better: Not available for calibration page.
        /// </summary>
        public MemorySegmentMemoryType MemoryType
        {
            get
            {
                // The getter always returns RAM, whatever was assigned.
                return MemorySegmentMemoryType.RAM;
            }

            // Assignments are accepted and dropped, so callers through the interface never fail,
            // but the value is not kept.
            set
            {
                // Nothing.
            }
        }
        #endregion

        /// <summary>
        /// Gets the known properties.
        /// </summary>
        /// <value>The known properties by name and data type.</value>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The dictionary is static, so it is built once from the first instance's base
                // properties and then shared by every Calibration and derived instance.
                if (!commandListInited)
                {

                    // Copying into a new dictionary keeps later changes to this class's entries
                    // out of the base collection.
                    commands = new Dictionary<string, string>(base.KnownProperties);

                    commandListInited = true;

                }
                return commands;
            }
        }

        #region ITraversable members

        /// <summary>
        /// Gets the VBScript hierarchie report.
        /// </summary>
        /// <returns>The VBScript hierarchie string.</returns>
        public override string HierarchieToScriptCode()
        {
            // Adds nothing to the base hierarchy report.
            return base.HierarchieToScriptCode();
        }

        /// <summary>
        /// Converts data given as command name and argument inside an object array into
        /// a VB Script call which reflects the given hierarchy.
        /// </summary>
        /// <param name="command">The command to execute.</param>
        /// <param name="parameter">The needed parameter.</param>
        /// <param name="hier">The hierarchie.</param>
        /// <returns>The call on the object as a VB Script string.</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Delegates unchanged to the base conversion.
            return base.CommandToVBScriptCode(command, parameter, hier);
        }
        #endregion
    }
}
