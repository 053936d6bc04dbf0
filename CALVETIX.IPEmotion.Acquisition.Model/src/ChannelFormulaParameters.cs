/*
 * Defines ChannelFormula subclasses for helper channels: a hold trigger, upper and lower
 * comparison values, lower and upper tolerance, violation time and violation count. Each class
 * differs from ChannelFormula only in its default caption, visibility, node selection, cached list
 * of recordable properties or the way it builds a script path. The hold trigger and
 * comparison-value classes get their node number by walking up their IpeMotionNode ancestors. The
 * tolerance and violation classes are visible only when Settings.VariableConfiguration is on, and
 * they build their path by appending a fixed member name to a ProfileGeneratorBase parent's path.
 * Where a path is built, only VBScript is handled, and any other language yields an empty string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;

using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.DataIO;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Summary of ChannelFormulaTriggerHold.
    /// </summary>
    public class ChannelFormulaTriggerHold : ChannelFormula
    {
        /// <summary>
        /// Per-class cache of recordable properties. It is static, so every hold-trigger instance
        /// shares it, and it is filled on the first KnownProperties read.
        /// </summary>
        private static Dictionary<string, string> commands = null;

        /// <summary>
        /// The parameterless constructor sets the same handle count and default state as the
        /// IDServer constructor, but it leaves Name untouched.
        /// </summary>
        public ChannelFormulaTriggerHold()
        {
            globalHandles = 0;
            defaultState = false;
        }
        public ChannelFormulaTriggerHold(IDServer idServer)
            : base(idServer)
        {
            globalHandles = 0;
            defaultState = false; // force to 0=manual modus if not trigger is asigned
            // A new hold trigger takes the hold-trigger caption that DefaultName supplies.
            Name = DefaultName;
        }

        public override string DefaultName
        {
            get { return Properties.Resources.HOLDTRIGGER; }
        }

        /// <summary>
        /// Hold triggers report no sample rate of their own.
        /// </summary>
        public override bool HasOwnSampleRate()
        {
            return false;
        }

        /// <summary>
        /// Asks each IpeMotionNode ancestor in turn, starting with the direct parent, and returns
        /// the first result other than -1. It returns -1 when the chain ends or reaches an ancestor
        /// that is not an IpeMotionNode. Example: if the parent returns -1 and the grandparent
        /// returns 4, the result is 4.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public override int SelectNode()
        {
            int node = -1;
            IpeMotionNode parentNode = parent as IpeMotionNode;
            while (parentNode != null)
            {
                node = parentNode.SelectNode();
                if (node != -1)
                {
                    return node;
                }
                parentNode = parentNode.Parent as IpeMotionNode;
            }
            return -1;
        }

        #region CALVETIX.Shared.Model.IRcParamObject Members

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Built once per process: the base properties are copied, then each key below is
                // set. Only the formula key gets a non-empty value. Assigning through the indexer
                // overwrites a key the base list already has instead of throwing.
                if (commands == null)
                {
                    // Copying keeps the additions below out of the dictionary returned by
                    // base.KnownProperties.
                    commands = new Dictionary<string, string>(base.KnownProperties);

                    // local or derived commands/properties
                    commands["name"] = string.Empty;
                    commands["comment"] = string.Empty;
                    commands[PARAMETER_ACTIVE] = string.Empty;
                    commands[PARAMETER_SAMPLE_RATE] = string.Empty;
                    commands[PARAMETER_VISIBLE] = string.Empty;
                    commands[PARAMETER_EXTENSION_DATA] = string.Empty;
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
                    commands[PARAMETER_PHYSICAL_UNIT] = string.Empty;
                    commands[PARAMETER_NO_VALUE_VALUE] = string.Empty;
                    commands[PARAMETER_DISPLAY_MIN] = string.Empty;
                    commands[PARAMETER_DISPLAY_MAX] = string.Empty;
                    commands[PARAMETER_DATA_SIZE_MAX] = string.Empty;
                    commands[PARAMETER_NO_VALUE_VALUE] = string.Empty;
                    commands[PARAMETER_DATA_DIRECTION] = string.Empty;
                    commands[PARAMETER_DIGITS_AFTER_DECIMAL] = string.Empty;
                    commands[PARAMETER_MEASURE_POINT] = string.Empty;
                    commands[PARAMETER_MEASURE_POINT_GROUP] = string.Empty;
                    // nur für IPEmotion V7
                    commands[PARAMETER_FORMULA] = "HoldTriggerCondition";
                }
                return commands;
            }
        }
        /// <summary>
        /// When recording VBScript, returns the parent's own script path unchanged, so the hold
        /// trigger is addressed through its parent. With no parent, or with any other language, the
        /// result is empty. The parent must implement IMacroRecording, or the cast throws
        /// InvalidCastException.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Windows.Forms.MessageBox.Show(System.String)")]
        public override string HierarchieToScriptCode()
        {
            string result = string.Empty;
            IParamObject parent = Parent;
            if (parent != null)
            {
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        result = ((IMacroRecording)parent).HierarchieToScriptCode();
                        break;
                }
            }
            return result;
        }

        [ToBeDone("XY", "XY", "Implementation fehlt noch!")]
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string result = string.Empty;

            return result;
        }
        #endregion
    }

    /// <summary>
    /// Summary of ChannelFormulaComparisonValueUpper.
    /// </summary>
    public class ChannelFormulaComparisonValueUpper : ChannelFormula
    {
        /// <summary>
        /// Static cache for this class alone, holding a copy of the base properties with no
        /// additions.
        /// </summary>
        private static Dictionary<string, string> commands = null;

        /// <summary>
        /// Same ancestor walk as the hold trigger: the first ancestor node number other than -1,
        /// else -1.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public override int SelectNode()
        {
            int node = -1;
            IpeMotionNode parentNode = parent as IpeMotionNode;
            while (parentNode != null)
            {
                node = parentNode.SelectNode();
                if (node != -1)
                {
                    return node;
                }
                parentNode = parentNode.Parent as IpeMotionNode;
            }
            return -1;
        }

        #region CALVETIX.Shared.Model.IRcParamObject Members

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (commands == null)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                }
                return commands;
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Windows.Forms.MessageBox.Show(System.String)")]
        public override string HierarchieToScriptCode()
        {
            string result = string.Empty;

            return result;
        }
        #endregion
    }

    /// <summary>
    /// Summary of ChannelFormulaComparisonValueLower.
    /// </summary>
    public class ChannelFormulaComparisonValueLower : ChannelFormula
    {
        /// <summary>
        /// Static cache for this class alone, separate from the upper comparison value's cache.
        /// </summary>
        private static Dictionary<string, string> commands = null;

        /// <summary>
        /// Same ancestor walk: the first ancestor result other than -1, or -1 when the chain runs
        /// out.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public override int SelectNode()
        {
            int node = -1;
            IpeMotionNode parentNode = parent as IpeMotionNode;
            while (parentNode != null)
            {
                node = parentNode.SelectNode();
                if (node != -1)
                {
                    return node;
                }
                parentNode = parentNode.Parent as IpeMotionNode;
            }
            return -1;
        }

        #region CALVETIX.Shared.Model.IRcParamObject Members

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (commands == null)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                }
                return commands;
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Windows.Forms.MessageBox.Show(System.String)")]
        public override string HierarchieToScriptCode()
        {
            string result = string.Empty;

            return result;
        }
        #endregion
    }

    /// <summary>
    /// Summary of ChannelFormulaToleranceLower.
    /// </summary>
    public class ChannelFormulaToleranceLower : ChannelFormula
    {
        /// <summary>
        /// Neither constructor sets Name, unlike the hold trigger's IDServer constructor.
        /// </summary>
        public ChannelFormulaToleranceLower()
        {
        }
        public ChannelFormulaToleranceLower(IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get { return Properties.Resources.TOLERANCE_LOWER; }
        }

        /// <summary>
        /// Shown only when the base rules allow it and variable configuration is switched on in
        /// Settings.
        /// </summary>
        public override bool IsVisible()
        {
            return (base.IsVisible() && (Settings.VariableConfiguration));
        }

        /// <summary>
        /// A path is built only when the parent is a ProfileGeneratorBase and the recorder language
        /// is VBScript. Any other parent type gives an empty string, because the as cast yields
        /// null. The suffix is appended only to a non-empty parent path. Example: if the parent
        /// returns "P", the result is "P.LowerToleranceChannel", while an empty parent path stays
        /// empty.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Windows.Forms.MessageBox.Show(System.String)")]
        public override string HierarchieToScriptCode()
        {
            string result = string.Empty;

            IParamObject parent = Parent as ProfileGeneratorBase;
            if (parent != null)
            {
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        result = ((IMacroRecording)parent).HierarchieToScriptCode();

                        if (result.Length > 0)
                        {
                            result += ".LowerToleranceChannel";
                        }
                        break;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Summary of ChannelFormulaToleranceUpper.
    /// </summary>
    public class ChannelFormulaToleranceUpper : ChannelFormula
    {
        public ChannelFormulaToleranceUpper()
        {
        }
        public ChannelFormulaToleranceUpper(IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get { return Properties.Resources.TOLERANCE_UPPER; }
        }

        /// <summary>
        /// Same visibility rule as the lower tolerance channel.
        /// </summary>
        public override bool IsVisible()
        {
            return (base.IsVisible() && (Settings.VariableConfiguration));
        }

        /// <summary>
        /// Same path rule as the lower tolerance channel, with UpperToleranceChannel appended.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Windows.Forms.MessageBox.Show(System.String)")]
        public override string HierarchieToScriptCode()
        {
            string result = string.Empty;

            IParamObject parent = Parent as ProfileGeneratorBase;
            if (parent != null)
            {
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        result = ((IMacroRecording)parent).HierarchieToScriptCode();

                        if (result.Length > 0)
                        {
                            result += ".UpperToleranceChannel";
                        }
                        break;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Summary of ChannelFormulaViolationTime.
    /// </summary>
    public class ChannelFormulaViolationTime : ChannelFormula
    {
        public ChannelFormulaViolationTime()
        {
        }
        public ChannelFormulaViolationTime(IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get { return Properties.Resources.VIOLATION_TIME; }
        }

        /// <summary>
        /// Visible only together with variable configuration, like the tolerance channels.
        /// </summary>
        public override bool IsVisible()
        {
            return (base.IsVisible() && (Settings.VariableConfiguration));
        }

        /// <summary>
        /// Same path rule as the tolerance channels, with ViolationTimeChannel appended to a
        /// non-empty ProfileGeneratorBase path.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Windows.Forms.MessageBox.Show(System.String)")]
        public override string HierarchieToScriptCode()
        {
            string result = string.Empty;

            IParamObject parent = Parent as ProfileGeneratorBase;
            if (parent != null)
            {
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        result = ((IMacroRecording)parent).HierarchieToScriptCode();

                        if (result.Length > 0)
                        {
                            result += ".ViolationTimeChannel";
                        }
                        break;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Summary of ChannelFormulaViolationCount.
    /// </summary>
    public class ChannelFormulaViolationCount : ChannelFormula
    {
        public ChannelFormulaViolationCount()
        {
        }
        public ChannelFormulaViolationCount(IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get { return Properties.Resources.VIOLATION_COUNT; }
        }

        /// <summary>
        /// Visible only together with variable configuration.
        /// </summary>
        public override bool IsVisible()
        {
            return (base.IsVisible() && (Settings.VariableConfiguration));
        }

        /// <summary>
        /// Same path rule again, with ViolationCountChannel appended to a non-empty
        /// ProfileGeneratorBase path.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Windows.Forms.MessageBox.Show(System.String)")]
        public override string HierarchieToScriptCode()
        {
            string result = string.Empty;

            IParamObject parent = Parent as ProfileGeneratorBase;
            if (parent != null)
            {
                switch (ScriptRecorder.Language)
                {
                    case ScriptLanguage.VBScript:
                        result = ((IMacroRecording)parent).HierarchieToScriptCode();

                        if (result.Length > 0)
                        {
                            result += ".ViolationCountChannel";
                        }
                        break;
                }
            }
            return result;
        }
    }
}
