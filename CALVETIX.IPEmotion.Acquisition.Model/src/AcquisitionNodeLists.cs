using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System.Drawing;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	#region MalNodeExtensionData

	public class MalNodeExtensionData : ValueObject
	{
		public MalNodeExtensionData()
		{
		}
	}

	#endregion
	
	/// <summary>
	/// A list of nodes that can present one merged member setting across all selected nodes.
	/// </summary>
	public class AcquisitionNodeList<T> : System.Collections.Generic.List<T>, IMalNodeList
	{
		/// <summary>
		/// Liefert eine virtuellen harmonisierten Member zum aktuellen MalNode.
		/// Diese Methode ist nur dann sinnvoll, wenn die Liste als MalNode mit MalTemplate erwartet, denn sie harmonisiert z.b. in einer  
		/// SiedMeterToBeMeasuredList als einzige als Typ voller und halber Sensor.
		/// </summary>
		/// <param name="memberName"></param>
		/// <returns></returns>
		public MalMember GetHarmonizedMember(string memberName)
		{
			// With an empty list there is nothing to merge, so the result is null.
			if (Count < 1)
				return null;
			
			MalNode node = this[0] as MalNode;
			if ((node == null) || (node.MalTemplate == null))
				return null;

			MalMember row = node.MalTemplate.FindMember(memberName);
			if (row == null)
				return null;

			// The clone is built from the first node, so the template's own member is never
			// changed by the merge.
			row = row.CreateHarmonizeClone(node);
			if (row == null)
				return null;

			// The merged member becomes read-only if the member is read-only on any node.
			row.ReadOnly |= node.IsReadOnlyMember(memberName);
			row.Modify(node);

			// Any node that is not a MalNode, has no template or member, or cannot be merged makes
			// the whole result null, so it never shows a partial merge.
			for (int listIndex = 1; listIndex < Count; listIndex++)
			{
				node = this[listIndex] as MalNode;
				if ((node == null) || (node.MalTemplate == null))
					return null;
				MalMember other = node.MalTemplate.FindMember(memberName);
				if (other == null)
					return null;
				if (!row.Harmonize(other, node))
					return null;
				row.ReadOnly |= node.IsReadOnlyMember(memberName);
				row.Modify(node);
			}
			return row;
		}
    }


	/// <summary>
	/// View on a List of MalNodes
	/// </summary>
	public class MalNodeList : AcquisitionNodeList<MalNode>
	{
	}

  /// <summary>
  /// View on a List of Channels
  /// </summary>
  public class ChannelList : AcquisitionNodeList<Channel>
  {
  }

  /// <summary>
  /// View on a List of ChannelCalculations
  /// </summary>
  public class ChannelCalculationList : AcquisitionNodeList<ChannelCalculation>
  {
  }

  /// <summary>
  /// View on a List of Channel Links
  /// </summary>
  public class ChannelLinkList : AcquisitionNodeList<MalChannelLink>
  {
  }


	/// <summary>
	/// View on a List of DiagnosticJobSequences
	/// </summary>
	public class DiagnosticJobSequenceList : AcquisitionNodeList<DiagnosticJobSequence>
	{
	}

	/// <summary>
	/// View on a List of DiagnosticJobs
	/// </summary>
	public class DiagnosticJobList : AcquisitionNodeList<DiagnosticJob>
	{
	}

	/// <summary>
	/// View on a List of MalProjectParameters
	/// </summary>
	public class MalProjectParameterList : AcquisitionNodeList<MalProjectParameter>
	{
	}

	

	
	/// <summary>
	/// Possible models for child nodes.
	/// </summary>
	public class MalNodePossibleChild
	{
		private readonly MalNode	targetMalNode;
		private readonly MalTemplateChild	malTemplateChild;
		/// <summary>
		/// Counts how many new nodes of this model are chosen; it starts at zero and is meant to be
		/// kept within maxCount by the caller, since the setter does not check it.
		/// </summary>
		private int selectedCount;
		private readonly int maxCount;

		/// <summary>
		/// constructor
		/// </summary>
		public MalNodePossibleChild(MalNode targetNode, MalTemplateChild templateChild, int count)
		{
			this.targetMalNode = targetNode;
			this.malTemplateChild = templateChild;
			selectedCount = 0;
			this.maxCount = count;
		}

		/// <summary>
		/// gets the MalNode being targed for this node
		/// </summary>
		public MalNode TargetMalNode
		{
			get { return this.targetMalNode; }
		}

    /// <summary>
    /// returns symbol for model
    /// </summary>
    public Bitmap Symbol
    {
      get
      {
        Bitmap smallSymbol = malTemplateChild.Template.SmallSymbol;
        if (smallSymbol == null)
        {
          // Without a small symbol, the default glyph stretched to 16 pixels is used.
          return malTemplateChild.Template.GetStretchedDefaultGlyph(16);
        }
        return smallSymbol;
      }
    }

		/// <summary>
		/// returns caption for model
		/// </summary>
		public string Caption
		{
			get { return this.malTemplateChild.Template.CreationCaption; }
		}

		/// <summary>
		/// returns description for model
		/// </summary>
		public string Description
		{
			get { return this.malTemplateChild.Template.Description; }
		}

		/// <summary>
		/// gets the MalTemplate to be used as a new MalNode on TargetMalNode.
		/// </summary>
		public MalTemplate	MalTemplate
		{
			get { return this.malTemplateChild.Template; }
		}

		/// <summary>
		/// Get the maximum number of this model 
		/// </summary>
		/// <returns></returns>
		public int GetMaxCount()
		{
			return maxCount;
		}

		/// <summary>
		/// Number of currently selected new nodes from this model
		/// </summary>
		public int SelectedCount
		{
			get { return selectedCount; }
			set { selectedCount = value; }
		}

	}
}
