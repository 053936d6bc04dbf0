/*
 * Binds a MAL parameter to a property of a node's Extension object, reached by reflection with the
 * parameter's Name as the property name. Reading one node returns that property, or null on any
 * failure. Reading a list returns the shared value only when every node reports the same text.
 * Setting runs in a fixed order: GetCheckedValue, one validation method on the Extension, the
 * property write, then one notification method; the Ex variants receive a MalParameterData and
 * take precedence over the plain ones. Only check and validation failures throw
 * ParameterValueInvalidException, while failures in reading, writing or notifying are traced and
 * swallowed.
 */
using System;
using CALVETIX.Shared;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System.Reflection;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{   
    /// <summary>
    /// External Parameter
    /// </summary>
    public class MalParameterExternal : MalParameter
    {
        #region public properties

        /// <summary>
        /// Parameter Type
        /// </summary>
        public override MalParameterType ParameterType
        {
            get { return MalParameterType.EXTERNAL; }
        }
        
        #endregion public properties


        #region public urs functions

        /// <summary>
        /// Wert von out nach in überetragen
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="errorDescription">Error Description</param>
        /// <returns>Wert</returns>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            // Passes the input through unchanged. Only a null input fails here, and the setters
            // then throw with an empty errorDescription.
            return value;
        }

        /// <summary>
        /// Lies den Wert aus dem IPEmotion-Master-Device
        /// </summary>
        /// <param name="ipeNode">ipeNode</param>
        /// <returns>Wert</returns>
        public override object GetMemberValue(IMalNodeIPEmotion ipeNode)
        {
			try
			{
				// The lookup uses the Extension's runtime type. A missing property, an exception
				// from its getter or a null Extension all land in the catch, so a null result can
				// mean either a null value or a failed read.
				return ipeNode.Extension.GetType().InvokeMember(this.Name, BindingFlags.GetProperty, null, ipeNode.Extension, null);
			}
			catch (Exception e)
			{
				IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "{0}: GetMemberValue-GetProperty: {1}", this.Name, e.Message);
			}
			return null;
        }

        /// <summary>
        /// Lies den Wert aus mehreren IPEmotion-Master-Devices
        /// Wenn unterschiedliche Werte vorhanden sind, liefert die Funktion null
        /// </summary>
        /// <param name="ipeNodeList">Liste der ipeNodes</param>
        /// <returns>Wert</returns>
        public override object GetMemberValue(System.Collections.IList ipeNodeList)
        {
            // No nodes means there is no common value.
            if (ipeNodeList == null || ipeNodeList.Count < 1) return null;
            object arrayValue = null;

            // Wert von erstem Knoten lesen
            IMalNodeIPEmotion ipeNode = (IMalNodeIPEmotion)ipeNodeList[0];
			try
			{
				arrayValue = ipeNode.Extension.GetType().InvokeMember(this.Name, BindingFlags.GetProperty, null, ipeNode.Extension, null);
			}
			catch (Exception e)
			{
				IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "{0}: GetMemberValue-GetProperty: {1}", this.Name, e.Message);
			}
            // If the first node cannot supply a value there is nothing to compare against, so the
            // result is null.
            if (arrayValue == null) return null;

            // Wert von restlichen Knoten lesen und vergleichen
            object value = null;
            // Every other node is compared by its ToString text, so values of different types with
            // the same text, such as 1 and "1", count as equal.
            for (int i = 1; i < ipeNodeList.Count; i++)
            {
                ipeNode = (IMalNodeIPEmotion)ipeNodeList[i];
				try
				{
					value = ipeNode.Extension.GetType().InvokeMember(this.Name, BindingFlags.GetProperty, null, ipeNode.Extension, null);
				}
				catch (Exception e)
				{
					IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "{0}: GetMemberValue-GetProperty: {1}", this.Name, e.Message);
				}
                if (value == null) return null;
                // One differing node makes the whole result null, which here cannot be told apart
                // from a failed read.
                if (arrayValue.ToString() != value.ToString()) return null;
            }
            return arrayValue;
        }

        /// <summary>
        /// Setze den Wert im IPEmotion-Master-Device und fuehre, Validierung und Benachrichtigung durch
        /// </summary>
        /// <param name="ipeNode">ipeNode</param>
        /// <param name="newValue">neuer Wert</param>
        public override void SetParameterValue(IMalNodeIPEmotion ipeNode, object newValue)
        {
            // Starts empty because an empty string is the validators' signal that a value was
            // accepted.
            string errorDescription = string.Empty;

            // Pruefe Wertebereich und Formatierung
            if ((newValue = GetCheckedValue(newValue, ref errorDescription)) == null)
                throw new ParameterValueInvalidException(errorDescription);

            // Wertevalidierung per ValidationEx vom IPEmotion-DM durchfuehren
            if (this.ValidationEx != String.Empty)
            {
                try
                {
                    // The value is wrapped together with the parameter name so the ValidationEx
                    // method receives both. When ValidationEx is set, Validation is not called at
                    // all.
                    MalParameterData malParameterData = new MalParameterData(this.Name, newValue);
                    // The method's return is cast to string. Anything other than String.Empty,
                    // including a null return, rejects the value, and a non-string return makes
                    // the cast throw into the catch below.
                    errorDescription = (string)ipeNode.Extension.GetType().InvokeMember(this.ValidationEx, BindingFlags.InvokeMethod, null, ipeNode.Extension, new object[] { malParameterData });
                }
                catch (Exception e)
                {
                    // Any failure to call the validator, such as a missing method, rejects the
                    // value with the generic ERROR_CALLING_MAL text; the exception message goes
                    // only to the trace.
                    errorDescription = Properties.Resources.ERROR_CALLING_MAL;
					IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "{0}: SetParameterValue-ValidationEx: {1}", this.Name, e.Message);
                }
                if (errorDescription != String.Empty)
                    throw new ParameterValueInvalidException(errorDescription);
            }
            // Wertevalidierung im IPEmotion-DM durchfuehren
            else if (this.Validation != String.Empty)
            {
                try
                {
                    // The plain validator receives the checked value alone and follows the same
                    // rule that an empty string means accepted.
                    errorDescription = (string)ipeNode.Extension.GetType().InvokeMember(this.Validation, BindingFlags.InvokeMethod, null, ipeNode.Extension, new object[] { newValue });
                }
                catch (Exception e)
                {
                    errorDescription = Properties.Resources.ERROR_CALLING_MAL;
					IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "{0}: SetParameterValue-Validation: {1}", this.Name, e.Message);
                }
                if (errorDescription != String.Empty)
                    throw new ParameterValueInvalidException(errorDescription);
            }

            // Setze Wert im IPEmotion-DM
			try
			{
				// A failing write is only traced. The caller gets no exception, and the
				// notification below still runs for a value that may not have been stored.
				ipeNode.Extension.GetType().InvokeMember(this.Name, BindingFlags.SetProperty, null, ipeNode.Extension, new object[] { newValue });
			}
			catch (Exception e)
			{
				IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "{0}: GetMemberValue-SetProperty: {1}", this.Name, e.Message);
			}
            
            // Wertebenachrichtigung im IPEmotion-DM durchfuehren und Mal-Events-Objekt uebergeben
            if (this.NotificationEx != String.Empty)
            {
                try
                {
                    MalParameterData malParameterData = new MalParameterData(this.Name, newValue);
                    // NotificationEx is preferred over Notification. The notifier's return value
                    // is ignored, and its exceptions are only traced.
                    ipeNode.Extension.GetType().InvokeMember(this.NotificationEx, BindingFlags.InvokeMethod, null, ipeNode.Extension, new object[] { malParameterData });
                }
                catch (Exception e)
                {
					IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "{0}: SetParameterValue-NotificationEx: {1}", this.Name, e.Message);
                }
            }
            // Wertebenachrichtigung im IPEmotion-DM durchfuehren
            else if (this.Notification != String.Empty)
            {
                try
                {
                    ipeNode.Extension.GetType().InvokeMember(this.Notification, BindingFlags.InvokeMethod, null, ipeNode.Extension, new object[] { newValue });
                }
                catch (Exception e)
                {
					IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "{0}: SetParameterValue-Notification: {1}", this.Name, e.Message);
                }
            }
        }

        /// <summary>
        /// Setze den Wert in mehreren IPEmotion-Master-Devices und fuehre, Validierung und Benachrichtigung durch
        /// </summary>
        /// <param name="ipeNodeList">Liste der ipeNodes</param>
        /// <param name="newValue">neuer Wert</param>
        public override void SetMemberValue(System.Collections.IList ipeNodeList, object newValue)
        {
            // Same sequence as SetParameterValue, but each stage covers every node in the list
            // before the next stage starts.
            string errorDescription = string.Empty;

            // Pruefe Wertebereich und Formatierung
            if ((newValue = GetCheckedValue(newValue, ref errorDescription)) == null)
                throw new ParameterValueInvalidException(errorDescription);

            // Wertevalidierung per ValidationEx vom IPEmotion-DM durchfuehren
            if (this.ValidationEx != String.Empty)
            {
                // Every node validates before any node is written, so the first rejecting node
                // aborts the whole call with no node changed.
                foreach (IMalNodeIPEmotion ipeNode in ipeNodeList)
                {
                    try
                    {
                        MalParameterData malParameterData = new MalParameterData(this.Name, newValue);
                        errorDescription = (string)ipeNode.Extension.GetType().InvokeMember(this.ValidationEx, BindingFlags.InvokeMethod, null, ipeNode.Extension, new object[] { malParameterData });
                    }
                    catch (Exception e)
                    {
                        errorDescription = Properties.Resources.ERROR_CALLING_MAL;
                        IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "MAL-Parameter {0}: Fehler beim Aufruf der ValidierungsfunktionEx {1}: {2}", this.Name, this.Validation, e.Message);
                    }
                    if (errorDescription != String.Empty)
                        throw new ParameterValueInvalidException(errorDescription);
                }
            }
            // Wertevalidierung im IPEmotion-DM durchfuehren
            else if (this.Validation != String.Empty)
            {
                // The plain validator follows the same rule of checking all nodes first.
                foreach (IMalNodeIPEmotion ipeNode in ipeNodeList)
                {
                    try
                    {
                        errorDescription = (string)ipeNode.Extension.GetType().InvokeMember(this.Validation, BindingFlags.InvokeMethod, null, ipeNode.Extension, new object[] { newValue });
                    }
                    catch (Exception e)
                    {
                        errorDescription = Properties.Resources.ERROR_CALLING_MAL;
						IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "MAL-Parameter {0}: Fehler beim Aufruf der Validierungsfunktion {1}: {2}", this.Name, this.Validation, e.Message);
                    }
                    if (errorDescription != String.Empty)
                        throw new ParameterValueInvalidException(errorDescription);
                }
            }

            // Setze Wert im IPEmotion-DM
            foreach (IMalNodeIPEmotion ipeNode in ipeNodeList)
            {
				try
				{
					// Each write has its own try inside the loop, so a failing node is traced and
					// the remaining nodes are still written.
					ipeNode.Extension.GetType().InvokeMember(this.Name, BindingFlags.SetProperty, null, ipeNode.Extension, new object[] { newValue });
				}
				catch (Exception e)
				{
					IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "{0}: GetMemberValue-SetProperty: {1}", this.Name, e.Message);
				}
            }


			// The previous recorder state is saved here and restored in the finally block,
			// whatever happens during the notifications.
			bool backup_recorder = ScriptRecorder.RecorderActive;
			try
			{
				ScriptRecorder.RecorderActive = false;		// temporär rauspausen fürs Scripting
				// Wertebenachrichtigung im IPEmotion-DM durchfuehren und Mal-Events-Objekt uebergeben
				if (this.NotificationEx != String.Empty)
				{
					try
					{
						// One MalParameterData object is built and passed to every node. The try
						// covers the whole loop, so an exception at one node skips notification of
						// the nodes after it.
						MalParameterData malParameterData = new MalParameterData(this.Name, newValue);
						foreach (IMalNodeIPEmotion ipeNode in ipeNodeList)
							ipeNode.Extension.GetType().InvokeMember(this.NotificationEx, BindingFlags.InvokeMethod, null, ipeNode.Extension, new object[] { malParameterData });
					}
					catch (Exception e)
					{
						IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "MAL-Parameter {0}: Fehler beim Aufruf der Benachrichtigungsfunktion {1}: {2}", this.Name, this.Notification, e.Message);
					}
				}
				// Wertebenachrichtigung im IPEmotion-DM durchfuehren
				else if (this.Notification != String.Empty)
				{
					try
					{
						// The same single try surrounds this loop, so a failing node ends
						// notification for the rest.
						foreach (IMalNodeIPEmotion ipeNode in ipeNodeList)
							ipeNode.Extension.GetType().InvokeMember(this.Notification, BindingFlags.InvokeMethod, null, ipeNode.Extension, new object[] { newValue });
					}
					catch (Exception e)
					{
						IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "MAL-Parameter {0}: Fehler beim Aufruf der Benachrichtigungsfunktion {1}: {2}", this.Name, this.Notification, e.Message);
					}
				}
			}
			finally
			{
				ScriptRecorder.RecorderActive = backup_recorder;
			}
        }
        #endregion public urs functions
    }

}
