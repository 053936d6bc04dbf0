using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Multiplexing data for an imported signal: the selector's bit layout and the selector values
    /// that activate this signal.
    /// </summary>
    public interface IImportedMultiplexedSignal : IImportedSignal
    {
        MultiplexerType MultiplexerType { 
            get; 
            set; 
        }
        
        /// <summary>
        /// Key of the signal that acts as the multiplexer.
        /// </summary>
        string MultiplexerSignalKey { 
            get; 
            set;
        }
        
        /// <summary>
        /// Multiplexer field layout. StartBit is read in MultiplexerByteOrder, so changing the byte
        /// order moves the bits that are selected.
        /// </summary>
        int MultiplexerBitCount { 
            get; 
            set;
        }
        
        ByteOrder MultiplexerByteOrder { 
            get; 
            set; 
        }
        
        int MultiplexerStartBit { 
            get; 
            set; 
        }

        /// <summary>
        /// valuelist of all valid multiplexer values (uint32) for this signal. (optional)
        /// </summary>
        IList<uint> MultiplexerValues { get; }

        /// <summary>
        /// Add a new multiplexer value for this signal
        /// </summary>
        /// <param name="value"></param>
        void AddMultiplexerValue(uint value);

        /// <summary>
        /// Remove a multiplexer value for this signal
        /// </summary>
        /// <param name="value"></param>
        void RemoveMultiplexerValue(uint value);
    }
}
