namespace CALVETIX.Shared.Base
{
    /// <summary>
    /// This struct can be used as container for additional engineering units which are not included in IPEmotion
    /// currently. Usage as follows:
    /// AdditionalUnitDef unit1 = new AdditionalUnitDef(...);
    ///  reference_To_DAQState.AdditionalUnits.Add(unit1);
    /// After applying to target library this units are treated natively by IPEmotion families.
    /// </summary>
    internal struct AdditionalUnitDef
    {
        /// <summary>
        /// Creates an instance.
        /// </summary>
        /// <param name="i">The ID of the new unit.</param>
        /// <param name="u">The name of the new unit.</param>
        /// <param name="m">The is metric flag of the unit.</param>
        /// <param name="f">The factor to convert raw to engineering value.</param>
        /// <param name="o">The offset for raw to engineering value conversion.</param>
        public AdditionalUnitDef(ushort i, string u, bool m, double f, double o)
        {
            // No argument is checked here. A null or empty name, a zero factor and a duplicate ID
            // are all stored as given.
            this.id = i;
            this.unitName = u;
            this.metric = m;
            this.factor = f;
            this.offset = o;
        }

        /// <summary>
        /// The ID of the new engineering unit.
        /// </summary>
        public ushort Id
        {
            get { return this.id; }
        }

        /// <summary>
        /// The default name of the unit.
        /// </summary>
        public string DefaultUnitName
        {
            // A default-constructed instance, which bypasses the constructor, returns null here,
            // with an ID of 0 and factor and offset of 0.
            get { return this.unitName; }
        }

        /// <summary>
        /// Indicates whether the unit is metric or not.
        /// </summary>
        public bool IsDefaultUnitMetric
        {
            get { return this.metric; }
        }

        /// <summary>
        /// The factor to convert to engineering value.
        /// </summary>
        public double Factor
        {
            // A factor of 0 maps every raw value to the same engineering value.
            get { return this.factor; }
        }

        /// <summary>
        /// The offset of the linear representation by which to convert engineering values.
        /// </summary>
        public double Offset
        {
            get { return this.offset; }
        }

        /// <summary>
        /// Fields are readonly, so a definition cannot change once built; a different unit needs a
        /// new instance. Because this is a struct, each assignment or list entry holds its own
        /// copy.
        /// </summary>
        private readonly ushort id;
        private readonly string unitName;
        private readonly bool metric;
        private readonly double factor;
        private readonly double offset;
    }
}
