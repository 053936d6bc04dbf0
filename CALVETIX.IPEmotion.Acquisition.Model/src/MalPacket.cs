/*
 * Models a measurement packet as a channel node that starts deactivated and reports the MAL packet
 * node type. Its property list extends the base channel's list with five binary-range, data-size
 * and measure-point keys; the list is built once and shared by every instance. For macro recording
 * it builds a VBScript path to itself from its parent's path and its index among the parent's
 * children. It also turns ExecuteCommand and SetActualValue calls into VBScript lines, writing
 * byte-array arguments as hex strings. It can copy the sensor range and unit into the physical
 * range and unit.
 */
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class MalPacket : Channel, CALVETIX.IPEmotion.Acquisition.MalApi.IMalPacket
    {
        /// <summary>
        /// Shared cache of the property keys, filled on the first KnownProperties read by any
        /// instance and returned unchanged afterwards.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited = false;

        public MalPacket()
        {
            this.defaultState = false;  // deactivated by default
        }

        public MalPacket(IDServer idServer)
            : base(idServer)
        {
            this.defaultState = false;  // deactivated by default
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_MAL_PACKET;
            }
        }

        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get
            {
                return AcquisitionNodeGroups.Channel;
            }
        }


        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    // The base list is copied from whichever instance reads first and is never
                    // reread. Every caller gets this same dictionary object, so editing it affects
                    // all packets.
                    commands = new Dictionary<string, string>(base.KnownProperties);

                    commands[PARAMETER_BINARY_MIN] = string.Empty;
                    commands[PARAMETER_BINARY_MAX] = string.Empty;
                    commands[PARAMETER_DATA_SIZE_MAX] = string.Empty;
                    commands[PARAMETER_MEASURE_POINT] = string.Empty;
                    commands[PARAMETER_MEASURE_POINT_GROUP] = string.Empty;

                    commandListInited = true;
                }

                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            string hier = string.Empty;

            IParamObject parent = this.Parent;
            if (parent != null)
            {
                // Example: a parent path of X and an index of 2 give X.Channels.Item(2). An empty
                // parent path, or any language other than VBScript, yields an empty string.
                int index = parent.GetChildIndex(this);
                ScriptLanguage lang = ScriptRecorder.Language;
                switch (lang)
                {
                    case ScriptLanguage.VBScript:
                        hier = ((IMacroRecording)parent).HierarchieToScriptCode();
                        if (hier.Length > 0)
                            hier += ".Channels.Item(" + index + ")";
                        break;
                }
            }
            return hier;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string scriptCode = string.Empty;

            switch (command)
            {
                case "ExecuteCommand":
                    // Expects parameter[0] as the command name, written quoted, and parameter[1]
                    // written as is. parameter[2] is either a byte array, emitted through
                    // IPEmotion.CreateByteArray as a hex string, or any other value, written in
                    // its string form; a null becomes empty text.
                    byte[] data = parameter[2] as byte[];
                    if (data != null)
                        scriptCode = "Call " + hier + ".ExecuteCommand(\"" + parameter[0] + "\", " + parameter[1] + ", IPEmotion.CreateByteArray(\"" + MalNode.ByteArray2HexEncodedString(data) + "\"))";
                    else
                        scriptCode = "Call " + hier + ".ExecuteCommand(\"" + parameter[0] + "\", " + parameter[1] + ", " + parameter[2] + ")";
                    break;
                case "SetActualValue":
                    // Same scheme with two arguments: parameter[0] is written verbatim, and
                    // parameter[1] is written as a byte array or as plain text.
                    byte[] value = parameter[1] as byte[];
                    if (value != null)
                        scriptCode = "Call " + hier + ".SetActualValue(" + parameter[0] + ", IPEmotion.CreateByteArray(\"" + MalNode.ByteArray2HexEncodedString(value) + "\"))";
                    else
                        scriptCode = "Call " + hier + ".SetActualValue(" + parameter[0] + ", " + parameter[1] + ")";
                    break;
                default:
                    // Any other command falls back to the channel's generic conversion.
                    return base.CommandToVBScriptCode(command, parameter, hier);
            }
            return scriptCode;
        }

        /// <summary>
        /// Takes the sensor range and unit as the physical ones; with checkIfUnitExists only while the
        /// packet has no physical unit of its own.
        /// </summary>
        public void SetPhysicalRangeFromSensorRange(bool checkIfUnitExists)
        {
            if (checkIfUnitExists && HasValue(PARAMETER_PHYSICAL_UNIT))
                return;
            SetPhysicalRange(SensorMin, SensorMax);
            PhysicalUnit = SensorUnit;
        }
    }
}
