/*
 * FFT spectrum node that belongs to an Fft parent. InitAcquisition reserves a block of 8 bytes per
 * FFT resolution step in a memory-mapped file shared by all nodes, and raises the running total so
 * the next node's block follows it. ReadData copies that block and decodes it into doubles, so it
 * has an effect only after InitAcquisition has run for an active spectrum. Description, unit and
 * display range are stored values whose setters fire change events. The amplitude, power and phase
 * subclasses set the type, the default range and, for power and phase, inactivity.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public abstract class Spectrum : AcquisitionNode, IFftSpectrum
    {
        public const string PARAMETER_DESCRIPTION = "description";
        public const string PARAMETER_UNIT = "unit";
        public const string PARAMETER_DISPLAY_MIN = "displayMin";
        public const string PARAMETER_DISPLAY_MAX = "displayMax";

        /// <summary>
        /// Layout of this spectrum's block: its byte size, its offset in the shared file, the file
        /// itself and a reusable read buffer. InitAcquisition sets all four.
        /// </summary>
        private int dataMmfSize;
        private int dataMmfPosition;
        private byte[] dataBuffer;
        private MemoryMappedFile dataMmf;

        /// <summary>
        /// One KnownProperties dictionary shared by all spectrum subclasses.
        /// </summary>
        private static Dictionary<string, string> commands;
        private static bool commandListInited;

        /// <summary>
        /// Parent
        /// </summary>
        public Fft Fft
        {
            get { return parent as Fft; }
        }

        /// <summary>
        /// Sets up the online data and passes the configured data to the acquisition driver
        /// </summary>
        /// <param name="onlineDataMmf">The memory mapped data site</param>
        /// <param name="onlineDataMmfSize">The size of memory mapped data site</param>
        public override void InitAcquisition(MemoryMappedFile onlineDataMmf, ref int onlineDataMmfSize)
        {
            // An inactive spectrum, or one not under an Fft, reserves nothing and leaves the
            // running size unchanged.
            if (!Active) return;

            Fft fft = Fft;
            if (Fft == null) return;

            // One double per resolution step. With resolution 512 the block is 4096 bytes; if the
            // running size was 1000, the block starts at 1000 and the size passed back becomes
            // 5096.
            dataMmfSize = 8 * fft.Resolution;
            dataMmfPosition = onlineDataMmfSize;
            onlineDataMmfSize += dataMmfSize;
            dataMmf = onlineDataMmf;
            dataBuffer = new byte[dataMmfSize];
        }

        public void ReadData(IList<double> ydata)
        {
            // Until a block has been reserved there is no buffer, and nothing is read.
            if (dataBuffer == null) return;

            // Reads the whole reserved block into the buffer in one call.
            dataMmf.Read(dataBuffer, dataMmfPosition, dataMmfSize);

            // Takes 8 bytes per value in the machine's byte order. Values are appended, so any
            // earlier content of ydata stays in front.
            for (int i = 0; i < dataMmfSize; i += 8)
            {
                ydata.Add(BitConverter.ToDouble(dataBuffer, i));
            }
        }

        public string Description
        {
            get { return (string) GetValue(PARAMETER_DESCRIPTION, string.Empty); }
            set
            {
                // Equal values return early, so no change is recorded and no event is fired.
                if (value == Description) return;
                SetOrAddRecordableValue(PARAMETER_DESCRIPTION, value);
                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        public string Unit
        {
            get { return (string)GetValue(PARAMETER_UNIT, string.Empty); }
            set
            {
                if (value == Unit) return;
                SetOrAddRecordableValue(PARAMETER_UNIT, value);
                FireNodeChange(ConfigurationActions.Configured);
            }
        }
        /// <summary>
        /// Amplitude unless a subclass overrides it. EditPaste and TypeOfSpectrumString both depend
        /// on this value.
        /// </summary>
        public virtual TypeOfSpectrum TypeOfSpectrum { get { return TypeOfSpectrum.Amplitude; } }

        public double DisplayMin
        {
            get { return (double)GetValue(PARAMETER_DISPLAY_MIN, 0.0d); }
            set
            {
                if (value == DisplayMin) return;
                SetOrAddRecordableValue(PARAMETER_DISPLAY_MIN, value);
                // Range changes fire DisplaySettingsChanged, while description and unit changes
                // fire Configured.
                FireNodeChange(ConfigurationActions.DisplaySettingsChanged);
            }
        }

        public double DisplayMax
        {
            // Reads 100 when no maximum is stored.
            get { return (double)GetValue(PARAMETER_DISPLAY_MAX, 100.0d); }
            set
            {
                if (value == DisplayMax) return;
                SetOrAddRecordableValue(PARAMETER_DISPLAY_MAX, value);
                FireNodeChange(ConfigurationActions.DisplaySettingsChanged);
            }
        }


        protected Spectrum()
        {
        }


        protected Spectrum(IDServer idServer)
            : base(idServer)
        {
        }

        /// <summary>
        /// Gruppenzugehoerigkeit fuer IPublicNode
        /// </summary>
        public override GroupType GetGroup()
        {
            return GroupType.Fft;
        }

        
        public override Bitmap Symbol
        {
            get { return Resources.fft16; }
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            var source = sourceNode as Spectrum;
            // Pasting works only between spectra of the same type; anything else is ignored and
            // nothing is copied.
            if (source != null && source.TypeOfSpectrum == TypeOfSpectrum)
            {
                base.EditPaste(sourceNode, insertIndex);
                InitId(documentIdServer); // jeder hat die gleiche ID von der FFT
            }
        }

        public override AcquisitionNodeType AcquisitionNodeType
        {
            get { return AcquisitionNodeType.NODE_TYPE_SPECTRUM; }
        }

        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get { return AcquisitionNodeGroups.Fft; }
        }

        public override bool CanDelete()
        {
            // Spectra can never be deleted on their own.
            return false;
        }

        /// <summary>
        /// Spektren sind immer Global
        /// </summary>
        public bool IsGlobal
        {
            get { return true; }
        }

        public bool IsNumber()
        {
            return true;
        }


        public string TypeOfSpectrumString
        {
            get
            {
                switch (TypeOfSpectrum)
                {
                    case TypeOfSpectrum.Amplitude: return Resources.SPECTRUM_AMPLITUDE;
                    case TypeOfSpectrum.Phase: return Resources.SPECTRUM_PHASE;
                    case TypeOfSpectrum.Power: return Resources.SPECTRUM_POWER;
                    // Any other type shows the amplitude text.
                    default: return Resources.SPECTRUM_AMPLITUDE;
                }
            }
        }

        public string DisplayMinString
        {
            // Formatted with the current culture, and parsed with it below, so the decimal
            // separator follows the system settings.
            get { return DisplayMin.ToString(); }
            set
            {
                if (value == DisplayMinString) return;
                // Any conversion failure is rethrown as INVALID_FORMAT. A null string converts to
                // 0.
                try { DisplayMin = Convert.ToDouble(value); }
                catch { throw new ParameterValueInvalidException(Resources.INVALID_FORMAT); }
            }
        }

        public string DisplayMaxString
        {
            get { return DisplayMax.ToString(); }
            set
            {
                if (value == DisplayMaxString) return;
                try { DisplayMax = Convert.ToDouble(value); }
                catch { throw new ParameterValueInvalidException(Resources.INVALID_FORMAT); }
            }
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (!commandListInited)
                {
                    // Built from scratch rather than from the base list. The "comment" key maps to
                    // Description.
                    commands = new Dictionary<string, string>();

                    commands.Add("name", "Name");
                    commands.Add(PARAMETER_ACTIVE, "Active");
                    commands.Add("comment", "Description");
                    commands.Add(PARAMETER_UNIT, "Unit");
                    commands.Add(PARAMETER_DISPLAY_MIN, "DisplayMin");
                    commands.Add(PARAMETER_DISPLAY_MAX, "DisplayMax");

                    commandListInited = true;
                }

                return commands;
            }
        }

        #region macro recording

        /// <summary>
        /// Appends ".Spectrums.Item(i)" to the parent's script path, with i the child index; parent
        /// path F and index 2 give "F.Spectrums.Item(2)". The result is empty when there is no
        /// parent, when the parent's path is empty, or when the language is not VBScript.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string tempString = string.Empty;
            var sGroup = Parent;
            if (sGroup != null)
            {
                int index = sGroup.GetChildIndex(this);
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        tempString = ((IMacroRecording)sGroup).HierarchieToScriptCode();
                        if (tempString.Length > 0)
                        {
                            tempString += ".Spectrums.Item(" + index + ")";
                        }
                        break;
                }
            }
            return tempString;
        }

        /// <summary>
        /// Wandelt signalSpesifische Br.Xxx.Xxx-Kommandos in ihr VBScript-Pendant um
        /// </summary>
        /// <param name="command">Das umzuwandelnde Kommando</param>
        /// <param name="parameter">ggf. Parameter dasselben</param>
        /// <param name="hier">Aufrufpfad</param>
        /// <returns>entstandenes String-Fragment</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // No spectrum command produces script.
            return string.Empty;
        }

        /// <summary>
        /// Stellt einen Wert entsprechend des Objekt-Typs als VBScript-Code dar
        /// </summary>
        /// <param name="keyString">Schlüsselname des Wertes</param>
        /// <param name="obj">darzustellender Wert</param>
        /// <returns>entstandenes String-Fragment</returns>
        protected override string ValueToVBScriptCode(string keyString, object obj)
        {
            return base.ValueToVBScriptCode(keyString, obj);
        }
        #endregion
    }

    /// <summary>
    /// Stays active, with a default range of 0 to 100.
    /// </summary>
    public class SpectrumAmplitude : Spectrum
    {
        public SpectrumAmplitude()
        {
            Init();
        }

        public SpectrumAmplitude(IDServer idServer)
            : base(idServer)
        {
            Init();
        }

        private void Init()
        {
            DisplayMin = 0.0d;
            DisplayMax = 100.0d;
        }

        public override string DefaultName { get { return Resources.SPECTRUM_AMPLITUDE; } }
    }

    /// <summary>
    /// Starts inactive, with a range of 0 to 1000.
    /// </summary>
    public class SpectrumPower : Spectrum
    {
        public SpectrumPower()
        {
            Init();
        }

        public SpectrumPower(IDServer idServer)
            : base(idServer)
        {
            Init();
        }

        private void Init()
        {
            DisplayMin = 0.0d;
            DisplayMax = 1000.0d;
            Active = false;
        }

        public override string DefaultName { get { return Resources.SPECTRUM_POWER; } }
        public override TypeOfSpectrum TypeOfSpectrum { get { return TypeOfSpectrum.Power; } }
    }

    /// <summary>
    /// Starts inactive, with a range of minus pi to pi to match phase angles in radians.
    /// </summary>
    public class SpectrumPhase : Spectrum
    {
        public SpectrumPhase()
        {
            Init();
        }

        public SpectrumPhase(IDServer idServer)
            : base(idServer)
        {
            Init();
        }

        private void Init()
        {
            DisplayMin = -Math.PI;
            DisplayMax = Math.PI;
            Active = false;
        }

        public override string DefaultName { get { return Resources.SPECTRUM_PHASE; } }
        public override TypeOfSpectrum TypeOfSpectrum { get { return TypeOfSpectrum.Phase; } }
    }
}
