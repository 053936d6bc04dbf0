using System;
using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// The job parameter describes a value that can be passed to a job in the job container (job_para0k4001).
	/// 
	/// Identifier of the DiagService is part of the signal name, (DiagJob::JobIdEntryName . "_" . SubJobName)
	/// </summary>
	public interface IDiagnosticJobParameter : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject
    {
        /// <summary>
        /// job parameter identifier
        /// </summary>
        string JobParameterKey { get; set; }

        /// <summary>
        /// job parameter comment
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// job parameter data category
        /// </summary>
        DataCategory DataCategory { get; set; }

        /// <summary>
        /// job parameter data type
        /// </summary>
        DataType DataType { get; set; }

        /// <summary>
        /// Length of Parameter, if given by odx. In Bits for single coded or in byte for multiple coded. 
        /// </summary>
        [Obsolete]
        byte LengthInByteStream { get; set; }

        /// <summary>
        /// maximum for the job parameter
        /// </summary>
        double MaxValue { get; set; }

        /// <summary>
        /// minimum for the job parameter
        /// </summary>
        double MinValue { get; set; }

        /// <summary>
        /// Offset of Parameter, if given by odx. In Bits for single coded or in byte for multiple coded. 
        /// </summary>
        [Obsolete]
        byte OffsetInByteStream { get; set; }

        /// <summary>
        /// set the job parameter value.
        /// </summary>
        /// <param name="byteValues"></param>
        void SetParamValue(byte[] byteValues);

        /// <summary>
        /// job parameter value
        /// </summary>
        byte[] Value { get; set; }

        /// <summary>
        /// for si sub jobs within the job_para0k4001 this is an additional string that describes what kind of si entry is meant
        /// </summary>
        string SubJobName { get; set; }

        /// <summary>
        /// IPEmotion default.
        /// Length of Parameter, if given by odx. In Bits for single coded or in byte for multiple coded. 
        /// </summary>
        uint LengthInByteStreamLong { get; set; }

        /// <summary>
        /// IPEmotion default.
        /// Offset of Parameter, if given by odx. In Bits for single coded or in byte for multiple coded. 
        /// </summary>
        uint OffsetInByteStreamLong { get; set; }

        /// <summary>
        /// Read-only flag.
        /// 
        /// True - Job parameter cannot be modified in HW-configurator / Hotlink Configurator.
        /// False - Job parameter can be modified in HW-configurator / Hotlink Configurator.
        /// </summary>
        bool ReadOnly { get; set; }
    }
}
