using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Represents a class packing physical dimension and user unit set
    /// </summary>
    internal class DimensionDefaultUnit
    {
        #region Fields

        /// <summary>
        /// Packed physical dimension
        /// </summary>
        private readonly PhysicalDimension dimension;

        /// <summary>
        /// New speified user unit
        /// </summary>
        private ushort newUserUnit;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of DimensionDefaultUnit
        /// </summary>
        /// <param name="physDim">Physical dimension. <see cref="PhysicalDimension"/></param>
        public DimensionDefaultUnit(PhysicalDimension physDim)
        {
            this.dimension = physDim;
            // The pick starts as the dimension's current user unit, so Unit reports that unit
            // until a new name is set; the dimension itself is not changed here.
            this.newUserUnit = this.dimension.UserUnit;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the physical dimension
        /// </summary>
        public string Name => this.dimension.Name;

        /// <summary>
        /// The unit of the physical dimension set
        /// </summary>
        public string Unit
        {
            get
            {
                // The first unit whose SubType equals the pick wins; later duplicates are never
                // reached.
                for (ushort iUnitStep = 0; iUnitStep < this.dimension.Units.Count; iUnitStep++)
                {
                    if (this.dimension.Units[iUnitStep].SubType == newUserUnit)
                    {
                        return this.dimension.Units[iUnitStep].Name;
                    }
                }

                // Empty when no unit of the dimension has the picked SubType, including when Units
                // is empty.
                return string.Empty;
            }
            set
            {
                // The first unit whose name matches exactly, case-sensitive, is taken; an unknown
                // name leaves the pick unchanged rather than clearing it.
                for (ushort iUnitStep = 0; iUnitStep < this.dimension.Units.Count; iUnitStep++)
                {
                    // A unit with a null name would throw here before the comparison.
                    if (this.dimension.Units[iUnitStep].Name.Equals(value))
                    {
                        this.newUserUnit = this.dimension.Units[iUnitStep].SubType;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Packed physical dimension type
        /// </summary>
        public PhysicalDimensionTypes Type => this.dimension.Type;

        /// <summary>
        /// Packed physical dimension
        /// </summary>
        internal PhysicalDimension Dimension => this.dimension;

        /// <summary>
        /// Specified user unit
        /// </summary>
        internal ushort NewUserUnit => this.newUserUnit;

        #endregion
    }
}
