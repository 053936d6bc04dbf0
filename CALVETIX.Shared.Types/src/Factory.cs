using System;

namespace CALVETIX.Shared.Types
{
    public class Factory : IFactory
    {
        const string namespacePrefix = "CALVETIX.Shared.Types.";

        private static Factory instance = new Factory();
        public static Factory Instance
        {
            get
            { 
                return instance; 
            }
        }

        /// <summary>
        /// Resolves a short name such as "Foo" as "CALVETIX.Shared.Types.Foo". A missing type
        /// throws, and a type that is not an enum yields null.
        /// </summary>
        public Type GetEnumType(string typePrefix, string enumIdentifier)
        {
            enumIdentifier = namespacePrefix + enumIdentifier;
            // Without an assembly-qualified name, only the calling assembly and mscorlib are
            // searched.
            Type type = Type.GetType(enumIdentifier, true);  // does trow execption when failing
            if (type.IsEnum)
                return type;
            else
                return null;
        }

        public ISerializable CreateObject(string typePrefix, string classIdentifier)
        {
            // does not provide creation of objects.
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
