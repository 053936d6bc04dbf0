/*
 * Pairs a name with a double coefficient; the name is fixed at construction, while the coefficient
 * can still be changed afterwards.
 */
namespace CALVETIX.Visual.Dialogs
{
    public class PolynomData
    {
        double coefficient;
        /// <summary>
        /// Starts empty, so an instance made with the parameterless constructor reports an empty
        /// Name rather than null.
        /// </summary>
        string name = string.Empty;

        public PolynomData()
        {
        }

        public PolynomData(string n, double c)
        {
            name = n;
            coefficient = c;
        }

        /// <summary>
        /// getter setter for coefficient
        /// </summary>
        public double Coefficient
        {
            get { return coefficient; }
            set { coefficient = value; }
        }
        /// <summary>
        /// getter setter for name
        /// </summary>
        public string Name
        {
            // Read-only, so only the two-argument constructor can set the name.
            get { return name; }
        }
    }
}
