/*
 * Builds an object of the given type from a binary stream.
 */
using System;
using System.IO;

namespace Framework.Common.Data
{
    public interface IBinaryDataConverterGeneratedParsers
    {
        object Parse(Type type, BinaryReader reader);
    }
}
