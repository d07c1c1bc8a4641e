/*
 * Bit flags for access; combining Readable and Writable (value 3) marks read-write.
 */
using System;

namespace Reflection
{
    [Flags]
    internal enum AccessFlags : int
    {
        Readable = 1,
        Writable = 2
    }
}
