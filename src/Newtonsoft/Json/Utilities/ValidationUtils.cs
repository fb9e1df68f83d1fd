using System;

namespace Newtonsoft.Json.Utilities
{
    /// <summary>
    /// Argument check that BsonObjectId calls; the Json.NET package keeps its own copy internal.
    /// </summary>
    internal static class ValidationUtils
    {
        public static void ArgumentNotNull(object value, string parameterName)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
        }
    }
}
