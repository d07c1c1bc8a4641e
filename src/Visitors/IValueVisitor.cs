/*
 * Visitor over parsed values: each method handles one value shape (list, string-keyed dictionary,
 * object node, string, signed or unsigned 64-bit integer, double) and returns an object.
 */
using System.Collections.Generic;

namespace Visitors
{
    internal interface IValueVisitor
    {
        object VisitList(List<object> list);

        object VisitDictionary(Dictionary<string, object> dictionary);

        object VisitObject(JsonObjectNode node);

        object VisitString(string value);

        object VisitInt64(long value);

        object VisitUInt64(ulong value);

        object VisitDouble(double value);
    }
}
