/*
 * Unsigned 16-bit property whose allowed values are either a range or the entries of a value list,
 * when one is present. The range runs from MinValue to MaxValue inclusive and defaults to the full
 * ushort range. GetCheckedValue applies whichever rule is defined and tells format errors apart
 * from values outside the allowed set. Harmonize reconciles this member with another one, either
 * by clamping the other's range or by filtering value lists, and reports whether any value remains
 * allowed.
 */
using System;
using System.Linq;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;

namespace CALVETIX.IPEmotion.Model.Plugins
{
  public class PluginPropertyUInt16 : PluginPropertyGenericInt
  {
    public override PluginMemberValueType MemberValueType
    {
      get
      {
        return PluginMemberValueType.UINT16;
      }
    }

    public override object InitValue
    {
      get
      {
        // Defaults to MinValue when no init value is stored.
        return (ushort)GetValue(PARAMETER_INIT_VALUE, MinValue);
      }
      set
      {
        ushort newValue;
        // Text that does not parse as a ushort, such as "-1" or "70000", is ignored.
        if (ushort.TryParse(value.ToString(), out newValue))
        {
          ChangeValue(PARAMETER_INIT_VALUE, newValue);
        }
      }
    }

    public override bool Harmonize(PluginMember PluginMember, IPluginNodeIPEmotion malNode)
    {
      if (!base.Harmonize(PluginMember, malNode))
      {
        return false;
      }

      // Harmonize may change both members: the other member's range, or this member's value list.
      PluginPropertyUInt16 malProperty = (PluginPropertyUInt16)PluginMember;

      // If value list is not defined the range has to be adapted
      if (malProperty.ValueList == null)
      {
        if (ValueList == null)
        {
          // When neither member has a list, the other's range is clamped into this one's. E.g.
          // this 10..100 and other 0..200 gives other 10..100, while this 10..20 and other 30..40
          // gives 30..20 and returns false.
          if (malProperty.MinValue < this.MinValue)
          {
            malProperty.MinValue = this.MinValue;
          }

          if (malProperty.MaxValue > this.MaxValue)
          {
            malProperty.MaxValue = this.MaxValue;
          }

          return malProperty.MinValue <= malProperty.MaxValue;
        }
        else
        {
          // Remove all values from destination list that are not within ned range
          for (int i = this.ValueList.ChildList.Count - 1; i >= 0; i--)
          {
            ushort value = (ushort)((PluginValue)this.ValueList.ChildList[i]).Value;
            if ((value < malProperty.MinValue) || (value > malProperty.MaxValue))
            {
              this.ValueList.ChildList.RemoveAt(i);
            }
          }
        }
      }
      // If value list is defined the related values have to be taken over
      else
      {
        if (this.ValueList == null)
        {
          // Only the other member has a list, so this member gets a new list holding the other's
          // entries that lie within this range.
          this.childList.Add(new PluginValueList());
          foreach (PluginValue value in malProperty.ValueList)
          {
            ushort index = (ushort)value.Value;
            if ((index >= this.MinValue) && (index <= this.MaxValue))
            {
              this.ValueList.AddChild(value);
            }
          }
        }
        else
        {
          // Both members have lists, so only the entries that FindValue locates in the other's
          // list are kept.
          for (int i = this.ValueList.ChildList.Count - 1; i >= 0; i--)
          {
            if (malProperty.ValueList.FindValue((PluginValue)this.ValueList.ChildList[i]) == null)
            {
              this.ValueList.ChildList.RemoveAt(i);
            }
          }
        }
      }

      // The list branches succeed only when at least one entry is left.
      return this.ValueList.ChildList.Count > 0;
    }

    public override object GetCheckedValue(object value, ref string errorDescription)
    {
      ushort typedValue;
      if (!ushort.TryParse(value.ToString(), out typedValue))
      {
        ulong dummy;
        // A number too large for ushort, e.g. "70000", is reported as out of range, or as not
        // available when a list exists. Anything else, such as "-1" or "abc", is a format error.
        if (ulong.TryParse(value.ToString(), out dummy))
        {
          if (ValueList != null)
          {
            errorDescription = string.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
          }
          else
          {
            errorDescription = string.Format(Properties.Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
          }
        }
        else
        {
          errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
        }

        return null;
      }

      if (ValueList != null)
      {
        // With a list the range is not checked; only listed values pass.
        foreach (PluginValue entry in ValueList)
        {
          if (typedValue == (ushort)entry.Value)
          {
            return typedValue;
          }
        }
        errorDescription = string.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
        return null;
      }
      else
      {
        if ((typedValue < MinValue) || (typedValue > MaxValue))
        {
          errorDescription = string.Format(Properties.Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
          return null;
        }
      }

      return typedValue;
    }

    public ushort MinValue
    {
      get
      {
        // Unset bounds mean 0 and 65535.
        return (ushort)GetValue(PARAMETER_MIN_VALUE, UInt16.MinValue);
      }
      set
      {
        ChangeValue(PARAMETER_MIN_VALUE, value);
      }
    }

    public ushort MaxValue
    {
      get
      {
        return (ushort)GetValue(PARAMETER_MAX_VALUE, UInt16.MaxValue);
      }
      set
      {
        ChangeValue(PARAMETER_MAX_VALUE, value);
      }
    }
  }
}
