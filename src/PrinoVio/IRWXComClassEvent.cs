/*
 * COM dispatch event interface whose single callback, LoginOut, reports why the session ended as
 * an EnumerationOutCauses value.
 */
namespace PrinoVio
{
    using Enumeration;
    using System.Runtime.InteropServices;
    using APISdk.EnumData;
    using PrinoVio.Service;
    using APISdk.Model.UCenterOutput;

    [Guid("CDAD9BC5-1902-4908-A2FD-A5022AACF69A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRWXComClassEvent
    {
        void LoginOut(EnumerationOutCauses OutCode);
    }
}
