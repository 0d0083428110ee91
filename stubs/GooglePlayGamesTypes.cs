// Stand-in declarations for Play Games types that src/GooglePlayGames and src/Com name and nothing
// holds. Nothing calls a member of them, so they have none.
namespace GooglePlayGames
{
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.OurUtils { }

namespace GooglePlayGames.Native.PInvoke { }

namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus { }
	public enum CommonStatusCodes { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch { }
	public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public interface ISavedGameMetadata { }
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
}
