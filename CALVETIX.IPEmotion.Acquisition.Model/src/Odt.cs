/*
 * Represents an ODT node under a MAL node that holds a one-byte number and a list of ODT entry
 * children. Entries are added and removed through methods that run the entry's own setup and
 * teardown around the child-list change. They can be read as a fresh collection or as a fresh
 * list. Pasting copies the number from a source ODT, CanDelete always reports false, and the node
 * supplies no property list or script code.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class Odt : MalNode, CALVETIX.Acquisition.Model.IOdt, IMalOdt
    {
        public const string PARAMETER_NUMBER = "number";
        private const byte defaultNumber = 1;

        public Odt()
        { }

        public Odt(IDServer idServer)
            : base(idServer)
        { }

        override public GroupType GetGroup()
        {
            return GroupType.MalNode;
        }

        override public AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_MAL_ODT;
            }
        }

        override public int ShownInSetupTree()
        {
            return 4;
        }

        override public void EditPaste(IPEmotion.Model.IpeMotionNode sourceNode, int insertIndex)
        {
            // The base paste runs first. The number is then copied only when the source is itself
            // an Odt, and any failure is traced and swallowed rather than aborting the paste.
            base.EditPaste(sourceNode, insertIndex);

            // check param 
            Odt originNode = sourceNode as Odt;
            if (originNode == null)
                return;

            try
            {
                this.Number = originNode.Number;
            }

            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "CONFIGURATION", "Paste-Odt {0}: {1}", this.Name, ex.ToString());
            }
        }

        override public bool CanDelete()
        {
            return false;
        }


        public byte Number
        {
            get
            {
                // Reads the stored number, falling back to 1 when none is set.
                return (byte)GetValue(PARAMETER_NUMBER, defaultNumber);
            }
            set
            {
                // Because the comparison uses the getter, assigning 1 to an unset number stores
                // nothing and fires no ConfiguredRtInit change.
                if (value != this.Number)
                {
                    SetOrAddValue(PARAMETER_NUMBER, value);
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }
            }
        }

        public void AddOdtEntry(IOdtEntry odtEntry)
        {
            // The order matters: the parent is set and the entry initialised before it joins the
            // child list, and the Created notice fires only once it is attached. The argument must
            // be an OdtEntry, or the cast yields null and the call throws.
            odtEntry.Parent = this;
            (odtEntry as OdtEntry).InitAfterCreation();
            AddChild(odtEntry);
            (odtEntry as OdtEntry).FireNodeChange(ConfigurationActions.Created);
        }
        public IOdtEntryList OdtEntries
        {
            get
            {
                // Builds a new collection on every read, so adding to it does not change the
                // children.
                OdtEntryCollection col = new OdtEntryCollection();
                IParamObjectList odtEntries = GetChildListWithType(typeof(OdtEntry), true);
                foreach (OdtEntry odtEntry in odtEntries)
                    col.Add(odtEntry);
                return col;
            }
        }
        public void RemoveOdtEntry(IOdtEntry odtEntry)
        {
            (odtEntry as OdtEntry).PrepareRemove();
            RemoveChild(odtEntry);
        }

        /**********************************************************************************************
         * IMalOdt interface
         **********************************************************************************************/
        public List<IMalOdtEntry> OdtEntryList
        {
            get
            {
                List<IMalOdtEntry> list = new List<IMalOdtEntry>();
                // Reads childList directly and keeps only OdtEntry children, returning a new list
                // each time.
                foreach (AcquisitionNode childNode in this.childList)
                {
                    if (childNode is OdtEntry)
                        list.Add(childNode as OdtEntry);
                }
                return list;
            }
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                return null;
            }
        }

        public override string HierarchieToScriptCode()
        {
            return string.Empty;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }

    }
}
