using System.Runtime.InteropServices;

namespace ExpertView
{
    /// <summary>
    /// The COM source (event) interface that ViewSample names in ComSourceInterfaces.
    /// </summary>
    [ComVisible(true)]
    [Guid("5B0F6E2A-8C41-4D7E-9A3B-2E6C1F0D7A94")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface UserControlEvents
    {
    }
}
