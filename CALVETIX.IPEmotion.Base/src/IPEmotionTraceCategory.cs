using System;
using CALVETIX.Shared.Base.ErrorHandling;


namespace CALVETIX.IPEmotion.Base
{
    /// <summary>Extension of the Shared trace categories.</summary>
    /// <date>2010-12-03</date>
    public sealed class IPEmotionTraceCategory
    {
        #region public consts
            /// <summary>System.</summary>
            public const String System = "SYSTEM";
            /// <summary>Visual.</summary>
            public const String Visual = "VISUAL";
            /// <summary>MalPool.</summary>
            public const String MalPool = "MAL_POOL";
            /// <summary>Configuration.</summary>
            public const String Configuration = "CONFIGURATION";
            /// <summary>Acquisition.</summary>
            public const String Acquisition = "ACQUISITION";
            /// <summary>MAL.</summary>
            public const String Mal = "MAL";
            /// <summary>Communication.</summary>
            public const String Com = "COM";
            /// <summary>Not Implemented.</summary>
            public const String NotImplemted = "NOT IMPLEMENTED";
            /// <summary>File Input/Output.</summary>
            public const String FileIo = "IO";
            /// <summary>PlugIns.</summary>
            public const String PlugIn = "PLUGIN";
            /// <summary>UIP.</summary>
            public const String Uip = "UIP";        
        #endregion
    }
}
