/*
 * Immutable record pairing a physical dimension name with its default unit name and whether that
 * unit is metric.
 */
namespace CALVETIX.Shared.Base
{
	internal struct StandardUnitDef
	{
		private readonly string name;
		private readonly string unitName;
		private readonly bool metric;
		public StandardUnitDef(string n, string u, bool m)
		{
			name = n;
			unitName = u;
			metric = m;
		}

		public string DimensionName { get { return name; } }
		public string DefaultUnitName { get { return unitName; } }
		public bool IsDefaultUnitMetric { get { return metric; } }
	}


}
