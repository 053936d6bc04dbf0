/*
 * Handles tree-view editing for MAL nodes: pasting a source node into or behind this node,
 * rebinding channel links after a paste, comparing two nodes into a difference list, and
 * forwarding selection and run-time init changes. EditPaste treats insertIndex as a mode: -1 and
 * above find or create a receiving child and paste into it; -2 copies name, state, comment, sample
 * rate, user values and template parameters, then merges children by type; -3 copies the same
 * values but matches children through FindNode. Receiving children come, in order, from the
 * extension's paste notification, an unused child of matching type, a template, or a class-type
 * match. FinishPaste then relinks MalChannelLink entries through the channels' temporary IDs or
 * names and clears those IDs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Node of MalSystem tree structure.
  /// </summary>
  public partial class MalNode : AcquisitionNode,
    MalApi.IMalNode, MalTestApi.IMalTestNode, MalApiEx.IMalNodeEx, MalPool.IMalNodeIPEmotion, MalPool.IMalNodeUiCondition
  {

#region MalNode

    #region Treeview connection

    /// <summary>
    /// Paste node of same type as sourceNode into this node if posiable.
    /// If paste into an existing node the whole subtree will be pasted into the existing node.
    /// </summary>
    /// <param name="sourceNode">node to paste</param>
    /// <param name="insertIndex"></param>
    public override void EditPaste(IpeMotionNode sourceNode, Int32 insertIndex)
    {
      // Only MalNode sources can be pasted; any other node type makes the call return without a
      // trace or status message.
      MalNode pasteNode = sourceNode as MalNode;
      if (pasteNode == null)
        return;

      // Modes: insertIndex of -1 or more pastes behind, and -1 means no position. -2 pastes under
      // this node. -3 also pastes under this node but takes the FindNode branch for children.
      if (insertIndex >= -1) // paste behind
      { // paste node behind -> insertIndex = Index of the node or -1
        try
        {
          MalNode malNode = null;
          // Without a template no receiving node can be found or created, so malNode stays null
          // and the fallback below applies.
          if (malTemplate != null)
          {
            // The extension's paste notification may supply the receiving node; creation from a
            // template is tried only if it returns null.
            malNode = GetPasteMalNode(pasteNode);
            if (malNode == null)
            {
              MalTemplateChild templateChild;
              templateChild = malTemplate.FindTemplateChild(pasteNode.TypeId);
              if (templateChild != null && templateChild.Template != null)
              {
                // CanAddSubSystem must return a positive count; otherwise malNode stays null and
                // the fallback below applies.
                if (CanAddSubSystem(templateChild) > 0)
                  malNode = CreateSubSystem(templateChild.Template, insertIndex, true, true);
              }
              else
              {
                // If this template has no entry for the type, invisible children that have
                // templates are searched. The first whose template knows the type ends the search,
                // even when it cannot add another sub system.
                foreach (AcquisitionNode node in childList)
                {
                  MalNode malChildNode = node as MalNode;
                  if (malChildNode != null && (!malChildNode.Visible)
                    && malChildNode.MalTemplate != null)
                  {
                    templateChild = malChildNode.MalTemplate.FindTemplateChild(pasteNode.TypeId);
                    if (templateChild != null)
                    {
                      if (malChildNode.CanAddSubSystem(templateChild) > 0)
                        malNode = malChildNode.CreateSubSystem(templateChild.Template, insertIndex, true, true);
                      break;
                    }
                  }
                }
              }
            }
          }
          // A found or created node gets a full paste (-2). With none, a real position (above -1)
          // only adds a status message naming the source, while -1 pastes the source into this
          // node itself.
          if (malNode != null)
            malNode.EditPaste(sourceNode, -2);
          else if (insertIndex > -1)
            AddStatusInformation(string.Format(Resources.PASTE_BEHIND, pasteNode.Name));
          else
            EditPaste(pasteNode, -2);
        }
        catch (Exception ex)
        {
          // Failures in paste-behind are traced as warnings and never propagate to the caller.
          IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-Behind {0}: {1}", Name, ex.ToString());
        }
      }
      else // paste node under -> insertIndex = -2
      { // paste node -> paste node under.
        try
        {
          // Name rules depend on the template kind; a node without a template takes the source
          // name without any check.
          if (malTemplate != null)
          {
            if (malTemplate.IsConnector())
            { // connectors can just be paste if name and type is matching
              // Connectors keep their name unless the group class part of both TypeIds matches,
              // ignoring case, and CheckName accepts the new name; a rejected name adds no status
              // message.
              if ((string.Compare(MalPoolObjectWithType.ExtractGroupClassTypeId(TypeId), MalPoolObjectWithType.ExtractGroupClassTypeId(pasteNode.TypeId), true) == 0)
                && CheckName(pasteNode.Name))
                Name = pasteNode.Name;
            }
            else if ((!malTemplate.IsSystem()) && (!malTemplate.IsDevice()) && (!IsProjectParameter()))
            { // normale node, just paste if name is free
              // Ordinary nodes (not system, device or project parameter) take the name when
              // CheckName accepts it, otherwise NAME_IN_USE is reported. Systems and devices need
              // TypeIds equal ignoring case.
              if (CheckName(pasteNode.Name))
                Name = pasteNode.Name;
              else
                AddStatusInformation(Resources.NAME_IN_USE);
            }
            else if ((malTemplate.IsSystem() || malTemplate.IsDevice())
              && (string.Compare(TypeId, pasteNode.TypeId, true) == 0) && CheckName(pasteNode.Name))
              Name = pasteNode.Name;
          }
          else
            Name = pasteNode.Name;
        }
        catch (Exception ex)
        {
          IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-Name {0}: {1}", Name, ex.ToString());
        }
        // Each value is copied in its own try block, so a failing setter adds a
        // VALUE_NOT_AVAILABALE status and a trace but does not stop the remaining values.
        try
        {
          Active = pasteNode.Active;
        }
        catch (Exception ex)
        {
          AddStatusInformation(string.Format(Resources.VALUE_NOT_AVAILABALE, Resources.ACTIVE));
          IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-Active {0}: {1}", Name, ex.ToString());
        }
        try
        {
          Comment = pasteNode.Comment;
        }
        catch (Exception ex)
        {
          AddStatusInformation(string.Format(Resources.VALUE_NOT_AVAILABALE, Resources.COMMENT));
          IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-Comment {0}: {1}", Name, ex.ToString());
        }
        try
        {
          // Sample rate is copied only when this node has its own; a DaqList goes through
          // SetSampleRate with false as second argument, other nodes through the property.
          if (HasOwnSampleRate())
          {
            if (this is DaqList)
              SetSampleRate(pasteNode.SampleRateValue, false);
            else
              SampleRateValue = pasteNode.SampleRateValue;
          }
        }
        catch (Exception ex)
        {
          AddStatusInformation(string.Format(Resources.VALUE_NOT_AVAILABALE, Resources.SAMPLING_RATE));
          IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-Comment {0}: {1}", Name, ex.ToString());
        }
        try
        { // UserDefinedKeyValues
          // The collection is rebuilt key by key, so afterwards this node holds exactly the
          // source's keys; when the source has none, this node's entry is removed entirely.
          if (pasteNode.HasValue(PARAMETER_USER_DEFINED_KEY_VALUES))
          {
            UserDefinedKeyValues userDefinedKeyValues = new UserDefinedKeyValues();
            for (int index = 0; index < pasteNode.GetUserDefinedKeyValueCount(); index++)
            {
              string key = pasteNode.GetUserDefinedKey(index);
              userDefinedKeyValues.SetUserDefindedValue(key, pasteNode.GetUserDefinedValue(key));
            }
            SetOrAddValue(PARAMETER_USER_DEFINED_KEY_VALUES, userDefinedKeyValues);
          }
          else if (HasValue(PARAMETER_USER_DEFINED_KEY_VALUES))
            RemoveValue(PARAMETER_USER_DEFINED_KEY_VALUES);
        }
        catch (Exception ex)
        {
          IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-UserDefinedKeyValues {0}: {1}", Name, ex.ToString());
        }

        // Only template parameters that the source's extension data holds are copied; others keep
        // their current value.
        List<string> parameterList = GetParameterList();
        foreach (string parameterName in parameterList)
        {
          if (pasteNode.MalNodeExtensionData.HasValue(parameterName))
            PasteParameter(parameterName, pasteNode.MalNodeExtensionData.GetValue(parameterName));
        }

        // Mode -3: each source child is paired with an existing child by ID and name; only
        // unpaired ones are created.
        if (insertIndex == -3)
        {
          // A paired child is removed from this list, so each existing child receives at most one
          // source child.
          IParamObjectList childToDelete = GetChildListWithType(typeof(IpeMotionNode), false);
          foreach (IpeMotionNode sourceChild in pasteNode.ChildList)
          {
            IpeMotionNode child = FindNode(sourceChild, childToDelete);
            if (child != null)
            {
              childToDelete.Remove(child);
            }
            else
            {
              if (sourceChild is MalNode)
              {
                // Without a template no child can be created, so the source child is skipped.
                MalTemplateChild templateChild = (malTemplate != null) ? malTemplate.FindTemplateChild(((MalNode)sourceChild).TypeId) : null;
                if (templateChild != null)
                {
                  // When no more sub systems may be added, a child is still created for an Ecu
                  // source whose IsCanDb returns true. New children go to the end of the list.
                  if (CanAddSubSystem(templateChild) > 0)
                    child = CreateSubSystem(templateChild.Template, childList.Count, false, true);
                  else if ((sourceChild is Ecu) && ((Ecu)sourceChild).IsCanDb())
                    child = CreateSubSystem(templateChild.Template, childList.Count, false, true);
                }
              }
            }
            // Paired or created children recurse with -3, so the whole subtree keeps ID-and-name
            // matching.
            if (child != null)
              child.EditPaste(sourceChild, -3);
          }
        }
        else
        {
          // Mode -2: candidates are this node's MalNode children, and each is removed once used so
          // it receives only one source child.
          IParamObjectList sameNetType = GetChildListWithType(typeof(MalNode), false);
          List<MalNode> pasteIntoIsolatedNodeList = new List<MalNode>();

          foreach (AcquisitionNode sourceChild in pasteNode.ChildList)
          {
            MalNode sourceMalNode = sourceChild as MalNode;
            if (sourceMalNode == null)
            {
              // A SignalDataFilterList source gets a new empty list added to this node and pasted
              // into; other non-MalNode children are only traced.
              if (sourceChild is SignalDataFilterList)
              {
                SignalDataFilterList sdfl = new SignalDataFilterList();
                AddChild(sdfl);
                sdfl.EditPaste(sourceChild, -2);
              }
              else
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-No MalNode {0}: {1}", sourceChild.Name, sourceChild.GetType().ToString());
              continue;
            }
            // Matching order: the extension's paste notification first, then the first unused
            // child for which CompareType holds.
            MalNode child = GetPasteMalNode(sourceMalNode);
            if (child == null)
            {
              foreach (MalNode node in sameNetType)
              {
                if (sourceMalNode.CompareType(node))
                {
                  child = node;
                  // Removing during the foreach is safe only because the loop breaks right after.
                  sameNetType.Remove(node);
                  break;
                }
              }
            }
            else
              sameNetType.Remove(child);

            // Creation mirrors the -3 branch. Without a template FindTemplateChild throws, and the
            // catch leaves child null.
            if (child == null)
            {
              try
              {
                MalTemplateChild templateChild = malTemplate.FindTemplateChild(sourceMalNode.TypeId);
                if (templateChild != null && templateChild.Template != null)
                {
                  if (CanAddSubSystem(templateChild) > 0)
                    child = CreateSubSystem(templateChild.Template, childList.Count, false, true);
                  else if ((sourceChild is Ecu) && ((Ecu)sourceChild).IsCanDb())
                    child = CreateSubSystem(templateChild.Template, childList.Count, false, true);
                }
              }
              catch (Exception)
              {
                child = null;
              }
              if (child == null)
              {
                // Unmatched sources whose template has empty type recognition are dropped; all
                // others are deferred to the class-type passes below.
                if (!((sourceMalNode.MalTemplate != null) && (sourceMalNode.MalTemplate.HasEmptyTypeRecognition())))
                  pasteIntoIsolatedNodeList.Add(sourceMalNode);
                continue;
              }
            }
            child.EditPaste(sourceMalNode, -2);
          }

          List<MalNode> createNodeList = new List<MalNode>();
          // Second pass over unused children: an equal class type id wins and stops the search,
          // otherwise the first child with equal intermediate class id is kept. Example: leftovers
          // [A (intermediate match), B (class match)] choose B.
          foreach (MalNode isolatedNode in pasteIntoIsolatedNodeList)
          {
            MalNode sameClassNode = null;
            foreach (MalNode node in sameNetType)
            {
              if (string.Compare(MalPoolObjectWithType.ExtractClassTypeId(isolatedNode.TypeId), MalPoolObjectWithType.ExtractClassTypeId(node.TypeId), true) == 0)
              {
                sameClassNode = node;
                break;
              }
              if ((string.Compare(MalPoolObjectWithType.ExtractIntermediateClassTypeId(isolatedNode.TypeId), MalPoolObjectWithType.ExtractIntermediateClassTypeId(node.TypeId), true) == 0)
                && (sameClassNode == null))
                sameClassNode = node;
            }
            if (sameClassNode != null)
            {
              sameClassNode.EditPaste(isolatedNode, -2);
              sameNetType.Remove(sameClassNode);
            }
            else
              createNodeList.Add(isolatedNode);
          }

          // Third pass: a child is created from the template entry for the source's class and user
          // type. If none exists, the masked class lookup with 4095 is tried; a failure only adds
          // a status message.
          foreach (MalNode pasteIntoIsolatedNode in createNodeList)
          {
            MalNode child = null;
            try
            {
              MalClassType classType = MalPoolObjectWithType.GetClassTypeFromString(MalPoolObjectWithType.ExtractClassTypeId(pasteIntoIsolatedNode.TypeId));
              string userType = MalPoolObjectWithType.ExtractUserTypeId(pasteIntoIsolatedNode.TypeId);
              MalTemplateChild templateChild = malTemplate.FindTemplateChildFromClassAndUser(classType, userType);
              if ((templateChild != null) && (templateChild.Template != null))
              {
                if (CanAddSubSystem(templateChild) > 0)
                  child = CreateSubSystem(templateChild.Template, childList.Count, false, true);
                else if ((pasteIntoIsolatedNode is Ecu) && ((Ecu)pasteIntoIsolatedNode).IsCanDb())
                  child = CreateSubSystem(templateChild.Template, childList.Count, false, true);
              }
              else
              {
                MalTemplateChild maskedTemplateChild = malTemplate.FindTemplateChildFromMaskedClass(classType, 4095);
                if ((maskedTemplateChild != null) && (maskedTemplateChild.Template != null) && (CanAddSubSystem(maskedTemplateChild) > 0))
                  child = CreateSubSystem(maskedTemplateChild.Template, childList.Count, false, true);
              }
            }
            catch (Exception)
            {
              child = null;
            }
            if (child != null)
              child.EditPaste(pasteIntoIsolatedNode, -2);
            else
              AddStatusInformation(string.Format(Resources.PASTE_BEHIND, pasteIntoIsolatedNode.Name));
          } // end: foreach (MalNode pasteIntoIsolatedNode...

          // Links are resolved only after every child has been pasted, created or reported.
          ResolveBrokenLink(sourceNode, this);
        } // end: if (insertIndex == -3)
      }
    }

    /// <summary>
    /// Types match when the TypeIds are equal ignoring case, or else when both templates have equal
    /// TypeRecognition; a missing template on either side gives false.
    /// </summary>
    private bool CompareType(MalNode compareNode)
    {
      if (string.Compare(this.TypeId, compareNode.TypeId, true) == 0)
        return true;
      if (malTemplate == null || compareNode.malTemplate == null)
        return false;
      return string.Compare(malTemplate.TypeRecognition, compareNode.malTemplate.TypeRecognition, true) == 0;
    }

    /// <summary>
    /// Values are compared by their string forms, so SetParameter runs only for a changed value. A
    /// null value throws in ToString and ends in the catch.
    /// </summary>
    private void PasteParameter(string parameterName, object newValue)
    {
      try
      {
        object value = GetParameter(parameterName);
        if (string.Compare(value.ToString(), newValue.ToString()) != 0)
          SetParameter(parameterName, newValue);
      }
      catch (Exception ex)
      {
        // A status message is added only when the template has the parameter with a caption; the
        // trace is always written.
        MalParameter parameter = malTemplate.FindParameter(parameterName);
        if ((parameter != null) && (!string.IsNullOrEmpty(parameter.Caption)))
          AddStatusInformation(string.Format(Resources.VALUE_NOT_AVAILABALE, parameter.Caption));
        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-Parameter {0}-{1}: {2}", Name, parameterName, ex.ToString());
      }
    }

    /// <summary>
    /// Binds each MalChannelLink under this node to a channel and then resets the temporary IDs
    /// used for the binding.
    /// </summary>
    public void FinishPaste()
    {
      try
      {
        IParamObjectList sourceChannelList = GetChildListWithType(typeof(Channel), true);
        IParamObjectList linkList = GetChildListWithType(typeof(MalChannelLink), true);
        // With no links there is nothing to bind, so only the temporary IDs are reset.
        if (linkList.Count < 1)
        {
          foreach (Channel channel in sourceChannelList)
            channel.ResetTempID();
          return;
        }
        // A TempID of -1 means none. A duplicate TempID makes Add throw, and the outer catch then
        // skips all binding and resetting.
        Dictionary<int, Channel> sourceChannelDictionary = new Dictionary<int, Channel>(); //tempID, channel
        foreach (Channel sourceChannel in sourceChannelList)
        {
          if (sourceChannel.TempID != -1)
            sourceChannelDictionary.Add(sourceChannel.TempID, sourceChannel);
        }
        // Name lookup falls back to all channels of the configuration when one exists, not just
        // this subtree.
        if (Configuration != null)
          sourceChannelList = Configuration.GetChildListWithType(typeof(Channel), true);
        foreach (MalChannelLink link in linkList)
        {
          Channel linkedChannel;
          // A link's ChannelId is first looked up as a temporary ID. Otherwise the channel with
          // equal name and ID wins, then the first with equal name; a link with neither keeps its
          // target.
          if (!sourceChannelDictionary.TryGetValue(link.ChannelId, out linkedChannel))
          {
            linkedChannel = null;
            foreach (Channel sameNameChannel in sourceChannelList)
            {
              if (string.Compare(sameNameChannel.Name, link.ChannelName) == 0)
              {
                if (sameNameChannel.ID == link.ChannelId)
                {
                  linkedChannel = sameNameChannel;
                  break;
                }
                else if (linkedChannel == null)
                  linkedChannel = sameNameChannel;
              }
            }
          }
          if (linkedChannel != null)
            link.SetLinkedNode(linkedChannel);
        }
        // Only channels that had a temporary ID are reset here; the rest already hold -1.
        foreach (Channel sourceChannel in sourceChannelDictionary.Values)
        {
          sourceChannel.ResetTempID();
        }
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "CONFIGURATION", "FinishPaste-Parameter {0}: {1}", Name, ex.ToString());
      }
    }

    /// <summary>
    /// Deletion only triggers a StatusChanged notification when the node's configuration status is
    /// not OK.
    /// </summary>
    public override void EditDelete()
    {
      if (ConfigurationStatusType != StatusType.STATUS_OK)
        FireNodeChange(ConfigurationActions.StatusChanged);
    }

    /// <summary>
    /// Properties are compared only when both nodes are MalNodes and this one has a template;
    /// children are compared in every case.
    /// </summary>
    public override void CompareNode(IpeMotionNode compareNode, List<NodeDifference> differenceList)
    {
      MalNode compareMalNode = compareNode as MalNode;
      if (malTemplate != null && compareMalNode != null)
      {
        if (Active != compareMalNode.Active)
        {
          NodeDifference nodeDifference = new NodeDifference();
          nodeDifference.ObjectId = Name;
          nodeDifference.DifferenceName = Resources.ACTIVE;
          nodeDifference.Difference = DifferenceType.ParameterChange;
          nodeDifference.OriginalValue = ConvertTool.ConvertBooleanToString(Active);
          nodeDifference.ComparisonValue = ConvertTool.ConvertBooleanToString(compareMalNode.Active);
          differenceList.Add(nodeDifference);
        }
        if (Name != compareMalNode.Name)
        {
          NodeDifference nodeDifference = new NodeDifference();
          nodeDifference.ObjectId = Name;
          nodeDifference.DifferenceName = Resources.NAME;
          nodeDifference.Difference = DifferenceType.ParameterChange;
          nodeDifference.OriginalValue = Name;
          nodeDifference.ComparisonValue = compareMalNode.Name;
          differenceList.Add(nodeDifference);
        }
        if (Comment != compareMalNode.Comment)
        {
          NodeDifference nodeDifference = new NodeDifference();
          nodeDifference.ObjectId = Name;
          nodeDifference.DifferenceName = Resources.COMMENT;
          nodeDifference.Difference = DifferenceType.ParameterChange;
          nodeDifference.OriginalValue = Comment;
          nodeDifference.ComparisonValue = compareMalNode.Comment;
          differenceList.Add(nodeDifference);
        }
        if (HasOwnSampleRate() && (SampleRateValue != compareMalNode.SampleRateValue))
        {
          NodeDifference nodeDifference = new NodeDifference();
          nodeDifference.ObjectId = Name;
          nodeDifference.DifferenceName = Resources.SAMPLE_RATE;
          nodeDifference.Difference = DifferenceType.ParameterChange;
          nodeDifference.OriginalValue = UnitConverter.PhysicalValueToDisplayString(SampleRateValue, PhysicalDimensionTypes.Time);
          nodeDifference.ComparisonValue = UnitConverter.PhysicalValueToDisplayString(compareMalNode.SampleRateValue, PhysicalDimensionTypes.Time);
          differenceList.Add(nodeDifference);
        }

        // Only non-internal parameters present in the other node's extension data are checked, and
        // read-only members are skipped even when the values differ.
        foreach (MalParameter parameter in malTemplate.ParameterMap.Values)
        {
          if (!parameter.Internal && compareMalNode.MalNodeExtensionData.HasValue(parameter.Name))
          {
            object originalValue = GetParameter(parameter.Name);
            object compareValue = compareMalNode.MalNodeExtensionData.GetValue(parameter.Name);
            // A null value on either side throws here, and this method catches nothing.
            string originalValueString = originalValue.ToString();
            string compareValueString = compareValue.ToString();
            if (string.Compare(originalValueString, compareValueString) != 0)
            { // parameter unterschiedlich
              MalMember malMember = malTemplate.FindMember(parameter.Name);
              if ((malMember != null) && (! malMember.ReadOnly))
              {
                NodeDifference nodeDifference = new NodeDifference();
                nodeDifference.ObjectId = Name;
                nodeDifference.DifferenceName = parameter.Caption;
                nodeDifference.Difference = DifferenceType.ParameterChange;
                nodeDifference.OriginalValue = malMember.GetDisplayValue(originalValue);
                nodeDifference.ComparisonValue = malMember.GetDisplayValue(compareValue);
                differenceList.Add(nodeDifference);
              }
            }
          }
        }
      }
      // Children are paired with FindNode. Unpaired own children are reported as Removed, paired
      // ones are compared recursively, and other-side children never paired are reported as Added.
      IParamObjectList childToDelete = GetChildListWithType(typeof(IpeMotionNode), false);
      IParamObjectList childToAdd = compareNode.GetChildListWithType(typeof(IpeMotionNode), false);
      foreach (IpeMotionNode myChild in childToDelete)
      {
        IpeMotionNode addChild = FindNode(myChild, childToAdd);
        if (addChild == null)
        {
          NodeDifference nodeDifference = new NodeDifference();
          nodeDifference.ObjectId = Name;
          nodeDifference.Name = myChild.Name;
          nodeDifference.Difference = DifferenceType.Removed;
          nodeDifference.ComparisonValue = '"' + myChild.Name + "\" " + Resources.DELETED;
          differenceList.Add(nodeDifference);
        }
        else
        {
          myChild.CompareNode(addChild, differenceList);
          childToAdd.Remove(addChild);
        }
      }
      foreach (IpeMotionNode child in childToAdd)
      {
        NodeDifference nodeDifference = new NodeDifference();
        nodeDifference.ObjectId = Name;
        nodeDifference.Name = child.Name;
        nodeDifference.Difference = DifferenceType.Added;
        nodeDifference.ComparisonValue = '"' + child.Name + "\" " + Resources.ADDED;
        differenceList.Add(nodeDifference);
      }
    }

    /// <summary>
    /// Looks for a node in the parent, whose name and id are identical with the findNode.
    /// </summary>
    /// <param name="findNode">the node thats equivalent should be found.</param>
    /// <param name="findNodeList">the parent, in which the function will look for the node.</param>
    /// <returns></returns>
    public static IpeMotionNode FindNode(IpeMotionNode findNode, IParamObjectList findNodeList)
    {
      // Priority: equal ID and name returns at once; otherwise the last candidate with equal name
      // and other ID; otherwise the last with equal ID and other name; otherwise null.
      IpeMotionNode sameNameNode = null; // foundNode with same ID but other name
      IpeMotionNode lastCandidate = null;
      foreach (IpeMotionNode findCandidate in findNodeList)
      {
        if (findCandidate.ID == findNode.ID)
        {
          if (string.Compare(findCandidate.Name, findNode.Name) == 0)
            return findCandidate;
          sameNameNode = findCandidate;
        }
        else
        {
          // Example: candidates (ID 5, "X") and (ID 7, "A") searching (ID 7, "X") return the
          // first, as a name match beats an ID match.
          if (string.Compare(findCandidate.Name, findNode.Name) == 0)
            lastCandidate = findCandidate;
        }
      }
      if (lastCandidate != null)
        return lastCandidate;
      return sameNameNode;
    }

    #endregion // Treeview connection

    /// <summary>
    /// Group of the acquisition node.
    /// </summary>
    public override AcquisitionNodeGroups AcquisitionNodeGroup
    {
      get
      {
        return AcquisitionNodeGroups.MalNode;
      }
    }

    /// <summary>
    /// A change carrying the RtInit flag clears SuppressInit on the parent system after the base
    /// notification.
    /// </summary>
    public override void FireNodeChange(ConfigurationActions action)
    {
      base.FireNodeChange(action);
      if ((action & ConfigurationActions.RtInit) != 0)
      {
        MalSystem parentSystem = GetParentSystem();
        if (parentSystem != null)
          parentSystem.SuppressInit = false;
      }
    }

    public override void FireNodeChange(ConfigurationActions action, object infoObject)
    {
      base.FireNodeChange(action, infoObject);
      if ((action & ConfigurationActions.RtInit) != 0)
      {
        MalSystem parentSystem = GetParentSystem();
        if (parentSystem != null)
          parentSystem.SuppressInit = false;
      }
    }
#endregion // MalNode

    #region IMalNodeIPEmotion

    /// <summary>
    /// All properties on this level must return a string value
    /// </summary>
    [MalPropertyPublicString(MalPropertyTarget.Internal)]
    public override string Reference
    {
      get
      {
        // Appends the names of ancestors whose template sets ReferencePart, nearest first, until a
        // parent is not a MalNode. Example: "Ch" under device "Dev" (ReferencePart) under system
        // "Sys" (not) gives "Ch" + separator + "Dev".
        string reference = Name;
        MalNode malParentNode = parent as MalNode;
        while (malParentNode != null)
        {
          if ((malParentNode.malTemplate != null) && (malParentNode.malTemplate.ReferencePart))
            reference += referencePartSeparator + malParentNode.Name;
          malParentNode = malParentNode.parent as MalNode;
        }
        return reference;
      }
    }

    /// <summary>
    /// Calls the paste notification method of the extension and return the 
    /// somitted MalNode. The type of the MalNode depends on the method. The
    /// method has to have a parameter of MalNode, wich will be the 
    /// sourceMalNode. There is no order of appearance of the paste notification
    /// method.
    /// </summary>
    private MalNode GetPasteMalNode(IMalNode sourceMalNode)
    {
      // Returns null when there is no template, no notification name, or the call fails, so
      // callers fall back to type matching.
      if (malTemplate == null)
        return null;
      string methodName = malTemplate.PasteNotification;
      if (string.IsNullOrEmpty(methodName))
        return null;
      try
      {
        // The method is resolved on Extension's type but invoked on malNodeExtension; a missing
        // method or a result that is not a MalNode is traced as an error.
        return (MalNode)Extension.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod, null, malNodeExtension, new object[] { sourceMalNode });
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL", "{0}: PasteNotification {1}: {2}", Name, methodName, ex.Message);
      }
      return null;
    }

    #endregion // IMalNodeIPEmotion

    #region IMalNodeUiCondition

    /// <summary>
    /// Selection of NODE in configuration.
    /// </summary>
    public override bool Selected
    {
      get
      {
        return base.Selected;
      }
      set
      {
        // An unchanged value returns early, so the extension is notified only on a real change and
        // after base.Selected already holds the new value.
        if (Selected == value)
          return;
        base.Selected = value;
        if (malTemplate == null)
          return;
        string methodName = malTemplate.SelectedNotification;
        if (string.IsNullOrEmpty(methodName))
          return;
        try
        {
          Extension.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod, null, malNodeExtension, new object[] { Selected });
        }
        catch (Exception ex)
        {
          IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "MAL", "{0}: Selected {1}: {2}", Name, methodName, ex.Message);
        }
      }
    }
    #endregion // IMalNodeUiCondition

  }
}
