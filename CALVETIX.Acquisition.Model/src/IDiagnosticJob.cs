using System.Collections;
using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Describes a diagnostic job, which is part of a diagnostic job container. 
	/// It is named the same as jp0k4001 in ODX. Jobs can be obtained from an odx file and can be modified (parameter calculation and jobrate) within the HW configurator.
	///  Otherwise manual modifications are not really intended.
	/// </summary>
	public interface IDiagnosticJob : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject
    {
        /// <summary>
        /// Adding a Job parameter (job_para0k4001)
        /// </summary>
        /// <param name="parameter"></param>
        void AddParameter(IDiagnosticJobParameter parameter);

        /// <summary>
        /// Removing a Job parameter (job_para0k4001)
        /// </summary>
        /// <param name="parameter"></param>
        void RemoveParameter(IDiagnosticJobParameter parameter);

        /// <summary>
        /// Optional JobParameters for this Job (is only existing, if odx spec is supported by manufacturer, e.g. KWP20007)
        /// </summary>
        IGenericParamObjectCollection<IDiagnosticJobParameter> ParameterList { get; set; }

        /// <summary>
        /// Unique name of the job (this name is only exisiting if supported by ecu manufacturer. And if the hwconfigurator app supports shadow system)
        /// </summary>
        string JobKey { get; set; }

        /// <summary>
        /// Comment describes the purpose of the job
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// Raw request bytes of the job as they are sent to the ECU. Parameter values from
        /// ParameterList are placed at their offset and length within this stream, so changing a
        /// parameter's offset or length changes where its value lands. Callers should read the
        /// result again after editing parameters rather than keep an older copy, since the stream
        /// reflects the job and its parameters as they currently are. Responses are matched against
        /// PositiveResponseList and NegativeResponseList, and trouble codes are read from DtcDops.
        /// Jobs run in InsOrder within their sequence and only when Active is set, so the order of
        /// the bytes produced here per job does not change execution order. JobIdent identifies the
        /// job on the tester channel and should stay unique within a container so results can be
        /// matched back to the right job; JobRequestRate applies only when no retrigger is
        /// assigned. The insert order, the active flag and the identifier all come from the job's
        /// own data, not from this stream.
        /// </summary>
        byte[] GetByteStream();

        /// <summary>
        /// Insert Order of the job inside the diagnostic job container
        /// </summary>
        int InsOrder { get; }

        /// <summary>
        /// Indicator, wether job shall be executed or not. 
        /// (Please note, that GUI does not support user specific edition within Instrumentation Units, since they are read directly from ODX)
        /// </summary>
        bool Active { get; }

        /// <summary>
        /// job request rate in s, if no retrigger action is a assigned to the job
        /// </summary>
        uint JobRequestRate { get; set; }

        /// <summary>
        /// defines the tester resource usage
        /// </summary>
        short JobType { get; set; }

        /// <summary>
        /// identifiers of the job, is sent about the tester channel
        /// </summary>
        ushort JobIdent { get; set; }

        /// <summary>
        /// mode of job, if it is processed or not
        /// </summary>
        JobMode Mode { get; set; }

        /// <summary>
        /// list of DTC entries of the job
        /// </summary>
        IList<IDtcDop> DtcDops { get; }

        /// <summary>
        /// clears the DTC list
        /// </summary>
        void ClearDtcDops();
        
        /// <summary>
        /// adds a DTC list entry
        /// </summary>
        /// <param name="dtcDop"></param>
        void AddDtcDop(IDtcDop dtcDop);
        
        /// <summary>
        /// adds a positive response label
        /// </summary>
        /// <param name="responseMessage"></param>
        void AddPositiveResponse(IDiagnosticPositiveResponse responseMessage);
        
        /// <summary>
        /// Removes a positive response label
        /// </summary>
        /// <param name="responseMessage"></param>
        void RemovePositiveResponse(IDiagnosticPositiveResponse responseMessage);

        /// <summary>
        /// list of positive response labels
        /// </summary>
        IList<IDiagnosticPositiveResponse> PositiveResponseList { get; set; }
        
        /// <summary>
        /// adds a negative response label
        /// </summary>
        /// <param name="responseMessage"></param>
        void AddNegativeResponse(IDiagnosticNegativeResponse responseMessage);

        /// <summary>
        /// removes a negative response label
        /// </summary>
        /// <param name="responseMessage"></param>
        void RemoveNegativeResponse(IDiagnosticNegativeResponse responseMessage);

        /// <summary>
        /// list of negative response labels
        /// </summary>
        IList<IDiagnosticNegativeResponse> NegativeResponseList { get; set; }
    }
}
