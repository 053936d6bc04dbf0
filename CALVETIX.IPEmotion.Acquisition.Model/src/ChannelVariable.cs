/*
 * Base class for variable channels: it marks them as channel-variable nodes in the Variable group,
 * makes them always deletable and defines the property keys they expose. EditDelete reports the
 * channel to a parent VariableTypeConfiguration instead of removing the object. Subclasses fix the
 * data type, default name, icon and macro path, and most keep their own static copy of
 * KnownProperties built on top of this one.
 */
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariable : ChannelInternal
    {
        /// <summary>
        /// This method is used to delete some parts of the configuration but maintain the object
        /// </summary>
        public override void EditDelete() {
             // Only a VariableTypeConfiguration parent is told about the deletion; with any other
             // parent, or none, the method does nothing and the object keeps its configuration.
             VariableTypeConfiguration varTypeConfig = parent as VariableTypeConfiguration;
             if (varTypeConfig == null)
                return;

             // Inform the FunctionGenerator object about the deliting of the channel
             varTypeConfig.DeleteVariable(this);
        }

        public override bool CanDelete() {
            return true;
        }

        public override AcquisitionNodeType AcquisitionNodeType {
            get { return AcquisitionNodeType.NODE_TYPE_CHANNEL_VARIABLE; }
        }

        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get
            {
                return AcquisitionNodeGroups.Variable;
            }
        }

        public ChannelVariable()
        {       
        }

        public ChannelVariable(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// The field is static, so the list is built once and shared by every instance of this
        /// class; subclasses that declare their own field build a separate copy.
        /// </summary>
        static private Dictionary<string, string> commands;
        public override Dictionary<string, string> KnownProperties {
            get {
                if (commands != null)
                    return commands;
                
                // The base list is copied first and the keys are then assigned through the
                // indexer, so a key already in the base list is overwritten instead of raising the
                // duplicate-key exception that Add would throw.
                commands = new Dictionary<string, string>(base.KnownProperties);
                commands[PARAMETER_SAMPLE_RATE] = string.Empty;
                commands[PARAMETER_CYCLIC] = string.Empty;
                commands[PARAMETER_DATA_TYPE] = string.Empty;
                commands[PARAMETER_BINARY_MIN] = string.Empty;
                commands[PARAMETER_BINARY_MAX] = string.Empty;
                commands[PARAMETER_SENSOR_MIN] = string.Empty;
                commands[PARAMETER_SENSOR_MAX] = string.Empty;
                commands[PARAMETER_SENSOR_UNIT] = string.Empty;
                commands[PARAMETER_SENSOR_MODE] = string.Empty;
                commands[PARAMETER_PHYSICAL_MIN] = string.Empty;
                commands[PARAMETER_PHYSICAL_MAX] = string.Empty;
                commands[PARAMETER_DISPLAY_IDENTIFIER] = string.Empty;
                commands[PARAMETER_DATA_SIZE_MAX] = string.Empty;
                commands[PARAMETER_NO_VALUE_VALUE] = string.Empty;
                commands[PARAMETER_DATA_DIRECTION] = string.Empty;
                commands[PARAMETER_MEASURE_POINT] = string.Empty;
                commands[PARAMETER_MEASURE_POINT_GROUP] = string.Empty;
                commands[PARAMETER_SCALING_SETTINGS] = string.Empty;
                commands[PARAMETER_SENSOR_NAME] = string.Empty;
                commands[PARAMETER_SENSOR_SERIAL] = string.Empty;
                commands[PARAMETER_TRANSFER_RATE] = string.Empty;
                commands[PARAMETER_USER_DEFINED_KEY_VALUES] = string.Empty;
                commands[PARAMETER_REFERENCE] = string.Empty;
                commands[PARAMETER_TRANSFORMATION_MODE] = string.Empty;
                commands[PARAMETER_INTERPOLATION_TABLE_SIZE] = string.Empty;
                commands[PARAMETER_INTERPOLATION_TABLE_POINT_X] = string.Empty;
                commands[PARAMETER_INTERPOLATION_TABLE_POINT_Y] = string.Empty;
                commands[PARAMETER_VERBAL_TABLE] = string.Empty;
                // Only these two start-value entries carry a non-empty value; every other key
                // added here maps to string.Empty.
                commands[PARAMETER_START_VALUE_STATUS] = "UseInitialValue";
                commands[PARAMETER_START_VALUE] = "InitialValue";
                commands[PARAMETER_TEDS_ID] = string.Empty;
                return commands;
            }
        }

    };
}
