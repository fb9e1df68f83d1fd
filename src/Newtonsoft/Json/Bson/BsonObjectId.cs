/*
 * Wraps a BSON ObjectId as its raw bytes, rejecting a null array or any array not exactly 12 bytes
 * long.
 */
using System;

namespace Newtonsoft.Json.Bson
{
    public class BsonObjectId
    {
        public BsonObjectId(byte[] value)
        {
            Newtonsoft.Json.Utilities.ValidationUtils.ArgumentNotNull(value, "value");
            if (value.Length != 12)
            {
                throw new Exception("An ObjectId must be 12 bytes");
            }
            // Keeps the caller's array reference rather than a copy.
            this.Value = value;
        }

        public byte[] Value { get; private set; }
    }
}
