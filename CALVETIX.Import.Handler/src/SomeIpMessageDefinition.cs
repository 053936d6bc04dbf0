/*
 * Holds a SOME/IP message's data layout as a list of ISomeIpData and flattens it into signal
 * names. SignalNames walks the top-level entries and recurses through structs, typedefs and
 * arrays. A parent name and a member name are joined with '.' only when the container has more
 * than one member; a lone member takes the container's name. Each read of SignalNames builds a new
 * list.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public class SomeIpMessageDefinition : ISomeIpMessageDefinition
    {
        /// <summary>
        /// Returns the backing list itself, so callers fill the definition by adding to it.
        /// </summary>
        public IList<ISomeIpData> Definition { get { return definition; } }

        public ISomeIpTransportLayer TransportLayer { get; set; }

        public IList<string> SignalNames
        {
            get
            {
                var signalnames = new List<string>();

                // Null entries are skipped; an entry that is not a struct, typedef or array adds
                // its own name unchanged.
                foreach (var data in Definition)
                {
                    if (null != data)
                    {
                        switch (data.Type)
                        {
                            case SomeIpMemberType.Struct:
                                // The cast is chosen from data.Type, so an entry whose Type
                                // disagrees with its runtime type throws InvalidCastException.
                                CollectStructSignalNames((ISomeIpStruct)data, data.Name, signalnames);
                                break;
                            case SomeIpMemberType.TypeDef:
                                CollectTypeDefSignalNames((ISomeIpTypeDef)data, data.Name, signalnames);
                                break;
                            case SomeIpMemberType.Array:
                                CollectArraySignalNames((ISomeIpArray)data, data.Name, signalnames);
                                break;
                            default:
                                signalnames.Add(data.Name);
                                break;
                        }
                    }
                }
                return signalnames;
            }
        }

        /// <summary>
        /// A nested struct starts naming again from its own member name and drops structName.
        /// Example: struct S with members a and b yields "S.a" and "S.b", S with only a yields "S",
        /// and a struct T holding x and y inside S yields "T.x" and "T.y".
        /// </summary>
        private void CollectStructSignalNames(ISomeIpStruct data, string structName,  IList<string> sigNames)
        {
            foreach (var member in data.Members)
            {
                if (null != member)
                {
                    switch (member.Type)
                    {
                        case SomeIpMemberType.Struct:
                            CollectStructSignalNames((ISomeIpStruct)member, member.Name, sigNames);
                            break;
                        case SomeIpMemberType.TypeDef:
                            // The prefix depends on the typedef's own member count. Example: S
                            // holding typedef td with m1 and m2 passes "S.td", giving "S.td.m1"
                            // and "S.td.m2". A single-member td passes just "S" and adds no level.
                            string prependedName = ((ISomeIpTypeDef)member).Members.Count > 1 ? structName + '.' + member.Name : structName;
                            CollectTypeDefSignalNames((ISomeIpTypeDef)member, prependedName, sigNames);
                            break;
                        default:
                            // Counts the enclosing struct's members, null entries included. Array
                            // members land here as well, so an array inside a struct gives one
                            // name and is not expanded.
                            if (data.Members.Count > 1)
                            {
                                sigNames.Add(structName + '.' + member.Name);
                            }
                            else
                            {
                                sigNames.Add(structName);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors CollectStructSignalNames for typedef members, including not expanding arrays;
        /// structName is the prefix the caller has already chosen.
        /// </summary>
        private void CollectTypeDefSignalNames(ISomeIpTypeDef data, string structName, IList<string> sigNames)
        {
            foreach (var member in data.Members)
            {
                if (null != member)
                {
                    switch (member.Type)
                    {
                        case SomeIpMemberType.Struct:
                            CollectStructSignalNames((ISomeIpStruct)member, member.Name, sigNames);
                            break;
                        case SomeIpMemberType.TypeDef:
                            string prependedName = ((ISomeIpTypeDef)member).Members.Count > 1 ? structName + '.' + member.Name : structName;
                            CollectTypeDefSignalNames((ISomeIpTypeDef)member, prependedName, sigNames);
                            break;
                        default:
                            if (data.Members.Count > 1)
                            {
                                sigNames.Add(structName + '.' + member.Name);
                            }
                            else
                            {
                                sigNames.Add(structName);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Arrays are expanded MaxLength times with no index in the name, so an array arr of
        /// MaxLength 3 holding a primitive adds "arr" three times. A null Member, or a MaxLength of
        /// 0 or less, adds nothing.
        /// </summary>
        private void CollectArraySignalNames(ISomeIpArray data, string structName, IList<string> sigNames)
        {
            if (data.Member == null)
            {
                return;
            }
            for (int i = 0; i < data.MaxLength; i ++)
            {
                switch (data.Member.Type)
                {
                    case SomeIpMemberType.Struct:
                        // A struct element is named from the element's own name, not the array's,
                        // so each pass adds the same names again.
                        CollectStructSignalNames((ISomeIpStruct)data.Member, data.Member.Name, sigNames);
                        break;
                    case SomeIpMemberType.TypeDef:
                        string prependedName = ((ISomeIpTypeDef)data.Member).Members.Count > 1 ? structName + '.' + data.Member.Name : structName;
                        CollectTypeDefSignalNames((ISomeIpTypeDef)data.Member, prependedName, sigNames);
                        break;
                    case SomeIpMemberType.Array:
                        // A nested array uses the inner array's name: an outer length of 2 and an
                        // inner length of 3 over a primitive in an array named inner give six
                        // copies of "inner".
                        CollectArraySignalNames((ISomeIpArray)data.Member, data.Member.Name, sigNames);
                        break;
                    default:
                        sigNames.Add(structName);
                        break;
                }
            }
        }

        /// <summary>
        /// Assigned only here, so Definition keeps returning the same list object for the life of
        /// the instance.
        /// </summary>
        private IList<ISomeIpData> definition = new List<ISomeIpData>();
    }
}
