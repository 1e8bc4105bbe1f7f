/*
 * Wraps the bytes in a BinaryReader, asks the injected parser set to build an object of the
 * requested type, and casts the result to T.
 */
using System.IO;

namespace Framework.Common.Data
{
    public class BinaryDataConverterParser
    {
        private readonly IBinaryDataConverterGeneratedParsers _parsers;

        public BinaryDataConverterParser(IBinaryDataConverterGeneratedParsers parsers)
        {
            _parsers = parsers;
        }

        public T GetObject<T>(byte[] bytes)
        {
            using var reader = new BinaryReader(new MemoryStream(bytes));
            return (T)_parsers.Parse(typeof(T), reader);
        }
    }
}
