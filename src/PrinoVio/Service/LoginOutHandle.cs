/*
 * Delegate matching LoginOut's signature, carrying the cause code for the session end.
 */
namespace PrinoVio.Service
{
    using PrinoVio.Enumeration;
    using APISdk.Model.UCenterOutput;

    public delegate void LoginOutHandle(EnumerationOutCauses OutCode);
}
