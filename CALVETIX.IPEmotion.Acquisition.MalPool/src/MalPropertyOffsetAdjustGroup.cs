/*
 * An integer property shown as an enum, offering zero-adjust groups 0 to 4, with 0 captioned
 * GROUP_NONE. The constructor builds the value list. CreateHarmonizeClone may rename groups 1 to 4
 * from OffsetAdjustSettings.xml and returns this instance rather than a copy. GetDisplayValue
 * turns a stored value back into its caption.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I represent the group of analog inputs to which the zero adjustment should relate</para>
    /// </summary>
    public class MalPropertyOffsetAdjustGroup : MalPropertyInt32
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalPropertyOffsetAdjustGroup()
        {
            // The value list is created here only when none exists yet, and it is added as a
            // child.
            MalValueList ValueList = this.ValueList;
            if (ValueList == null)
            {
                ValueList = new MalValueList();
                this.AddChild(ValueList);
            }

            // The entries are appended in the order 0, 1, 2, 3, 4, so on an empty list the entry
            // at index n has value n, and CreateHarmonizeClone depends on that when it indexes
            // ChildList by group number.
            ValueList.ChildList.Add(new MalValue(0, Properties.Resources.GROUP_NONE));
            for (int i = 1; i <= 4; ++i)
            {
                 ValueList.ChildList.Add(new MalValue(i, i.ToString()));
            }
        }

        /// <summary>
        /// Gets the MalPropertyType of the MalPropertyOffsetAdjustGroup
        /// </summary>
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.ENUM; }
        }

        public override MalMember CreateHarmonizeClone(IMalNodeIPEmotion malNode)
        {
            // --- get the captions from the offset adjust settings ---
            CommonSettings Config = new CommonSettings();
            // The file name is appended directly to ApplicationDataPath; when the file is absent,
            // the captions stay as the constructor set them.
            string strConfigPath = ApplicationSettings.ApplicationDataPath + "OffsetAdjustSettings.xml";
            if (File.Exists(strConfigPath))
            {
                Config.Load(strConfigPath);
                XmlNodeList groups = Config.GetSubGroups("GroupConfiguration", "Group");
                if (groups != null && groups.Count > 0)
                {
                    MalValueList values = this.ValueList;

                    // --- read all sub sub groups
                    foreach (XmlNode node in groups)
                    {
                        string sGroupName = Config.GetEntry(node, "name", string.Empty);
                        // A missing "number" entry defaults to "0" and is then skipped; a
                        // non-numeric entry makes Convert.ToInt32 throw a FormatException, which
                        // leaves this method.
                        int nNr = Convert.ToInt32(Config.GetEntry(node, "number", "0"));
                        // Only groups 1 to 4 are renamed, so the GROUP_NONE caption at index 0 is
                        // never replaced; for example, number 3 with name "Front" changes the
                        // caption of ChildList[3].
                        if (nNr > 0 && nNr <= 4)
                        {
                            // --- set the caption for this group
                            MalValue value = (MalValue)values.ChildList[nNr];
                            // The caption changes in place on this object's own list, so it stays
                            // in effect for later display calls.
                            value.Caption = sGroupName;
                        }
                    }
                }
            }

            // Returns the instance itself, so every caller shares this object and its updated
            // captions.
            return this;
        }

        public override string GetDisplayValue(object value)
        {
            if (this.ValueList == null)
            {
                return String.Empty;
            }

            foreach (MalValue mi in this.ValueList)
            {
                // Comparing string forms lets both int 2 and string "2" match; with no match the
                // method returns an empty string.
                if (value.ToString() == mi.Value.ToString())
                    return mi.Caption;
            }
            return String.Empty;
        }


        public override string GetDisplayValue(MalValue value)
        {
            return value.Caption;
        }
    }
}
