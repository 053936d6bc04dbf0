using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
  /// <summary>
  /// Acquisition representation for a frame used to import protocols.
  /// </summary>
  public class ImportedFlexRayFrame : SignalList, IFlexRayFrameImporter
  {

    /// <summary>
    /// Returns a list of all active signals.
    /// </summary>
    /// <returns></returns>
    public override ISignalArray GetActiveSignalList()
    {
      // Only passes through to the base class.
      return base.GetActiveSignalList();
    }

    /// <summary>
    /// Returns the list of signals, including a list of signals that are part of an iPDU.
    /// </summary>
    /// <returns></returns>
    public override ISignalArray GetSignalList()
    {
      // A frame with no PDU children returns its own signal list. With PDUs, it returns a new
      // array made only from the PDU signals, and the frame's direct signals are left out.
      ISignalArray arr = base.GetSignalList();
      if (GetChildCount() > 0)
      {
        // Each call builds a fresh array, so changes made to the result do not reach the PDUs.
        arr = new SignalArray();
        foreach (object pdu in GetChildList())
        {
          // Each child must implement IPdu, or the cast throws InvalidCastException.
          ISignalArray pduSigs = ((IPdu)pdu).GetSignalList();
          arr.AddRange(pduSigs);
        }
      }
      return arr;
    }

    #region IFlexRayFrameImporter Member

    /// <summary>
    /// Indicates if name is mixed.
    /// </summary>
    public bool NameMixed { get; set; }

    /// <summary>
    /// Indicates if base cycle is mixed.
    /// </summary>
    public bool BaseCycleMixed { get; set; }

    /// <summary>
    /// Indicates if channel reference is mixed.
    /// </summary>
    public bool ChannelRefMixed { get; set; }

    /// <summary>
    /// Indicates if cycle repetition is mixed.
    /// </summary>
    public bool CycleRepetitionMixed { get; set; }

    /// <summary>
    /// Indicates if frame ID is mixed.
    /// </summary>
    public bool FrameIdMixed { get; set; }

    /// <summary>
    /// Indicates if frame type  is mixed.
    /// </summary>
    public bool FrameTypeMixed { get; set; }

    /// <summary>
    /// Indicates if length is mixed.
    /// </summary>
    public bool LengthMixed { get; set; }

    /// <summary>
    /// Indicates if refresh time  is mixed.
    /// </summary>
    public bool RefreshTimeMixed { get; set; }

    /// <summary>
    /// Indicates if comment is mixed.
    /// </summary>
    public bool CommentMixed { get; set; }

    /// <summary>
    /// Indicates if cyclic is mixed.  
    /// </summary>
    public bool CyclicMixed { get; set; }

    /// <summary>
    /// Indicates if sender is mixed.
    /// </summary>
    public bool SenderMixed { get; set; }

    /// <summary>
    /// Adds a new signal to the frame
    /// </summary>
    /// <param name="sig"></param>
    public void AddSignal(IFlexRaySignal sig)
    {
      sig.Parent = this;
      // The signal is stored in the frame's own list, which is kept even once PDUs exist.
      base.GetSignalList().Add(sig);
    }

    /// <summary>
    /// Removes signals from the frame.
    /// </summary>
    /// <param name="sig"></param>
    public void RemoveSignal(IFlexRaySignal sig)
    {
      // Removes the signal from the frame's own list, as used by AddSignal.
      base.GetSignalList().Remove(sig);
    }

    /// <summary>
    /// Gets or sets the base cycle of the frame.
    /// </summary>
    public byte BaseCycle
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the channel to which the frame or its dynamically assigned slots are assigned.
    /// </summary>
    public FlexRayChannelRef ChannelRef
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the cycle rate.
    /// </summary>
    public byte CycleRepetition
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the time (ms) for the development of changes in a signal.
    /// </summary>
    public double RefreshTime
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the FrameId.
    /// </summary>
    public uint FrameID
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the transmission type of the frame.
    /// </summary>
    public FlexRayFrameType FrameType
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the length of the frame, in both 16-bit words and bytes.
    /// </summary>
    public ushort Length
    {
      // The summary says this can be words or bytes. The unit depends on the importer that fills
      // it.
      get; set;
    }

    /// <summary>
    /// Gets or sets the name of the sender of the frame
    /// </summary>
    public string Sender
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the value indicating whether the frame is cyclic/event triggered.
    /// </summary>
    public bool Cyclic
    {
      get; set;
    }
    /// <summary>
    /// This method moves a FlexRay signal to another frame. 
    /// </summary>
    /// <param name="flexRaySignal"></param>
    /// <param name="destinationFrame"></param>
    public void MoveSignalToFrame(IFlexRaySignal flexRaySignal, IFlexRayFrame destinationFrame)
    {
      // The signal is removed before it is added. The destination's AddSignal then sets the new
      // parent.
      this.RemoveSignal(flexRaySignal);
      destinationFrame.AddSignal(flexRaySignal);
    }

    #region Apply signals in PDU appears also in frame needed by Browser Grid
    
    /// <summary>
    /// Adds a new iPDU to the frame
    /// </summary>
    /// <param name="pdu"></param>
    public void AddPdu(IPdu pdu)
    {
      // Unlike AddSignal, this does not set pdu.Parent.
      AddChild(pdu);
    }

    /// <summary>
    /// Removes an iPDU from the frame
    /// </summary>
    /// <param name="pdu"></param>
    public void RemovePdu(IPdu pdu)
    {
      RemoveChild(pdu);
    }
    #endregion
    #region not used

    /// <summary>
    /// Gets or sets value indicating whether it is a multi cycle frame.
    /// </summary>
    public bool IsMultiCycleFrame
    {
      get;
      set; 
    }

    /// <summary>
    /// Gets or sets comment.
    /// </summary>
    public string Comment
    {
      get; set; 
    }

    #endregion not used
    #endregion
  }
}
