using System;
using System.Collections;
using System.Drawing.Design;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.Collections.Generic;

using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Abstracte Klasse Mal-Properties
    /// </summary>
    public abstract class MalProperty : MalMember
    {
        #region public properties

        /// <summary>
        /// MAL Element Typ
        /// </summary>
        public override MalMemberType MemberType
        {
            get { return MalMemberType.Property; }
        }
          
        /// <summary>
        /// Property Typ
        /// </summary>
        public virtual MalPropertyType PropertyType
        {
            get { return MalPropertyType.UNDEFINED; }
        }

        #endregion public properties


        #region public urs functions

        /// <summary>
        /// Harmonisieren
        /// </summary>
        /// <param name="malMember">Mal Element</param>
        /// <param name="malNode">Mal Node</param>
        /// <returns>Harmonisiert?</returns>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            // Validation must be equal
            if (!base.Harmonize(malMember, malNode)) return false;

            // PropertyType must be equal!
            if (this.PropertyType != ((MalProperty)malMember).PropertyType)
                return false;

            // Validation must be equal!
            return (Validation == malMember.Validation);
        }

        /// <summary>
        /// Lies den Wert aus dem IPEmotion-Device
        /// </summary>
        /// <param name="ipeNode">ipeNode</param>
        /// <returns>Wert</returns>
        public override object GetMemberValue(IMalNodeIPEmotion ipeNode)
        {
            try
            {
                // Here the property is read from the node itself, not from its Extension as in
                // MalParameterExternal.
                object value = ipeNode.GetType().InvokeMember(this.Name, BindingFlags.GetProperty, null, ipeNode, null);

                // Aufzaehlung-Werte in Ganzzahlen wandeln, sonst bei GetCheckedValue Fehler bei Validierung
                if (value != null && (value.GetType().IsEnum)) return (int)value;
                return value;
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.Communication, "MAL", "{0}: GetMemberValue: {1}", this.Name, e.Message);
                return null;
            }
        }

        /// <summary>
        /// Lies den Wert aus mehreren IPEmotion-Devices
        /// Wenn unterschiedliche Werte vorhanden sind, liefert die Funktion null
        /// </summary>
        /// <param name="ipeNodeList">Liste der ipeNodes</param>
        /// <returns>Wert</returns>
        public override object GetMemberValue(System.Collections.IList ipeNodeList)
        {
            if (ipeNodeList == null || ipeNodeList.Count < 1) return null;

            // Wert von erstem Knoten lesen
            IMalNodeIPEmotion ipeNode = (IMalNodeIPEmotion)ipeNodeList[0];
            Type domNodeType = ipeNode.GetType();
            // Exceptions from these reflection calls are not caught here but reach the caller.
            object arrayValue = domNodeType.InvokeMember(this.Name, BindingFlags.GetProperty, null, ipeNode, null);
            if (arrayValue == null) return arrayValue;

            // Wert von restlichen Knoten lesen und vergleichen
            for (int i = 1; i < ipeNodeList.Count; i++)
            {
                ipeNode = (IMalNodeIPEmotion)ipeNodeList[i];
                domNodeType = ipeNode.GetType();
                object value = domNodeType.InvokeMember(this.Name, BindingFlags.GetProperty, null, ipeNode, null);
                if (value == null) return null;
                // Values are compared through ToString; any difference gives null.
                if (arrayValue.ToString() != value.ToString()) return null;
            }

            // Aufzaehlung-Werte in Ganzzahlen wandeln, sonst bei GetCheckedValue Fehler bei Validierung
            if (arrayValue.GetType().IsEnum) return (int)arrayValue;
            return arrayValue;
        }

        /// <summary>
        /// Setze die Standartwerte im IPEmotion-Device
        /// </summary>
        /// <param name="ipeNode">ipeNode</param>
        public override void SetInitValue(IMalNodeIPEmotion ipeNode)
        {
            // Nothing is written when no init value is defined.
            if (!this.HasInitValue)
                return;
            string errorDescription = string.Empty;
            object malValue;
            
            // The init value passes the same check as user input, so an init value outside the
            // range throws.
            malValue = this.GetCheckedValue(this.InitValue, ref errorDescription);
            if (malValue == null)
                throw new ParameterValueInvalidException(errorDescription);
            ipeNode.GetType().InvokeMember(this.Name, BindingFlags.SetProperty, null, ipeNode,
                                new object[] { malValue });
        }

        /// <summary>
        /// Setze den Wert in mehreren IPEmotion-Devices und führe die Validierung und Benachrichtigung durch
        /// </summary>
        /// <param name="ipeNodeList">Liste der ipeNodes</param>
        /// <param name="newValue">neuer Wert</param>
        public override void SetMemberValue(IList ipeNodeList, object newValue)
        {
            string errorDescription = string.Empty;

            // Pruefe Wertebereich und Formatierung
            if ((newValue = this.GetCheckedValue(newValue, ref errorDescription)) == null)
                throw new ParameterValueInvalidException(errorDescription);

            // Setze Wert im IPEmotion-Device
            try
            {
                // No nodes are validated up front: a failure partway leaves the earlier nodes
                // already changed.
                foreach (IMalNodeIPEmotion ipeNode in ipeNodeList)
                {
                    ipeNode.GetType().InvokeMember(this.Name, BindingFlags.SetProperty, null, ipeNode,
                                        new object[] { newValue });
                }
            }
            catch (TargetInvocationException e)
            {
                // The reflection wrapper is removed so a validation error from the setter reaches
                // the caller unchanged; any other error becomes a generic "not set" error.
                if (e.InnerException is ParameterValueInvalidException)
                    throw e.InnerException;
                else
                    throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_SET);
            }
        }
        #endregion public urs functions
    }
}
