/*
 * Property members whose values are CLR properties of the node object itself, read and written by
 * reflection under the member's Name. Enum values read this way are returned as int. Writing to
 * several nodes first converts the value once through GetCheckedValue and maps setter failures to
 * ParameterValueInvalidException. Harmonize adds the value type and validation checks to the base
 * ones.
 */
using System.Collections;
using System.Reflection;
using CALVETIX.Shared.Base.ErrorHandling;
using BFS = System.Reflection.BindingFlags;

namespace CALVETIX.IPEmotion.Model.Plugins
{
  public abstract class PluginProperty : PluginMember
  {
    public override PluginMemberType MemberType
    {
      get
      {
        // Makes PluginMember.Harmonize reject pairing a property with a parameter.
        return PluginMemberType.Property;
      }
    }

    public override PluginMemberValueType MemberValueType
    {
      get
      {
        return PluginMemberValueType.UNDEFINED;
      }
    }

    //==========================================================================

    public override bool Harmonize(PluginMember PluginMember, IPluginNodeIPEmotion malNode)
    {
      if (!base.Harmonize(PluginMember, malNode))
      {
        return false;
      }

      // Member type must not be altered
      if (MemberValueType != PluginMember.MemberValueType)
      {
        return false;
      }

      return Validation == PluginMember.Validation;
    }

    public override object GetMemberValue(IPluginNodeIPEmotion ipeNode)
    {
      try
      {
        // The cast to int works for enums whose underlying type is int. For other enums it throws
        // and, like a missing property, ends in the catch, which returns null.
        object typedValue = ipeNode.GetType().InvokeMember(Name, BFS.GetProperty, null, ipeNode, null);
        if (typedValue != null && typedValue.GetType().IsEnum)
        {
          return (int)typedValue;
        }

        return typedValue;
      }
      catch (System.Exception e)
      {
        IpeTrace.Trace(IpeTrace.Severity.ERROR, IpeTrace.Filter.ALL, "MAL", "{0}: GetMemberValue: {1}", Name, e.Message);
        return null;
      }
    }

    /// <summary>
    /// Unlike the single-node read there is no try here, so reflection errors reach the caller.
    /// Values are compared by ToString, and any null or difference gives null.
    /// </summary>
    public override object GetMemberValue(IList ipeNodeList)
    {
      object currentValue;
      if (ipeNodeList == null || ipeNodeList.Count < 1)
      {
        return null;
      }

      IPluginNodeIPEmotion node = (IPluginNodeIPEmotion)ipeNodeList[0];
      System.Type type = node.GetType();
      object firstValue = type.InvokeMember(Name, BFS.GetProperty, null, node, null);
      if (firstValue == null)
      {
        return null;
      }

      for (int i = 1; i < ipeNodeList.Count; i++)
      {
        node = (IPluginNodeIPEmotion)ipeNodeList[i];
        type = node.GetType();
        currentValue = type.InvokeMember(Name, BFS.GetProperty, null, node, null);
        if (currentValue == null)
        {
          return null;
        }

        if (firstValue.ToString() != currentValue.ToString())
        {
          return null;
        }
      }

      // The enum conversion happens once, after all nodes have matched.
      if (firstValue.GetType().IsEnum)
      {
        return (int)firstValue;
      }

      return firstValue;
    }

    public override void SetInitValue(IPluginNodeIPEmotion ipeNode)
    {
      // Nothing is written unless an init value is stored.
      if (!HasInitValue)
      {
        return;
      }

      string errorDescription = string.Empty;
      object typedValue = GetCheckedValue(InitValue, ref errorDescription);
      if (typedValue == null)
      {
        throw new ParameterValueInvalidException(errorDescription);
      }
      // Writes the checked value through the node's property setter.
      ipeNode.GetType().InvokeMember(Name, BFS.SetProperty, null, ipeNode, new object[] { typedValue });
    }

    public override void SetMemberValue(IList ipeNodeList, object newValue)
    {
      string errorDescription = string.Empty;
      // The converted value replaces newValue, so every node receives the same typed value.
      if ((newValue = GetCheckedValue(newValue, ref errorDescription)) == null)
      {
        throw new ParameterValueInvalidException(errorDescription);
      }

      try
      {
        // Nodes are written in order; if one throws, the earlier ones already hold the new value.
        foreach (IPluginNodeIPEmotion ipeNode in ipeNodeList)
        {
          ipeNode.GetType().InvokeMember(Name, BFS.SetProperty, null, ipeNode, new object[] { newValue });
        }
      }
      catch (TargetInvocationException f)
      {
        // Setter exceptions arrive wrapped in TargetInvocationException. A
        // ParameterValueInvalidException is rethrown unwrapped, and anything else becomes the
        // generic VALUE_NOT_SET error. Exceptions of other outer types propagate uncaught.
        if (f.InnerException is ParameterValueInvalidException)
        {
          throw f.InnerException;
        }
        else
        {
          throw new ParameterValueInvalidException(CALVETIX.IPEmotion.Model.Properties.Resources.VALUE_NOT_SET);
        }
      }
    }
  }
}
