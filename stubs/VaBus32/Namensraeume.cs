// Stand-in: the driver's other namespaces, which the program imports but takes no type from.
namespace VABUS32Lib
{
    internal static class Platzhalter { }
}

namespace VABUS32Lib.Status
{
    internal static class Platzhalter { }
}

namespace VABUS32Lib.Enums
{
    internal static class Platzhalter { }
}

namespace AxVABUS32
{
    internal static class Platzhalter { }
}
