using System;
using System.Collections.Generic;
using CALVETIX.Shared.Types;
using System.Xml;

namespace CALVETIX.Shared.Base
{
    /// <summary>
    /// A list of defined physical dimensions
    /// </summary>
    internal class UnitList
    {
        #region private constants

        private const string NODE_NAME_PHYSICAL_DIMENSION = "PhysicalDimension";
        #endregion

        #region private fields

        /// <summary>
        /// List of phyiscal dimensions
        /// </summary>
        private readonly List<PhysicalDimension> dimensions = new List<PhysicalDimension>();

        /// <summary>
        /// Dictionary of all known units
        /// </summary>
        private readonly Dictionary<string, UnitDefinition> knownUnits = new Dictionary<string, UnitDefinition>();
        #endregion

        #region constructors
        /// <summary>
        /// Initialises a new inmstance of the <see cref="UnitList"/> class
        /// </summary>
        internal UnitList()
        {
        }
        #endregion

        #region internal peroperties

        /// <summary>
        /// Returns the dictionary of all known units
        /// </summary>
        internal Dictionary<string, UnitDefinition> KnownUnits
        {
            get
            {
                return knownUnits;
            }
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Reads the unitlist from the passed xml object
        /// </summary>
        /// <param name="node">The xml object <see langword="from"/>reading shall take place</param>
        /// <param name="destList">The target list the new dimensions are added</param>
        internal void ReadFromXML(XmlNode node, UnitList destList)
        {
            // parsing all known unit dimensions
            foreach (XmlNode dimNode in node)
            {
                // is dimension node?
                if (dimNode.Name.Equals(NODE_NAME_PHYSICAL_DIMENSION))
                {
                    // Each dimension node is parsed into a fresh object; if the target list
                    // already has that dimension type, only its new units and user unit are merged
                    // into it, otherwise the whole dimension is kept in this list.
                    PhysicalDimension newDimension = new PhysicalDimension();

                    // try to read phyiscal dimension from node
                    if (newDimension.ReadFromXML(dimNode))
                    {
                        // saving units
                        PhysicalDimension destDimension = destList.Dimension(newDimension.Type);

                        // proof of unit dimension existence
                        if (destDimension != null)
                        {
                            // create list for new units
                            List<UnitDefinition> copiedUnits = new List<UnitDefinition>();

                            List<UnitDefinition> destUnits = destDimension.Units;
                            for (int i = 0; i < newDimension.Units.Count; i++)
                            {
                                // Units that already exist in the target are not replaced; they
                                // are collected in copiedUnits so that the user unit selection can
                                // be mapped onto the existing entry.
                                if (!UnitConverter.UnitExists(destUnits, newDimension.Units[i]))
                                {
                                    destUnits.Add(newDimension.Units[i]);
                                }
                                else
                                {
                                    copiedUnits.Add(newDimension.Units[i]);
                                }
                            }

                            // try to find locally copied units
                            if (copiedUnits.Count > 0)
                            {
                                foreach (UnitDefinition unit in copiedUnits)
                                {
                                    // Only the copied unit that the read dimension marks as its
                                    // user unit matters; the outer loop stops after it, matched or
                                    // not.
                                    if (unit.SubType == newDimension.UserUnit)
                                    {
                                        foreach (UnitDefinition destUnit in destDimension.Units)
                                        {
                                            // The user unit is matched by exact ordinal name,
                                            // because the subtype read from XML can differ from
                                            // the subtype the same-named unit has in the target.
                                            if (destUnit.Name.Equals(unit.Name, StringComparison.Ordinal))
                                            {
                                                newDimension.UserUnit = destUnit.SubType;
                                                break;
                                            }
                                        }

                                        break;
                                    }
                                }
                            }

                            // The target dimension was found non-null above, so the lookup repeats
                            // that search; any exception from assigning the user unit is swallowed
                            // and the previous user unit stays.
                            try
                            {
                                destList.Dimension(newDimension.Type).UserUnit = newDimension.UserUnit;
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // target list isn't containing corresponding unit dimension
                            dimensions.Add(newDimension);
                        }
                    }
                }
            }

            // dictionary update
            UpdateKnownUnits();
        }

        /// <summary>
        /// Writes the units to the passed xml object
        /// </summary>
        /// <param name="node">The xml object to write the units</param>
        internal void WriteToXML(XmlNode node)
        {
            // Only dimensions held in this list are written; dimensions merged into another list
            // through ReadFromXML are written by that list.
            foreach (PhysicalDimension dim in dimensions)
            {
                XmlNode dimNode = node.OwnerDocument.CreateElement(NODE_NAME_PHYSICAL_DIMENSION);
                dim.WriteToXML(dimNode);
                node.AppendChild(dimNode);
            }
        }

        /// <summary>
        /// Returns the <see cref="PhysicalDimension"/> which is defined by the passed identifier
        /// </summary>
        /// <param name="type">The target dimension type</param>
        /// <returns>A physical dimension object with view on all new added units</returns>
        internal PhysicalDimension Dimension(PhysicalDimensionTypes type)
        {
            // Lookup is a linear scan returning the first dimension of the type, or null when
            // there is none; callers must check for null.
            if (dimensions != null)
            {
                for (int i = 0; i < dimensions.Count; i++)
                {
                    if (dimensions[i].Type == type)
                    {
                        return dimensions[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the unit dimension definition identified by the passed type 
        /// </summary>
        /// <param name="type">The target dimension type</param>
        /// <returns>A list of all defined units to the passed type</returns>
        internal List<UnitDefinition> Units(PhysicalDimensionTypes type)
        {
            if (dimensions != null)
            {
                for (int i = 0; i < dimensions.Count; i++)
                {
                    if (dimensions[i].Type == type)
                    {
                        return dimensions[i].Units;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns all defined physical dimensions
        /// </summary>
        internal List<PhysicalDimension> PhysicalDimensions
        {
            get
            {
                return dimensions;
            }
        }

        /// <summary>
        /// Returns the user unit subtype of the passed physical dimension
        /// </summary>
        /// <param name="type">The target dimension type</param>
        /// <returns>The user unit subtype identifier (if type was not found return '0')</returns>
        internal ushort UserUnit(PhysicalDimensionTypes type)
        {
            // Returns 0 when the type is not present, so 0 cannot be told apart from a real user
            // unit subtype of 0.
            if (dimensions != null)
            {
                for (int i = 0; i < dimensions.Count; i++)
                {
                    if (dimensions[i].Type == type)
                    {
                        return dimensions[i].UserUnit;
                    }
                }
            }

            return 0;    
        }

        /// <summary>
        /// Fills the Dictionary 'knownUnits'. 
        /// </summary>
        public void UpdateKnownUnits()
        {
            // The dictionary is rebuilt from scratch in three passes, and the first name added
            // wins, so base names take precedence over SI prefix variants, and both over display
            // variant names.
            knownUnits.Clear();            

            double siFactor;
            foreach (PhysicalDimension d in PhysicalDimensions)
            {
                d.UpdateKnownUnits();
                foreach (UnitDefinition u in d.Units)
                {
                    // Names are stored in corrected form, e.g. "kg" is stored as "g", so SI
                    // prefixes can later be applied to the gram base name.
                    string name = u.GetCorrectedUnitNameAndFactor(out siFactor);
                    if (!knownUnits.ContainsKey(name))
                    {
                        knownUnits.Add(name, u);
                    }
                }
            }

            // Alle Metrischen Einheiten in der Basis-Form mit SI-Praefixen eintragen
            foreach (PhysicalDimension d in PhysicalDimensions)
            {
                foreach (UnitDefinition u in d.Units)
                {
                    if (u.IsMetric)
                    {
                        PhysicalDimension.AddUnitSiPraefixVariants(knownUnits, u);
                    }
                }
            }
            // Alle Definierten Anzeigevarianten sammeln
            foreach (PhysicalDimension d in PhysicalDimensions)
            {
                foreach (UnitDefinition u in d.Units)
                {
                    foreach (UnitDisplayVariant variant in u.DisplayVariants)
                    {
                        if (!knownUnits.ContainsKey(variant.Name))
                        {
                            knownUnits.Add(variant.Name, u);
                        }
                    }
                }
            }
        }       

        /// <summary>
        /// Find Type and Subtype from unitStr.
        /// </summary>
        /// <param name="unitStr">Unit-Name</param>
        /// <param name="siFactor">SI-Factor. UnitStr = "<Praefix>" + unitStr * siFactor</param>
        /// <returns>uint Identifier = Type + SubType</returns>
        public uint FindUnitWithPraefix(ref string unitStr, out double siFactor)
        {            
            // 0xFFFF0000 is returned for an unknown name; a found unit returns its type in the
            // high 16 bits and its subtype in the low 16 bits, e.g. type 3 and subtype 5 give
            // 0x00030005.
            siFactor = 1; // (Default)
            // Unit bekannt, dann zurueckgeben
            if (knownUnits.ContainsKey(unitStr))
            {
                UnitDefinition u = knownUnits[unitStr];
                // A key equal to the unit's own name means no prefix or variant was used, so the
                // factor stays 1; otherwise the unit resolves the prefix or variant and rewrites
                // unitStr to the base name.
                if (u.Name.Equals(unitStr))
                {
                    return ((uint)u.Type << 16) + u.SubType;
                }
                else
                {
                    // Unit ist nicht die Basis-Unit, also weiter suchen
                    return u.FindIsoPraefixOrDisplayVariant(ref unitStr, out siFactor);
                }
            }            
            return 0xFFFF0000; // Unit unknown
        }        
        #endregion
    }
}
