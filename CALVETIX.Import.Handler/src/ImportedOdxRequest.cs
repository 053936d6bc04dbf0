/*
 * Holds a named request with its ordered parameter list and builds the request's byte image from
 * those parameters. RequestBytes recomputes the whole array on every read, so later AddParameter
 * or RemoveParameter calls show up on the next read.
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
    public class ImportedOdxRequest : IOdxDiagnosticReqeust
    {
        public ImportedOdxRequest()
        {
        }

        #region IOdxDiagnosticReqeust Members

        /// <summary>
        /// ParameterList exposes this list directly, so outside code edits the same list as
        /// AddParameter and RemoveParameter.
        /// </summary>
        private readonly List<IOdxDiagnosticParam> parameters = new List<IOdxDiagnosticParam>();

        public string Name { get; set; }
        public string RequestKey { get; set; }
        public string Comment { get; set; }

        public List<IOdxDiagnosticParam> ParameterList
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

        public byte[] RequestBytes
        {
            get
            {
                // The first pass sizes the buffer to the furthest end any parameter claims: for
                // example, BytePosition 2 with ByteCount 3 needs 5 bytes. Parameters without a
                // value still count toward the size, and their bytes stay zero.
                uint bytesCount = 0;

                foreach (var param in parameters)
                {
                    var bytePos = param.BytePosition + param.ByteCount;
                    if (bytesCount < bytePos)
                    {
                        bytesCount = bytePos;
                    }
                }

                if (bytesCount < 1)
                {
                    return new byte[0];
                }

                var returnValue = new byte[bytesCount];

                foreach (var param in parameters)
                {
                    var bytePosition = param.BytePosition;

                    if ((param.Value == null) ||
                        (param.Value.Length < 1))
                    {
                        continue;
                    }

                    // Whole-byte parameters are copied byte for byte from BytePosition and skipped
                    // if they do not start at bit 0. Where parameters overlap, the one later in
                    // the list overwrites the earlier one.
                    if (param.BitLength % 8 == 0)
                    {
                        if (param.BitPosition != 0)
                        {
                            continue;
                        }

                        for (var i = 0; i < param.Value.Length; i++)
                        {
                            returnValue[bytePosition + i] = param.Value[i];
                        }
                    }
                    else
                    {
                        // Sub-byte fields use only the first value byte and only when it is
                        // nonzero, so a zero value leaves the byte's existing bits as they are.
                        if ((param.Value[0] == 0) ||
                            (param.Value.Length > 1))
                        {
                            continue;
                        }

                        byte mask;

                        // The mask keeps the BitLength low bits, so BitLength 3 gives (1<<3)-1 =
                        // 0x07. Lengths outside 1..7, such as 9, give mask 0 and set nothing.
                        if ((param.BitLength < 1) ||
                            (param.BitLength > 7))
                        {
                            mask = 0x0;
                        }
                        else
                        {
                            mask = (byte)((1 << (int)param.BitLength) - 1);
                        }

                        // OR-ing lets several bit fields share one byte. Value 0x05 with BitLength
                        // 3 and BitPosition 4 gives (0x05 & 0x07) << 4 = 0x50; the shift uses
                        // BitPosition modulo 8, so position 12 also shifts by 4.
                        returnValue[bytePosition] |= (byte)((param.Value[0] & mask) << (param.BitPosition%8));
                    }
                }

                return returnValue;
            }
        }

        #endregion
    }
}
