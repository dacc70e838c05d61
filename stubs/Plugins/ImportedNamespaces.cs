// Stand-in for outside libraries and shared server definitions whose namespaces some scripts import
// (`using X;`) without using any of their types: SimpleJSON, MiniJSON, Boomlagoon.JSON, the server's
// shared packet and data definitions, and namespaces of the game's other builds. Each namespace holds one
// empty marker so that the imports resolve; nothing calls them.
namespace SimpleJSON { internal static class Imported { } }
namespace MiniJSON { internal static class Imported { } }
namespace Boomlagoon.JSON { internal static class Imported { } }
namespace SMVC.View { internal static class Imported { } }
namespace ServerDataDefine { internal class CommanderData { } }
namespace ServerCommonPacket.Package { internal static class Imported { } }
namespace ServerCommonDLL { internal static class Imported { } }
namespace MagicaEnum { internal static class Imported { } }
namespace Modal { internal static class Imported { } }
namespace Utility { internal static class Imported { } }
namespace AnimLog.Order { internal static class Imported { } }
namespace AnimLog.Utility { internal static class Imported { } }
namespace AnimLog.Script.Argument { internal static class Imported { } }
namespace Mission { internal static class Imported { } }
namespace _COMMON_CONSTANT { internal static class Imported { } }
namespace MasterLiterature { internal static class Imported { } }
