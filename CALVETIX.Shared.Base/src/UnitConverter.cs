/*
 * Keeps a process-wide catalogue of physical dimensions and their units, built by merging built-in
 * standard and additional unit definitions with units read from an XML file. It also answers name,
 * tag and index lookups and formats values from that catalogue. The static constructor fills the
 * two built-in tables. Init then loads the file into the shared unitList and runs
 * ValidateStandardUnitList, so every built-in dimension and unit exists before the known-unit
 * caches are refreshed. AddUnits merges further files into the same list, AddUnit adds single user
 * units, and Save writes the list back out. Unit tags pack the dimension type in the upper 16 bits
 * and the sub type in the lower 16, with 0xFFFF0000 meaning not found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.Properties;

namespace CALVETIX.Shared.Base
{
	public static class UnitConverter
	{
		/// <summary>
		/// Root element name used by Init and AddUnits to find the data; Save writes the same name
		/// literally in its template, so both must change together.
		/// </summary>
		private const string NODE_NAME_CALVETIX_UNITS_FILE = "IPEUnitDefinitions";
		
		/// <summary>
		/// Null until Init or AddUnit creates it. Every dimension and unit query reads this one
		/// shared instance, and Init replaces it wholesale when the file has a root node.
		/// </summary>
		private static UnitList unitList;
		
		/// <summary>
		/// One base unit per dimension. It is always added with sub type 0, factor 1 and offset 0,
		/// so every other unit of the dimension converts to it. Its keys also decide which
		/// dimensions ValidateStandardUnitList guarantees.
		/// </summary>
		private static readonly Dictionary<PhysicalDimensionTypes, StandardUnitDef> standardUnits;
		/// <summary>
		/// Extra built-in units per dimension. Each Id becomes the unit's sub type and must be
		/// unique and non-zero within its dimension, because 0 is taken by the standard unit and
		/// validation matches units by sub type.
		/// </summary>
		private static readonly Dictionary<PhysicalDimensionTypes, List<AdditionalUnitDef>> additionalUnits;
		/// <summary>
		/// Set to true by Init and AddUnits whenever their file exists; nothing here sets it back
		/// to false.
		/// </summary>
		private static bool readingUserUnits;
		
		/// <summary>
		/// Runs before any static member is used, so both tables are full before Init validates
		/// against them; unitList itself stays null here.
		/// </summary>
		static UnitConverter()
		{
			standardUnits = new Dictionary<PhysicalDimensionTypes, StandardUnitDef>();
			additionalUnits = new Dictionary<PhysicalDimensionTypes, List<AdditionalUnitDef>>();
			InitDefaultUnitsLists();
		}
		
		public static void Init(string fileName)
		{
			// A missing file yields a fresh empty list, which ValidateStandardUnitList then fills
			// entirely from the built-in tables.
			if(File.Exists(fileName))
			{
				// The file is the one Save writes, which holds only user-defined units, so its
				// units are read as user-defined again.
				readingUserUnits = true;
				XmlDocument doc = new XmlDocument();
				// With no resolver, XmlDocument will not fetch external resources such as DTDs or
				// entities referenced by the file.
				doc.XmlResolver = null;
	            doc.Load(fileName);

	            XmlNode rootNode = doc.SelectSingleNode(NODE_NAME_CALVETIX_UNITS_FILE);
	            if (rootNode != null)
	            {
	            	// The list is only replaced when the root node exists; a file without it keeps
	            	// the previous list, or an empty one on first call, since ValidateStandardUnitList
	            	// needs a list to work on.
	            	unitList = new UnitList();
	            	unitList.ReadFromXML(rootNode, unitList);
	            }
	            else if (unitList == null)
	            {
	            	unitList = new UnitList();
	            }
			}
			else
			{
				unitList = new UnitList();
			}
            // Validation must come first so that the known-unit refresh also covers units and
            // dimensions it has just added.
            ValidateStandardUnitList();
			UpdateKnownUnits();
		}
		
		private static void InitDefaultUnitsLists()
		{
			// Standard Units
			standardUnits.Add(PhysicalDimensionTypes.Length, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_LENGTH, "m", true));
            standardUnits.Add(PhysicalDimensionTypes.Mass, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_MASS, "kg", true));
            standardUnits.Add(PhysicalDimensionTypes.Time, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_TIME, "s", true));
            standardUnits.Add(PhysicalDimensionTypes.Current, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_CURRENT, "A", true));
            // Temperature uses °C, not K, as its base, which is why the Kelvin and Fahrenheit
            // entries below need offsets.
            standardUnits.Add(PhysicalDimensionTypes.Temperature, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_TEMPERATURE, "°C", false));
            standardUnits.Add(PhysicalDimensionTypes.MolarAmount, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_MOLAR_AMOUNT, "mol", true));
            standardUnits.Add(PhysicalDimensionTypes.LuminousIntensity, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_LUMINOUS_INTENSITY, "cd", true));
            standardUnits.Add(PhysicalDimensionTypes.Voltage, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_VOLTAGE, "V", true));
            standardUnits.Add(PhysicalDimensionTypes.Resistance, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_RESISTANCE, "Ω", true));
            standardUnits.Add(PhysicalDimensionTypes.Frequency, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_FREQUENCY, "Hz", true));
			standardUnits.Add(PhysicalDimensionTypes.Force, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_FORCE, "N", true));
			standardUnits.Add(PhysicalDimensionTypes.Energy, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_ENERGY, "J", true));
			standardUnits.Add(PhysicalDimensionTypes.Power, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_POWER, "W", true));
			// Pressure is based on bar, not Pa, so the Pa entry below has factor 0.00001 (100000
			// Pa = 1 bar).
			standardUnits.Add(PhysicalDimensionTypes.Pressure, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_PRESSURE, "bar", true));
			standardUnits.Add(PhysicalDimensionTypes.Speed, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_SPEED, "m/s", true));
			standardUnits.Add(PhysicalDimensionTypes.Rpm, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_RPM, "rpm", false));
			standardUnits.Add(PhysicalDimensionTypes.MassFlowRate, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_MASS_FLOW_RATE, "kg/s", true));
			standardUnits.Add(PhysicalDimensionTypes.Angle, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_ANGLE, "rad", false));
			standardUnits.Add(PhysicalDimensionTypes.Strain, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_STRAIN, "µm/m", true));
			standardUnits.Add(PhysicalDimensionTypes.BaudeRate, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_BAUD_RATE, "Bd", true));
			standardUnits.Add(PhysicalDimensionTypes.Percent, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_PERCENT, "%", false));
			standardUnits.Add(PhysicalDimensionTypes.ByteSpace, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_BYTE_SPACE, "MB", false));
			standardUnits.Add(PhysicalDimensionTypes.Acceleration, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_ACCELERATION, "m/s²", true));
			standardUnits.Add(PhysicalDimensionTypes.Torque, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_TORQUE, "Nm", true));
			standardUnits.Add(PhysicalDimensionTypes.VolumetricFlowRate, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_VOLUMETRIC_FLOW_RATE, "m³/s", true));
			standardUnits.Add(PhysicalDimensionTypes.SpecificEnthalpy, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_SPECIFIC_ENTHALPY, "J/kg", true));
			standardUnits.Add(PhysicalDimensionTypes.EnergyFluxDensity, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_ENERGY_FLUX_DENSITY, "W/m²", true));
			standardUnits.Add(PhysicalDimensionTypes.BridgeDetuning, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_BRIDGE_DETUNING, "mV/V", true));
			standardUnits.Add(PhysicalDimensionTypes.Density, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_DENSITY, "kg/m³", true));
			standardUnits.Add(PhysicalDimensionTypes.RelativeHumidity, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_RELATIVE_HUMIDITY, "RH", false));
			standardUnits.Add(PhysicalDimensionTypes.FrameRate, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_FRAME_RATE, "fps", false));
			standardUnits.Add(PhysicalDimensionTypes.TransferRate, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_TRANSFER_RATE, "B/s", true));
			standardUnits.Add(PhysicalDimensionTypes.MolarConcentration, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_MOLAR_CONCENTRATION, "mole/m³", true));
			standardUnits.Add(PhysicalDimensionTypes.VolumetricConcentration, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_VOLUMETRIC_CONCENTRATION, "m³/m³", true));
			standardUnits.Add(PhysicalDimensionTypes.Area, new StandardUnitDef(Resources.PHYSICAL_DIMENSION_NAME_AREA, "m²", false));
			
			// Additional Default Units
			List<AdditionalUnitDef> unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "in", false, 0.0254, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "mi", false, 1609.344, 0));
			unitDefList.Add(new AdditionalUnitDef(3, "ft", false, 0.3048, 0));
			unitDefList.Add(new AdditionalUnitDef(4, "nmi", false, 1852, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Length, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "t", false, 1000, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "lb", false, 0.45359237, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Mass, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "min", false, 60, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "h", false, 3600, 0));
			unitDefList.Add(new AdditionalUnitDef(3, "d", false, 86400, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Time, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			// With standard = value × factor + offset, these pairs fit: 32 °F gives 32 × 0.5556 −
			// 17.78 = 0 °C, and 273.15 K gives 273.15 − 273.15 = 0 °C.
			unitDefList.Add(new AdditionalUnitDef(1, "°F", false, 0.5555555555555556, -17.77777777777778));
			unitDefList.Add(new AdditionalUnitDef(2, "K", false, 1, -273.15));
			unitDefList.Add(new AdditionalUnitDef(3, "°Ra", false, 0.5555555555555556, -273.15));
			additionalUnits.Add(PhysicalDimensionTypes.Temperature, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "/min", false, 1.0 / 60.0, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "/h", false, 1.0 / 3600.0, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Frequency, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "lbf", false, 4.4482216152605, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "kgf", false, 9.80665, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Force, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "Wh", true, 3600, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Energy, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "Pa", true, 0.00001, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "psi", false, 0.06894757293168362, 0));
			unitDefList.Add(new AdditionalUnitDef(3, "inHg", false, 0.03386389, 0));
			unitDefList.Add(new AdditionalUnitDef(4, "mmHg", false, 0.0013332238741500001, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Pressure, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "km/h", false, 0.27777777777777778, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "mph", false, 0.44704, 0));
			unitDefList.Add(new AdditionalUnitDef(3, "kn", false, 0.51444444444444445, 0));
			unitDefList.Add(new AdditionalUnitDef(4, "ft/min", false, 0.00508, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Speed, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "°", false, 0.017453292519943295, 0));
			// An arc minute is one sixtieth of the degree factor above, both in radians.
			unitDefList.Add(new AdditionalUnitDef(2, "'", false, 0.017453292519943295/60.0, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Angle, unitDefList);
 
			unitDefList = new List<AdditionalUnitDef>();
			// The standard unit here is %, so ‰ is 0.1 % and ppm is 0.0001 %.
			unitDefList.Add(new AdditionalUnitDef(1, "‰", false, 0.1, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "ppm", false, 0.0001, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Percent, unitDefList);
			
			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "G", false, 9.80665, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Acceleration, unitDefList);
			
			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "Nm/rad", true, 1, 0));
			// The factor is the reciprocal of 141.61193227806, the number of oz-in in one Nm.
			unitDefList.Add(new AdditionalUnitDef(2, "oz-in", true, 1.0 / 141.61193227806, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Torque, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "m³/h", false, 1.0 / 3600.0, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "l/min", false, 1.0 / 60000.0, 0));
			unitDefList.Add(new AdditionalUnitDef(3, "l/h", false, 1.0 / 3600000.0, 0));
			unitDefList.Add(new AdditionalUnitDef(4, "gpm", false, 6.30901964e-05, 0));
			additionalUnits.Add(PhysicalDimensionTypes.VolumetricFlowRate, unitDefList);
			
			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "fpm", false, 1.0/60.0, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "fph", false, 1.0/3600.0, 0));
			additionalUnits.Add(PhysicalDimensionTypes.FrameRate, unitDefList);
			
			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "B/min", true, 1.0/60.0, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "B/h", true, 1.0/3600.0, 0));
			additionalUnits.Add(PhysicalDimensionTypes.TransferRate, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "g/l", true, 1.0, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Density, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "mole/l", true, 1000.0, 0));
			additionalUnits.Add(PhysicalDimensionTypes.MolarConcentration, unitDefList);

			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "l/l", true, 1.0, 0));
			additionalUnits.Add(PhysicalDimensionTypes.VolumetricConcentration, unitDefList);
			
			unitDefList = new List<AdditionalUnitDef>();
			unitDefList.Add(new AdditionalUnitDef(1, "cm²", false, 0.0001, 0));
			unitDefList.Add(new AdditionalUnitDef(2, "mm²", false, 0.000001, 0));
			unitDefList.Add(new AdditionalUnitDef(3, "in²", false, 0.00064516, 0));
			unitDefList.Add(new AdditionalUnitDef(4, "ft²", false, 0.09290304, 0));
			additionalUnits.Add(PhysicalDimensionTypes.Area, unitDefList);
		}
		
		/// <summary>
		/// Builds a whole dimension for a built-in type that the loaded list lacks. The standard
		/// unit goes in first at index 0, then the additional units in table order. Types without a
		/// standard entry are ignored.
		/// </summary>
		private static void AddDimension(PhysicalDimensionTypes type)
		{
			if(!standardUnits.ContainsKey(type)) return;
			
			PhysicalDimension dimension = new PhysicalDimension(type, standardUnits[type].DimensionName);
			AddStandardUnit(dimension);
			unitList.PhysicalDimensions.Add(dimension);
			
			if(additionalUnits.ContainsKey(type))
			{
				foreach(AdditionalUnitDef unitDef in additionalUnits[type])
				{
					// The argument before the metric flag is the inverse flag, so built-in units
					// are never inverse; the same holds in AddStandardUnit and
					// ValidateStandardUnitList.
					UnitDefinition ud = new UnitDefinition(type, unitDef.Id, unitDef.Factor, unitDef.Offset, unitDef.DefaultUnitName, false, unitDef.IsDefaultUnitMetric);
					dimension.Units.Add(ud);
				}
			}
			
			// Refreshed here because this dimension is new; ValidateStandardUnitList does the same
			// for dimensions it repairs.
			dimension.UpdateKnownUnits();
		}
		
		/// <summary>
		/// Appends the identity unit (sub type 0, factor 1, offset 0). When validation repairs a
		/// loaded dimension it lands at the end of the list, not at index 0.
		/// </summary>
		private static void AddStandardUnit(PhysicalDimension physDim)
		{
			if(standardUnits.ContainsKey(physDim.Type))
			{
				UnitDefinition ud = new UnitDefinition(physDim.Type, 0, 1, 0, standardUnits[physDim.Type].DefaultUnitName, false, standardUnits[physDim.Type].IsDefaultUnitMetric);
				physDim.Units.Add(ud);
			}
		}
		
		/// <summary>
		/// For each built-in type, checks only the first dimension of that type in the list. It
		/// adds the standard unit and every additional unit whose sub type is missing, and builds
		/// the whole dimension when the type is absent. Units already present by sub type keep the
		/// file's name and factor. Dimensions with types outside the built-in table are left alone.
		/// </summary>
		private static void ValidateStandardUnitList()
		{
			List<PhysicalDimension> dimensions = unitList.PhysicalDimensions;
			
			foreach(PhysicalDimensionTypes type in standardUnits.Keys)
			{
				bool dimensionDataFound = false;
				for(int i = 0; i < dimensions.Count; i++)
				{
					PhysicalDimension dim = dimensions[i];
					if(dim.Type == type)
					{
						// Same list object as dim.Units, so a standard unit added just below is
						// also seen by the additional-unit search.
						List<UnitDefinition> unitDefs = dim.Units;
						bool foundDefaultDef = false;
						for(int j = 0; j < unitDefs.Count; j++)
						{
							if(unitDefs[j].SubType == 0)
							{
								foundDefaultDef = true;
								break;
							}
						}
						if(!foundDefaultDef)
						{
							AddStandardUnit(dim);
						}
						if(additionalUnits.ContainsKey(type))
						{
							foreach(AdditionalUnitDef unitDef in additionalUnits[type])
							{
								// Reused per additional unit: true once any loaded unit already
								// has that Id as its sub type.
								foundDefaultDef = false;
								
								for(int j = 0; j < unitDefs.Count; j++)
								{
									if(unitDefs[j].SubType == unitDef.Id)
									{
										foundDefaultDef = true;
										break;
									}
								}
								if(!foundDefaultDef)
								{
									UnitDefinition ud = new UnitDefinition(dim.Type, unitDef.Id, unitDef.Factor, unitDef.Offset, unitDef.DefaultUnitName, false, unitDef.IsDefaultUnitMetric);
									dim.Units.Add(ud);
								}
							}
						}
						dim.UpdateKnownUnits();
						
						dimensionDataFound = true;
						// Stops at the first match, so later dimensions of the same type are never
						// checked or repaired.
						break;
					}
				}
				if(!dimensionDataFound)
				{
					AddDimension(type);
				}
			}
		}
		
		/// <summary>
		/// Unlike Init, merges into the existing list instead of replacing it, so Init or AddUnit
		/// must have created unitList first. Neither validation nor a known-unit refresh runs here.
		/// </summary>
		public static void AddUnits(string fileName)
		{
            if (File.Exists(fileName))
            {
	               readingUserUnits = true;
	               XmlDocument doc = new XmlDocument();
	               doc.XmlResolver = null;
	               doc.Load(fileName);
	               XmlNode rootNode = doc.SelectSingleNode(NODE_NAME_CALVETIX_UNITS_FILE); 
	               if (rootNode != null)
	               {
                       unitList.ReadFromXML(rootNode, unitList);
	               }
            }
		}
		
		/// <summary>
		/// Serialises the whole current list under a fresh root with version="1", whatever it was
		/// loaded from. An existing file is opened with Truncate so longer old content cannot
		/// survive past the new end.
		/// </summary>
		public static void Save(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><IPEUnitDefinitions version=\"1\"></IPEUnitDefinitions>");
            XmlNode rootNode = doc.SelectSingleNode(NODE_NAME_CALVETIX_UNITS_FILE);
            unitList.WriteToXML(rootNode);

            FileInfo fi = new FileInfo(fileName);
            if (!fi.Exists)
            {
                doc.Save(fileName);
                return;
            }

			Stream s = fi.Open(FileMode.Truncate);
	   		doc.Save(s);
	   		s.Close();
		}
		
		/// <summary>
		/// Splits a packed tag: 0x00030002 becomes dimension 3 and sub type 2, then the typed
		/// overload does the work.
		/// </summary>
		public static UnitDefinition AddUnit(string unitName, uint unitType, double unitScalingFactor, double unitScalingOffset, bool inverse, bool metric)
		{
			PhysicalDimensionTypes dimType = (PhysicalDimensionTypes)(unitType >> 16);
			ushort subType = (ushort)(unitType & 0xFFFF);
			return AddUnit(unitName, dimType, subType, unitScalingFactor, unitScalingOffset, inverse, metric);
		}
		
		/// <summary>
		/// Returns null for an empty name, a factor of zero or less, or a unit the dimension
		/// already has (see UnitExists). Otherwise it returns the new unit, which is flagged as
		/// user-defined and added to the first dimension of that type.
		/// </summary>
		public static UnitDefinition AddUnit(string unitName, PhysicalDimensionTypes dimensionType, ushort subType, double unitScalingFactor, double unitScalingOffset, bool inverse, bool metric)
		{	
			if(unitName == string.Empty)
             	return null;
             if(unitScalingFactor <= 0)
                 return null;
			
			UnitDefinition unitDef = new UnitDefinition(dimensionType, subType, unitScalingFactor, unitScalingOffset, unitName, inverse, metric);
			unitDef.UserDefined = true;
             
             if(unitList == null)
             {
             	unitList = new UnitList();
             }
             
    		List<PhysicalDimension> dimensions = unitList.PhysicalDimensions;
    		bool dimExists = false;
    		
    		for(int i = 0; i < dimensions.Count; i++)
    		{
    			PhysicalDimension pd = dimensions[i];
    			if(pd.Type == dimensionType)
    			{
    				dimExists = true;
					if(!UnitExists(pd.Units, unitDef))
					{
						pd.Units.Add(unitDef);
						break;
					}
					else
					{
						// A duplicate is not added and the caller gets null; the loop also ends at
						// the first matching dimension either way.
						unitDef = null;
						break;
					}
    			}
    		}
    		
    		
    		if(!dimExists)
    		{
    			// This local shadows the static field; it only holds the new dimension's single
    			// unit. Such a dimension has no standard unit until ValidateStandardUnitList runs.
    			List<UnitDefinition> unitList = new List<UnitDefinition>();
    			unitList.Add(unitDef);
    			
    			PhysicalDimension newDimension = new PhysicalDimension(dimensionType, unitList);
    			dimensions.Add(newDimension);
    		}
    		
    		return unitDef;
		}
		
        /// <summary>
        /// Exact, case-sensitive comparison against each unit's Name; returns the first matching
        /// index, or -1.
        /// </summary>
        public static int FindUnit(List<UnitDefinition> inUnitList, string requestedUnitString)
        {
        	for(int i = 0; i < inUnitList.Count; i++)
        	{
        		if(requestedUnitString.Equals(inUnitList[i].Name))
        			return i;
        	}
        	
        	return -1;
        }
        
		/// <summary>
		/// The shared list's own lookup splits the prefix off a copy of the string and yields a
		/// packed tag plus the prefix factor. When inUnitList holds any unit of that dimension, the
		/// index returned is the sub type's position in the shared dimension list, not in
		/// inUnitList. Only then is the stripped name written back; otherwise unitStr stays as
		/// given.
		/// </summary>
		public static int FindUnitWithPraefix(List<UnitDefinition> inUnitList, ref string unitStr, out double siFactor)
        {
			siFactor = 1.0;
			if(unitStr == null || inUnitList == null || inUnitList.Count < 1)
				return -1;
			
			string unitStrWithoutPraefix = unitStr;
			uint foundUnit = unitList.FindUnitWithPraefix(ref unitStrWithoutPraefix, out siFactor);
			
			if(foundUnit != 0xFFFF0000)
			{
				PhysicalDimensionTypes foundUnitDimensionType = (PhysicalDimensionTypes)(foundUnit >> 16);
				ushort foundUnitId = (ushort)(foundUnit & 0xFFFF);
				
				// This loop only checks that inUnitList has some unit of the found dimension; the
				// inner search always uses the shared list, so the first such unit decides.
				foreach(UnitDefinition ud in inUnitList)
				{
					if(ud.Type == foundUnitDimensionType)
					{
						List<UnitDefinition> foundDimUnitList = unitList.Units(foundUnitDimensionType);
						if(foundDimUnitList != null)
						{
							for(int i = 0; i < foundDimUnitList.Count; i++)
							{
								if(foundDimUnitList[i].SubType == foundUnitId)
								{
									unitStr = unitStrWithoutPraefix;
									return i;
								}
							}
						}
					}
				}
			}
			
        	return -1;
        }
		
		/// <summary>
		/// Returns 0 with index -1 for an empty string, and 0xFFFF0000 when no list exists.
		/// Otherwise it returns whatever tag the shared lookup found, even when that sub type is
		/// not in the dimension (index -1). unitStr is passed straight through, so it holds
		/// whatever the lookup leaves in it.
		/// </summary>
		public static uint FindUnitWithPraefix(ref string unitStr, out double siFactor, out int unitIndex)
        {
			
			if(string.IsNullOrEmpty(unitStr))
			{
				unitIndex = -1;
				siFactor = 1.0;
				return 0;
			}

			if(unitList == null || unitList.PhysicalDimensions == null)
			{
				unitIndex = -1;
				siFactor = 1.0;
				return 0xFFFF0000;
			}
			
			uint foundUnit = unitList.FindUnitWithPraefix(ref unitStr, out siFactor);
			
			if(foundUnit != 0xFFFF0000)
			{
				PhysicalDimensionTypes foundUnitDimensionType = (PhysicalDimensionTypes)(foundUnit >> 16);
				ushort foundUnitId = (ushort)(foundUnit & 0xFFFF);
				
					
				foreach(PhysicalDimension pd in unitList.PhysicalDimensions)
				{
					if(pd.Type == foundUnitDimensionType)
					{
						for(int i = 0; i < pd.Units.Count; i++)
						{
							if(pd.Units[i].SubType == foundUnitId)
							{
								unitIndex = i;
						        return foundUnit;
							}
						}
					}
				}
			}			
			
			unitIndex = -1;
			return foundUnit;
        }

        #region reading units
        /// <summary>
        /// Does nothing before a list exists.
        /// </summary>
        public static void UpdateKnownUnits()
        {
        	if(unitList != null)
        		unitList.UpdateKnownUnits();
        }

        /// <summary>
        /// Counts a unit as already present when any entry has the same sub type or the same name
        /// (ordinal), or when its name resolves through the prefix lookup to a unit of a dimension
        /// the list contains. For example, a Length unit with sub type 1 clashes with the built-in
        /// "in".
        /// </summary>
        internal static bool UnitExists(List<UnitDefinition> testList, UnitDefinition unitDef)
        {
        	bool exists = false;

        	for (int i = 0; i < testList.Count; i++)
        	{
        		UnitDefinition ud = testList[i];
        		if(ud.SubType == unitDef.SubType)
        		{
        			exists = true;
        			break;
        		}
        		if(ud.Name.Equals(unitDef.Name, StringComparison.Ordinal))
        		{
        			exists = true;
        			break;
        		}
        	}
        	
        	if(!exists)
        	{
        		string refString = unitDef.Name;
        		double siFactor;
        		
        		if(FindUnitWithPraefix(testList, ref refString, out siFactor) >= 0)
        			exists = true;
        	}
        
        	return exists;
        }
        

		/// <summary>
		/// Null before the list exists; otherwise the shared list decides what an unknown type
		/// returns.
		/// </summary>
		public static List<UnitDefinition> Units(PhysicalDimensionTypes type)
		{
			if(unitList == null)
				return null;

			return unitList.Units(type);
		}
		
		/// <summary>
		/// Null before the list exists, which PhysicalDimensionType does not check before
		/// iterating.
		/// </summary>
		public static List<PhysicalDimension> PhysicalDimensions
		{
			get
			{
				if(unitList == null)
					return null;
				
				return unitList.PhysicalDimensions;
			}
		}
	
		/// <summary>
		/// Empty string for an unknown type or when no list exists.
		/// </summary>
		public static string PhysicalDimensionName(PhysicalDimensionTypes type)
		{
			PhysicalDimension pd = unitList != null ? unitList.Dimension(type) : null;
			if(pd != null)
				return pd.Name;
			else
				return string.Empty;
		}
		
		/// <summary>
		/// Returns NONE for a null or empty name and Undefined when no dimension's display name
		/// matches exactly. The comparison is case-sensitive.
		/// </summary>
		public static PhysicalDimensionTypes PhysicalDimensionType(string name)
		{
			if(string.IsNullOrEmpty(name))
				return PhysicalDimensionTypes.NONE;
			
			foreach(PhysicalDimension pd in PhysicalDimensions)
			{
				if(pd.Name == name)
				{
					return pd.Type;
				}
			}
			
			return PhysicalDimensionTypes.Undefined; ;
		}
		
		
		/// <summary>
		/// A new list on each call, flattened in dimension order; empty, not null, when no list
		/// exists.
		/// </summary>
		public static List<UnitDefinition> AllUnits()
		{
			List<UnitDefinition> resultList = new List<UnitDefinition>();
			
			if(unitList != null)
			{
				foreach(PhysicalDimension pd in unitList.PhysicalDimensions)
				{
					resultList.AddRange(pd.Units);
				}
			}
			
			return resultList;
		}
		
		/// <summary>
		/// The low 16 bits hold a sub type, which the overload matches against SubType rather than
		/// using as a list position.
		/// </summary>
		public static string UnitName(uint unitTag)
		{
			uint physicalDimensionTag = (unitTag & 0xFFFF0000) >> 16;
       		ushort unitIndex = (ushort)(unitTag & 0xFFFF);
       		return UnitName((PhysicalDimensionTypes)physicalDimensionTag, unitIndex);
		}

       	/// <summary>
       	/// Empty string when no list exists, the dimension is unknown, or no unit has that sub
       	/// type.
       	/// </summary>
       	public static string UnitName(PhysicalDimensionTypes unitType, ushort subType)
       	{
       		if(unitList != null)
       		{
	       		List<UnitDefinition> unitDefList = unitList.Units(unitType);
	       		
	       		if(unitDefList != null)
	       		{
		       		for(int i = 0; i < unitDefList.Count; i++)
		       		{
		       			if(unitDefList[i].SubType == subType)
		       				return unitDefList[i].Name;
		       		}
	       		}
       		}
       		
       		return string.Empty;
       	}
       	
       	/// <summary>
       	/// Returns 0 for an empty string and 0xFFFF0000 when the name cannot be resolved. After a
       	/// successful prefix lookup it searches all dimensions for an exact match on the stripped
       	/// name, and the first match wins; the prefix factor is dropped. Dimension 3, sub type 2
       	/// gives 0x00030002.
       	/// </summary>
       	public static uint UnitTag(string unitString)
       	{
       		if(string.IsNullOrEmpty(unitString))
       			return 0u << 16;

       		double siFactor;
			if(FindUnitWithPraefix(AllUnits(), ref unitString, out siFactor) < 0)
				return 65535u << 16;			
       		
       		for(int i = 0; i < unitList.PhysicalDimensions.Count; i++)
       		{
       			PhysicalDimension pd = unitList.PhysicalDimensions[i];
       			for(int j = 0; j < pd.Units.Count; j++)
       			{
       				UnitDefinition ud = pd.Units[j];
       				if(ud.Name.Equals(unitString))
       				{
       					// The cast through ushort keeps the dimension within the upper 16 bits
       					// before the sub type is added.
       					return (((uint)(ushort)pd.Type) << 16) + ud.SubType;
       				}
       			}
       		}
       		
       		return 65535u << 16;
       	}         	
       	
		/// <summary>
		/// Builds the value in the standard unit (sub type 0), then switches its tag to the user's
		/// chosen unit for the dimension. If the display factor differs, it converts and formats
		/// with the zero, negative or positive formats, the unit string being format argument 1.
		/// Requires the list to exist.
		/// </summary>
		public static string PhysicalValueToString(double numericValue, PhysicalDimensionTypes unitType)
		{
       		ushort subType = unitList.UserUnit(unitType);
       		
			ValueWithUnit value = new ValueWithUnit(numericValue, unitType, 0);
			value.Unit = ((uint)(ushort)unitType << 16) + subType;
			
			if(value.DisplayUnitFactor != value.Factor)
			{
				string unitString = value.UnitString;
				double convertedValue = value.ValueAs(unitType, subType);
				
				if(convertedValue == 0.0)
					return string.Format(value.ZeroDisplayFormat, convertedValue) + string.Format(value.ZeroUnitDisplayFormat, null, unitString);
				
				if(convertedValue < 0.0)
					return string.Format(value.NegativeDisplayFormat, convertedValue) + string.Format(value.NegativeUnitDisplayFormat, null, unitString);
				
				return string.Format(value.PositiveDisplayFormat, convertedValue) + string.Format(value.PositiveUnitDisplayFormat, null, unitString);
			}
			
			return value.ToString();
		}
	
		/// <summary>
		/// Same unit selection as PhysicalValueToString, but leaves all formatting to
		/// ValueWithUnit.ToString. Also requires the list to exist.
		/// </summary>
		public static string PhysicalValueToDisplayString(double numericValue, PhysicalDimensionTypes unitType)
		{
       		ushort subType = unitList.UserUnit(unitType);			
			ValueWithUnit value = new ValueWithUnit(numericValue, unitType, 0);
			value.Unit = ((uint)(ushort)unitType << 16) + subType;
			return value.ToString();
		}
		
		/// <summary>
		/// Parsing and any unit conversion happen entirely in the ValueWithUnit constructor; only
		/// its Value is returned.
		/// </summary>
		public static double ScanUnitString(string text, PhysicalDimensionTypes unitType)
		{
			ValueWithUnit value = new ValueWithUnit(text, unitType, 0);
        	return value.Value;
		}
		
	
		/// <summary>
		/// Falls back to sub type 0, the standard unit, when no list exists.
		/// </summary>
		public static ushort UserUnit(PhysicalDimensionTypes type)
		{
			if(unitList != null)
			{
				return unitList.UserUnit(type);
			}
			
			return 0;
		}
		
		/// <summary>
		/// Lets other types in this assembly see whether Init or AddUnits has found a unit file.
		/// </summary>
		internal static bool ReadingUserUnits
		{
			get
			{
				return readingUserUnits;
			}
		}
		
		#endregion reading units
	}
}
