namespace CALVETIX.Acquisition.Model
{
    using CALVETIX.Shared.Types;

    /// <summary>
    /// A serialization factory for the acquisition layer.
    /// </summary>
    /// <remarks>
    /// It only creates enum instances.
    /// </remarks>
    public class Factory : IFactory
    {
        /// <summary>
        /// The namespace prefix of all acquisition types.
        /// </summary>
        private const string namespacePrefix = "CALVETIX.Acquisition.Model.";

        /// <summary>
        /// The factory backing store.
        /// </summary>
        private static Factory instance = new Factory();

        /// <summary>
        /// Disable default public constructor.
        /// </summary>
        private Factory()
        {
        }

        /// <summary>
        /// Gets the singleton instance of this class.
        /// </summary>
        /// <value>An instance of this class.</value>
        public static Factory Instance
        {
            // The instance is created once by the static initializer, so every caller shares the
            // same Factory.
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Create an instance of the requested object type.
        /// </summary>
        /// <param name="typePrefix">The prefix of the class, not implemented.</param>
        /// <param name="classIdentifier">Unique identifier of the class.</param>
        /// <returns>An instance of the requested class (an Enum instance).</returns>
        public ISerializable CreateObject(string typePrefix, string classIdentifier)
        {
            // This factory supports only enum lookup, so any request for an object instance always
            // fails.
            throw new System.Exception("Only enums instances can be returned.");
        }

        /// <summary>
        /// Retrieve an enumeration type by its type prefix and identifier.
        /// </summary>
        /// <param name="typePrefix">The prefix of the class, not implemented.</param>
        /// <param name="enumIdentifier">Unique identifier of the enum.</param>
        /// <returns>The requested enum type.</returns>
        public System.Type GetEnumType(string typePrefix, string enumIdentifier)
        {
            // typePrefix is ignored. The identifier is appended to the fixed namespace prefix and
            // resolved with throwOnError set to true. An unknown name therefore raises an
            // exception rather than returning null.
            System.Type type = System.Type.GetType(namespacePrefix + enumIdentifier, true);

            if (type.IsEnum)
            {
                return type;
            }

            // A type that resolves but is not an enum gives null instead of an exception, so
            // callers must handle both outcomes.
            return null;
        }
    }
}
