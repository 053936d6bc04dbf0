/*
 * XCP signal whose assigned name can carry a bracketed reference suffix. The Name setter keeps
 * only the part before ".[" as the name and stores the whole, rewritten string as the reference.
 * Reference is read from the stored values once and then cached. AdaptReferenceValue rebuilds it
 * with the current name in front. Key-value indexes 1 to 3 return parts of that reference.
 */
using System.Drawing;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class SignalXcpFx : SignalXcp, IXcpFxSignal
    {
        public SignalXcpFx()
        {
        }

        public SignalXcpFx(IDServer idServer)
            : base(idServer)
        {
        }

        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // Example: "Sig.[Ecu]" gives 3, so the name becomes "Sig" and the stored reference
                // becomes "Sig", the separator and "Ecu", with the ']' removed. A value that
                // starts with ".[" gives 0 and is kept whole as the name.
                int modulNameLength = value.IndexOf(".[");
                string signalName;
                if (modulNameLength > 0)
                {
                    signalName = value.Substring(0, modulNameLength);
                    string ref2 = value.Replace(".[", AcquisitionNode.referencePartSeparator);
                    ref2 = ref2.Replace("]", string.Empty);
                    SetOrAddValue(PARAMETER_REFERENCE, ref2);
                }
                else
                {
                    signalName = value;
                }

                // Only the part before ".[" reaches the base setter.
                base.Name = signalName;
            }
        }

        /// <summary>
        /// Task symbol for signal
        /// </summary>
        public override Bitmap Symbol
        {
            get 
            {
                if (malTemplate == null) return Resources.ProtocolTCPfx16;
                var s = malTemplate.SmallSymbol;
                return s ?? Resources.ProtocolTCPfx16; }
        }


        [MalPropertyPublicString(MalPropertyTarget.External)]
        public override string Reference
        {
            get
            {
                // Cached in the reference field after the first read. It stays null while no
                // reference is stored, so a later read tries the stored values again.
                if (reference == null)
                {
                    reference = (string)GetValue(PARAMETER_REFERENCE);
                }
                return reference;
            }
        }

        protected override void AdaptReferenceValue()
        {
            // A missing reference leaves the cached value unchanged.
            string r = Reference;
            if (r == null) return;

            int referencePartIndex = r.IndexOf(referencePartSeparator);

            // Replaces everything before the first separator with the current Name and keeps the
            // separator and what follows; with Name "New", "Old" + separator + "Ecu" becomes "New"
            // + separator + "Ecu".
            reference = Name + r.Substring(referencePartIndex, r.Length - referencePartIndex);
        }

        public override string GetKeyValueKey(int index)
        {
            // Indexes 1 to 3 are the ECU name, message name and bus timing, matched by reference
            // parts 1 to 3 in GetKeyValueValue.
            switch (index)
            {
                case 1:
                    return PARAMETER_ECU_NAME;
                case 2:
                    return "messageName";
                case 3:
                    return "busTiming";
                default:
                    return base.GetKeyValueKey(index);
            }
        }

        public override string GetKeyValueValue(int index)
        {
            switch (index)
            {
                case 1:
                    return SharedModelOperations.GetReferencePart(Reference, 1);
                case 2:
                    return SharedModelOperations.GetReferencePart(Reference, 2);
                case 3:
                    return SharedModelOperations.GetReferencePart(Reference, 3);
                default:
                    return base.GetKeyValueValue(index);
            }
        }
    }
}
