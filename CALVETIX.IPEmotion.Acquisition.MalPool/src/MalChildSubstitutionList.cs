using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Class with PoolSubstitutions
    /// </summary>
    public class MalChildSubstitutionList : MalPoolObject
    {
        #region Constructor

        /// <summary>
        ///     Default constructor
        /// </summary>
        public MalChildSubstitutionList()
        {
        }

        #endregion
    }
}
