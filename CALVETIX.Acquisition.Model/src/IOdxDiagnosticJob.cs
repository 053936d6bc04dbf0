/*
 * Extends a diagnostic job with a read-only list of functional class names held as strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    public interface IOdxDiagnosticJob : IDiagnosticJob
    {
        IList<String> FunctionalClasses 
        {
            get; 
        }
    }
}
