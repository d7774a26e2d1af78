// Stand-in for the namespaces that the client imports from SDKs and plug-ins but whose types it no
// longer calls: each holds one internal type so that the using directive finds the namespace.

// Facebook SDK
namespace facebookplugin { internal static class ImportedOnly { } }
namespace IFacebook { internal static class ImportedOnly { } }
namespace IFacebookSDKWrapper { internal static class ImportedOnly { } }
namespace MiniJSON { internal static class ImportedOnly { } }

// Google Play Games plug-in
namespace GooglePlayGames.BasicApi { internal static class ImportedOnly { } }

// Kakao SDK
namespace com.kakao { internal static class ImportedOnly { } }
namespace kakao.payment { internal static class ImportedOnly { } }

// publisher SDK (DraveLio3)
namespace DraveLio3.Billing { internal static class ImportedOnly { } }
namespace DraveLio3.Notification { internal static class ImportedOnly { } }
namespace DraveLio3.Util { internal static class ImportedOnly { } }

// GSF client libraries
namespace ITS.GSF { internal static class ImportedOnly { } }
namespace GSFConnector { internal static class ImportedOnly { } }
namespace GSFProtocol { internal static class ImportedOnly { } }
namespace GSFClient { internal static class ImportedOnly { } }
namespace GSFPacket { internal static class ImportedOnly { } }
namespace GSFU { internal static class ImportedOnly { } }
namespace GSFPacketLibSerializer { internal static class ImportedOnly { } }
namespace GSFConnector_Unity { internal static class ImportedOnly { } }
namespace GSFConnectorCS { internal static class ImportedOnly { } }
namespace ChatClient { internal static class ImportedOnly { } }
namespace ChatConnector { internal static class ImportedOnly { } }

// other plug-ins (HOTween, Anti-Cheat Toolkit, Sentry client, Arabic text support, OpenFeint, the app's Android package)
namespace Holoville.HOTween { internal static class ImportedOnly { } }
namespace CodeStage.AntiCheat.Detectors { internal static class ImportedOnly { } }
namespace Raven { internal static class ImportedOnly { } }
namespace ArabicSupport { internal static class ImportedOnly { } }
namespace OpenFeint { internal static class ImportedOnly { } }
namespace com.dortedor.chaguapp { internal static class ImportedOnly { } }
