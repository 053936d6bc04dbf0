/*
 * Factory contract that builds ISerializable objects and resolves enum types from a type prefix
 * plus an identifier.
 */
using System;

namespace CALVETIX.Shared.Types {

    public interface IFactory {

        ISerializable CreateObject(string typePrefix, string classIdentifier);
        Type GetEnumType(string typePrefix, string enumIdentifier);
    }
}
