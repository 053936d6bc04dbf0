using System;
using System.Reflection;

using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Base for typed plug-in parameters. Subclasses supply ParameterType, InitValue and
    /// GetCheckedValue; writes go check, then validate, then store, then notify, in that order.
    /// </summary>
    public abstract class MalParameter : MalMember,
        IMalParameterDefinition
    {
        #region Constants

        /// <summary>
        /// Keys under which the parameter's settings are stored through GetValue/ChangeValue;
        /// renaming one orphans values already stored under the old key.
        /// </summary>
        public const string PARAMETER_CAPTION           = "caption";
        public const string PARAMETER_DESCRIPTION       = "description";
        public const string PARAMETER_VALIDATION_EX     = "validationEx";
        public const string PARAMETER_NOTIFICATION_EX   = "notificationEx";
        public const string PARAMETER_USER_DATA         = "userData";
        public const string PARAMETER_MAPPING           = "mapping";
        public const string PARAMETER_KEY_VALUE_INDEX   = "keyValueIndex";
        public const string PARAMETER_INTERNAL          = "internal";

        #endregion

        #region Public Properties

        #region MalMember Implementation

        /// <summary>
        /// Gets MalMemberType indicating what kind of MalMember this is.
        /// </summary>
        public override MalMemberType MemberType
        {
            get { return MalMemberType.Parameter; }
        }

        #endregion

        /// <summary>
        /// Gets MalParameterType indicating what kind of parameter this is.
        /// </summary>
        public virtual MalParameterType ParameterType
        {
            get { return MalParameterType.UNDEFINED; }
        }

        /// <summary>
        /// Gets type for serialization
        /// </summary>
        public string ParameterTypeString
        {
            get { return ParameterType.ToString(); }
        }

        /// <summary>
        /// Gets string describing this instance. This string is not translated.
        /// </summary>
        public string Caption
        {
            get { return GetValue(PARAMETER_CAPTION, string.Empty); }
            set { ChangeValue(PARAMETER_CAPTION, value); }
        }

        /// <summary>
        /// Gets string describing this instance. This string is not translated.
        /// </summary>
        public string Description
        {
            get { return GetValue(PARAMETER_DESCRIPTION, string.Empty); }
            set { ChangeValue(PARAMETER_DESCRIPTION, value); }
        }

        /// <summary>
        /// Gets name of additional method to validate setting of a value for this parameter.
        /// Validation: string <method_name> (MalParameterData newValue).
        /// </summary>
        public string ValidationEx
        {
            get { return GetValue(PARAMETER_VALIDATION_EX, string.Empty); }
            set
            {
                // A blank name removes the entry, so the getter falls back to string.Empty, which
                // is what SetParameterValue tests to skip the Ex hook.
                if (string.IsNullOrWhiteSpace(value))
                    RemoveValue(PARAMETER_VALIDATION_EX);
                else
                    ChangeValue(PARAMETER_VALIDATION_EX, value);
            }
        }

        /// <summary>
        /// Gets name of additional method to be called when a value for this parameter is changed.
        /// Notification: void <method_name> (MalParameterData newValue).
        /// </summary>
        public string NotificationEx
        {
            get { return GetValue(PARAMETER_NOTIFICATION_EX, string.Empty); }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    RemoveValue(PARAMETER_NOTIFICATION_EX);
                else
                    ChangeValue(PARAMETER_NOTIFICATION_EX, value);
            }
        }

        /// <summary>
        /// Gets user defined content to this parameter.
        /// </summary>
        public string UserData
        {
            get { return GetValue(PARAMETER_USER_DATA, string.Empty); }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    RemoveValue(PARAMETER_USER_DATA);
                else
                    ChangeValue(PARAMETER_USER_DATA, value);
            }
        }

        /// <summary>
        /// Gets the information if this parameter should be mapped in device configuration
        /// </summary>
        public bool Mapping
        {
            get { return GetValue(PARAMETER_MAPPING, false); }
            set { ChangeValue(PARAMETER_MAPPING, value); }
        }

        /// <summary>
        /// Gets the information if this parameter is internal operation parameter
        /// </summary>
        public bool Internal
        {
            get { return GetValue(PARAMETER_INTERNAL, false); }
            set { ChangeValue(PARAMETER_INTERNAL, value); }
        }

        #endregion

        #region public methods

        #region MalDefinition Overrides

        /// <summary>
        /// Harmonize this parameter with another parameter node which is supposed to match this one.
        /// Returns true if the harmonization was successful.
        /// </summary>
        /// <param name="malMember"></param>
        /// <param name="malNode"></param>
        /// <returns></returns>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            // Harmonization fails when the base check fails, the parameter types differ, or the
            // plain Validation method names differ.
            if (!base.Harmonize(malMember, malNode))
                return false;
            if (ParameterType != ((MalParameter)malMember).ParameterType)
                return false;

            return (Validation == malMember.Validation);
        }

        /// <summary>
        /// Get value of this member from specified ipe node object.
        /// </summary>
        /// <param name="ipeNode">IMalNodeIPEmotion where current value of parameter is read from</param>
        /// <returns>value of this parameter</returns>
        public override object GetMemberValue(IMalNodeIPEmotion ipeNode)
        {
            return ipeNode.GetParameterValue(Name, InitValue);
        }

        /// <summary>
        /// Get value of this member from all specified ipe nodes of same type (as list of IMalNodeIPEmotion).
        /// If all ipe nodes have same value, this value is returned, otherwise (all different or one null),
        /// null value is returned.
        /// </summary>
        /// <param name="ipeNodeList">IList of IMalNodeIPEmotion with current values of parameter</param>
        /// <returns>value of this parameter if all values are same, otherwise null</returns>
        public override object GetMemberValue(System.Collections.IList ipeNodeList)
        {
            // Null or empty list yields null, the same result as "values differ".
            if (ipeNodeList == null || ipeNodeList.Count < 1)
                return null;

            IMalNodeIPEmotion NextIpeNode;

            IMalNodeIPEmotion FirstIpeNode = (IMalNodeIPEmotion)ipeNodeList[0];
            object FirstValue = FirstIpeNode.GetParameterValue(Name, InitValue);
            if (FirstValue == null)
                return null;

            for(int i = 1; i < ipeNodeList.Count; i++)
            {
                NextIpeNode = (IMalNodeIPEmotion)ipeNodeList[i];
                object NextValue = NextIpeNode.GetParameterValue(Name, InitValue);
                if(NextValue == null)
                    return null;
                // Values are compared by ToString, so a boxed 5 and the string "5" count as equal,
                // and FirstValue is returned in its original type.
                if (FirstValue.ToString() != NextValue.ToString())
                    return null;
            }

            return FirstValue;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Set InitValue of this member to specified ipe node object.
        /// </summary>
        /// <param name="ipeNode">IMalNodeIPEmotion where initialization value is written to</param>
        public override void SetInitValue(IMalNodeIPEmotion ipeNode)
        {
            // Parameters without an init value leave the node untouched.
            if (!HasInitValue)
                return;

            string errorMessage = string.Empty;
            // InitValue is checked like any user value; a stored init value outside the current
            // range makes this throw.
            object checkedValue = GetCheckedValue(InitValue, ref errorMessage);

            // in case of errors throw exception
            if (checkedValue == null)
                throw new ParameterValueInvalidException(errorMessage);

            // set new checked value directly
            ipeNode.SetParameterValue(Name, checkedValue);            
        }

        /// <summary>
        /// write MAL value of this parameter to corresponding member of specified IIpeNode as parameter value
        /// </summary>
        /// <param name="ipeNode">IMalNodeIPEmotion where current value of parameter is written to</param>
        public virtual void SetParameterValue(IMalNodeIPEmotion ipeNode, object newValue)
        {
            // first check/adapt given value
            string errorMessage = string.Empty;
            // GetCheckedValue returns null on rejection, so null is never written; newValue is
            // replaced by the adapted value (for example, the string "5" becomes a number) before
            // the hooks see it.
            if ((newValue = GetCheckedValue(newValue, ref errorMessage)) == null)
                throw new ParameterValueInvalidException(errorMessage);

            // then validate new value
            if (ValidationEx != string.Empty)
            {
                try
                {
                    MalParameterData parameterData = new MalParameterData(Name, newValue);
                    errorMessage = (string)ipeNode.Extension.GetType().InvokeMember(ValidationEx, BindingFlags.InvokeMethod,
	                                    null, ipeNode.Extension, new object[] { parameterData });
                }
                catch (Exception e)
                {
                    // A failing hook call, for instance a missing method or a wrong signature, is
                    // treated as a validation failure, so the value is not written.
                    errorMessage = Resources.ERROR_CALLING_MAL;
                    IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Error, 
                        @"MAL", "{0}: SetParameterValue-ValidationEx: {1}",
                        Name, e.Message );
                }
                if (errorMessage != string.Empty)
                    throw new ParameterValueInvalidException(errorMessage);
            }
            else if (Validation != string.Empty)
            {
                try
                {
                    errorMessage = (string)ipeNode.Extension.GetType().InvokeMember(Validation, BindingFlags.InvokeMethod,
	                                    null, ipeNode.Extension, new object[] { newValue });
                }
                catch (Exception e)
                {
                    errorMessage = Resources.ERROR_CALLING_MAL;
                    IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Error, 
                        @"MAL", "{0}: SetParameterValue-Validation: {1}",
                        Name, e.Message );
                }
                if (errorMessage != string.Empty)
                    throw new ParameterValueInvalidException(errorMessage);
            }

            // write new (given) value to corresponding parameter element of specified IIpeNode
            ipeNode.SetParameterValue(Name, newValue);

            // call notification function if defined
            if (NotificationEx != string.Empty)
            {
                try
                {
                    MalParameterData parameterData = new MalParameterData(Name, newValue);
                    ipeNode.Extension.GetType().InvokeMember(NotificationEx, BindingFlags.InvokeMethod,
                        null, ipeNode.Extension, new object[] { parameterData });
                }
                catch (Exception e)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Error,
                        @"MAL", "{0}: SetParameterValue-NotificationEx: {1}", 
                        Name, e.Message);
                }
            }
            else if (Notification != string.Empty)
            {
                try
                {
                    ipeNode.Extension.GetType().InvokeMember(Notification, BindingFlags.InvokeMethod,
                        null, ipeNode.Extension, new object[] { newValue });
                }
                catch (Exception e)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Error,
                        @"MAL", "{0}: SetParameterValue-Notification: {1}", 
                        Name, e.Message);
                }
            }		
        }

        /// <summary>
        /// Set value of this member to specified list of ipe node objects.
        /// </summary>
        /// <param name="ipeNodeList">IList of IMalNodeIPEmotion where new value is written to</param>
        /// <param name="newValue">object value to be set to specified nodes</param>
        public override void SetMemberValue(System.Collections.IList ipeNodeList, object newValue)
        {
            // first check/adapt given value
            string errorMessage = string.Empty;
            // Each node is validated before any node is written, so a rejection on one node leaves
            // the whole list unchanged.
            if ((newValue = GetCheckedValue(newValue, ref errorMessage)) == null)
                throw new ParameterValueInvalidException(errorMessage);

            // then validate new value
            if (ValidationEx != string.Empty)
            {
                foreach (IMalNodeIPEmotion ipeNode in ipeNodeList)
                {
                    try
                    {
                        MalParameterData parameterData = new MalParameterData(Name, newValue);
                        errorMessage = (string)ipeNode.Extension.GetType().InvokeMember(ValidationEx, BindingFlags.InvokeMethod,
                                            null, ipeNode.Extension, new object[] { parameterData });
                    }
                    catch (Exception e)
                    {
                        errorMessage = Resources.ERROR_CALLING_MAL;
                        IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Error, 
                            @"MAL", "MAL-Parameter {0}: Fehler beim Aufruf der ValidierungsfunktionEx {1}: {2}",
                            Name, ValidationEx, e.Message );
                    }
                    if (errorMessage != string.Empty)
                        throw new ParameterValueInvalidException(errorMessage);
                }
            }
            else if (Validation != string.Empty)
            {
                foreach (IMalNodeIPEmotion ipeNode in ipeNodeList)
                {
                    try
                    {
                        errorMessage = (string)ipeNode.Extension.GetType().InvokeMember(Validation, BindingFlags.InvokeMethod,
                                            null, ipeNode.Extension, new object[] { newValue });
                    }
                    catch (Exception e)
                    {
                        errorMessage = Resources.ERROR_CALLING_MAL;
                        IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Error, 
                            @"MAL", "MAL-Parameter {0}: Fehler beim Aufruf der Validierungsfunktion {1}: {2}",
                            Name, Validation, e.Message );
                    }
                    if (errorMessage != string.Empty)
                        throw new ParameterValueInvalidException(errorMessage);
                }
            }

            // write new (given) value to corresponding parameter element of specified IIpeNode
            foreach (IMalNodeIPEmotion ipeNode in ipeNodeList)
            {
                ipeNode.SetParameterValue(Name, newValue);
            }

            {
                // Script recording is switched off while the notification hooks run, so that
                // changes they make are not recorded. The finally block restores the previous
                // state even when a hook throws.
                bool backup = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    // call notification function if defined
                    if (NotificationEx != string.Empty)
                    {
                        // A single try surrounds the loop, so an exception on one node skips the
                        // notification for all remaining nodes.
                        try
                        {
                            MalParameterData parameterData = new MalParameterData(Name, newValue);
                            foreach (IMalNodeIPEmotion ipeNode in ipeNodeList)
                            {
                                ipeNode.Extension.GetType().InvokeMember(NotificationEx, BindingFlags.InvokeMethod,
                                    null, ipeNode.Extension, new object[] { parameterData });
                            }
                        }
                        catch (Exception e)
                        {
                            IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Error, 
                                @"MAL", "MAL-Parameter {0}: Fehler beim Aufruf der Benachrichtigungsfunktion {1}: {2}",
                                Name, NotificationEx, e.Message );
                        }
                    }
                    else if (Notification != string.Empty)
                    {
                        try
                        {
                            foreach (IMalNodeIPEmotion ipeNode in ipeNodeList)
                            {
                                ipeNode.Extension.GetType().InvokeMember(Notification, BindingFlags.InvokeMethod,
                                    null, ipeNode.Extension, new object[] { newValue });
                            }
                        }
                        catch (Exception e)
                        {
                            IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Error, 
                                @"MAL", "MAL-Parameter {0}: Fehler beim Aufruf der Benachrichtigungsfunktion {1}: {2}",
                                Name, Notification, e.Message );
                        }
                    }
                }
                finally
                {
                    ScriptRecorder.RecorderActive = backup;
                }
            }
        }

        #endregion

        #region public static methods

        //
        // Returns true if specified MalParameterType represents one of the enum types
        //
        public static bool IsEnumType(MalParameterType parameterType)
        {
            // Covers the enum types of every width, not only the 8-bit ones.
            switch (parameterType)
            {
                case MalParameterType.ENUM_INT8:
                case MalParameterType.ENUM_UINT8:
                case MalParameterType.ENUM_INT16:
                case MalParameterType.ENUM_UINT16:
                case MalParameterType.ENUM_INT32:
                case MalParameterType.ENUM_UINT32:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #endregion

        #region public methods (IMalParameterDefinition implementation)

        public System.Collections.IList ValueDefinitionList
        {
            get { return ValueList.ChildList; }
        }

        #endregion

        #region internal extensions

        //
        // internal formatting extension
        // any del/append must be below mentioning
        //

        /// <summary>
        /// Gets/sets the index of the key value of this parameter.
        /// </summary>
        public int KeyValueIndex
        {
            // -1 is the default when no key value index is stored.
            get { return GetValue(PARAMETER_KEY_VALUE_INDEX, -1); }
            set { ChangeValue(PARAMETER_KEY_VALUE_INDEX, value); }
        }

        #region Public Methods

        public virtual object GetFormattedValue(object value)
        {
            return GetDisplayValue(value);
        }

        #endregion
        //
        // internal formatting extension end

        #endregion

    }
}
