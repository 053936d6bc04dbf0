using System.Collections;
using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Represents a basic DLT message, which can a very flexible DLT signal container
	/// </summary>
	public interface IDltMessage : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, ISignalList
    {
        /// <summary>
        /// DLT message info, configures the DLT header
        /// MSIN = 8 bit = Message Info (MSIN) [standard header]
        /// MSIN = | 7, 6, 5 | 4, 3, 2, 1 |
        ///          Message | Message | Verbose  
        ///             Type |    Type |    Mode  
        ///
        /// Verbose = [ 0 = non verbose | 1 = verbose ] / 1 bit = [@ref bit0]
        /// Message Type = 3 bit = @ref bit1 .. @ref bit3
        ///                [ 0 = log | 1 = application trace | 2 = network trace | 3 = control | 4..7 = reserved ]
        /// Message Type Info = 4bit = [@ref bit4..@ref bit7]. ATTENTION: this field is different for Control and Application Trace messages
        ///                Log = [ 0 = reserved | 1 = fatal | 2 = error | 3 = warn | 4 = info | 5 = debug | 6 = verbose | 7..15 = reserved ]
        ///                Application Trace = [ 0 = reserved | 1 = variable | 2 = func_ingress | 3 = func_egress | 4 = state | 5 = VFB | 6..15 = reserved ]
        ///                Network Trace = [ 0 = reserved | 1 = ipc | 2 = can | 3 = flexray | 4 = most | 5..15 = reserved ]
        ///                Control = [ 0 = reserved | 1 = request control message | 2 = response control message | 3..15 = reserved ] 
        /// </summary>
        byte MessageInfo { get; set; }

        /// <summary>
        /// DLT Application Id of the DLT message
        /// </summary>
        uint ApplicationId { get; set; }

        /// <summary>
        /// DLT Context Id of the DLT message
        /// </summary>
        uint ContextId { get; set; }

        /// <summary>
        /// DLT Message Id of the DLT message
        /// </summary>
        uint MessageId { get; set; }

        /// <summary>
        /// Message length in byte.
        /// </summary>
        uint Length { get; set; }

        /// <summary>
        /// Source of log message. A source file can be specified optionally by using 'SOURCE_FILE &lt;sourceFile&gt;'.
        /// -1 is indicator that source file not read out
        /// </summary>
        string SourceFileName { get; set; }

        /// <summary>
        /// A line number of the source code can be specified optionally by using 'SOURCE_LINE &lt;sourceLine&gt;'.
        /// * UINT32_MAX is indicator that line number not read out
        /// </summary>
        ulong LineNumber { get; set; }

        /// <summary>
        /// Collection of the different size definitions of this DLT message's individual signals.
        /// </summary>
        IDltSignalSizeDefinitions SignalSizeDefinitions { get; }

        /// <summary>
        /// Adding a new DLT signal to DLT message
        /// </summary>
        /// <param name="signal"></param>
		void AddSignal(IDltSignal signal);

        /// <summary>
        /// Removing a DLT signal from DLT message
        /// </summary>
        /// <param name="signal"></param>
        void RemoveSignal(IDltSignal signal);
    }
}
