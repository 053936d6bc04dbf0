/*
 * Holds the imported settings for XCP on FlexRay. These are scalar values such as T1, FIBEX file
 * name, cluster ID, Nax, header format and packet alignment. It also holds buffer descriptions:
 * one initial command buffer, one initial response-or-error buffer and a pool of further buffers.
 * The two initial buffers start as null and change only through their Set methods. The pool starts
 * empty and changes through AddPoolBuffer and RemovePoolBuffer. The copy constructor carries over
 * the scalar values but none of the buffers.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedProtocolXcpOnFlexRay : ImportedProtocolXcp, IXcpProtocolFlexRay, IImportedProtocolXcpOnFlexRay
    {
        private IXcpProtocolFlexRayBuffer initialCmdBuffer;

        private IXcpProtocolFlexRayBuffer initialCmdResponseOrErrorBuffer;

        /// <summary>
        /// Readonly only fixes which list instance this is. PoolBuffer hands out this same list, so
        /// callers can also change its contents directly.
        /// </summary>
        private readonly IList<IXcpProtocolFlexRayBuffer> poolBuffer = new List<IXcpProtocolFlexRayBuffer>();

        public ImportedProtocolXcpOnFlexRay()
        {
            ProtocolType = ProtocolTypes.XCPonFlexRay;
        }

        public ImportedProtocolXcpOnFlexRay(ImportedProtocolXcpOnFlexRay srcProto)
            : base(srcProto) 
        {
            // Assigned after the base constructor has run, so this is the value the copy ends
            // with.
            ProtocolType = ProtocolTypes.XCPonFlexRay;
            T1 = srcProto.T1;
            FibexFileName = srcProto.FibexFileName;
            ClusterId = srcProto.ClusterId;
            Nax = srcProto.Nax;
            HeaderFormat = srcProto.HeaderFormat;
            PacketAlignment = srcProto.PacketAlignment;
        }

        #region IXcpProtocolFlexRay Members

        public ushort T1 { get; set; }

        public string FibexFileName { get; set; }

        public string ClusterId { get; set; }

        public byte Nax { get; set; }

        public XcpOnFlexRayHeaderFormatType HeaderFormat { get; set; }

        public PacketAlignmentType PacketAlignment { get; set; }

        public IXcpProtocolFlexRayBuffer InitialCmdBuffer
        {
            get { return initialCmdBuffer; }
        }

        public IXcpProtocolFlexRayBuffer InitialCmdResponseOrErrorBuffer
        {
            get { return initialCmdResponseOrErrorBuffer; }
        }

        public IList<IXcpProtocolFlexRayBuffer> PoolBuffer
        {
            get { return poolBuffer; }
        }

        public void SetInitialCmdBuffer(IXcpProtocolFlexRayBuffer bufferToSet)
        {
            initialCmdBuffer = bufferToSet;
        }


        public void SetInitialCmdResponseOrErrorBuffer(IXcpProtocolFlexRayBuffer bufferToSet)
        {
            initialCmdResponseOrErrorBuffer = bufferToSet;
        }

        public void AddPoolBuffer(IXcpProtocolFlexRayBuffer bufferToAdd)
        {
            poolBuffer.Add(bufferToAdd);
        }

        public void RemovePoolBuffer(IXcpProtocolFlexRayBuffer bufferToRemove)
        {
            // List.Remove drops only the first matching entry and does nothing if the buffer is
            // absent. AddPoolBuffer never checks for duplicates, so the same buffer can appear
            // more than once.
            poolBuffer.Remove(bufferToRemove);
        }

        #endregion
    }
}
