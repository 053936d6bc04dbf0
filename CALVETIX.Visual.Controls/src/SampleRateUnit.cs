/*
 * Describes an immutable sample-rate unit by name, scale factor and inversion flag, with equality
 * and hashing based on the name alone.
 */
namespace CALVETIX.Visual.Controls {
    public class SampleRateUnit {
        readonly bool invert;
        readonly string name = string.Empty;
        /// <summary>
        /// Stays 1.0 under the name-only constructor; invert likewise defaults to false.
        /// </summary>
        readonly double factor = 1.0;

        public SampleRateUnit(string unitName) {
            this.name = unitName;
        }

        public SampleRateUnit(string unitName, double scaleFactor) {
            this.name = unitName;
            this.factor = scaleFactor;
        }

        public SampleRateUnit(string unitName, double scaleFactor, bool invers) {
            this.name = unitName;
            this.factor = scaleFactor;
            invert = invers;
        }

        public string Name {
            get { return this.name; }
        }

        public double Factor {
            get { return factor; }
        }

        public bool IsInvers {
            get { return invert; }
        }

        public override bool Equals(object obj) {
            SampleRateUnit compare = obj as SampleRateUnit;
            if (compare == null)
                return false;

            // Ordinal comparison that ignores factor and inversion, so same-named units with
            // different scales compare equal.
            if (string.Equals(this.Name, compare.Name))
                return true;
            return false;
        }

        public override int GetHashCode() {
            // A null name hashes to 0, consistent with two null names comparing equal.
            return this.Name == null ? 0 : this.Name.GetHashCode();
        }
    }
}
