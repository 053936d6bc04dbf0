/*
 * Shared base for positive and negative responses, holding a name, key, comment and ordered
 * parameter list. It declares no interface itself, so each derived class adds its own response
 * interface.
 */
#region

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CALVETIX.Import.Interfaces;

#endregion

namespace CALVETIX.Import.Handler
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
                     Justification = "This class is too complex in reality and probably needs to be refactored.")]
    public class ImportedOdxResponse
    {
        /// <summary>
        /// ParameterList returns this list as an IList, so callers edit the same list; duplicates
        /// are allowed and RemoveParameter drops only the first match.
        /// </summary>
        private readonly List<IOdxDiagnosticParam> parameters = new List<IOdxDiagnosticParam>();

        public ImportedOdxResponse()
        {
        }

        #region IOdxDiagnosticResponse Members

        public string Name { get; set; }
        public string ResponseKey { get; set; }
        public string Comment { get; set; }

        public IList<IOdxDiagnosticParam> ParameterList
        {
            get { return parameters; }
        }

        public void AddParameter(IOdxDiagnosticParam parameter)
        {
            parameters.Add(parameter);
        }

        public void RemoveParameter(IOdxDiagnosticParam parameter)
        {
            parameters.Remove(parameter);
        }

        #endregion
    }
}
