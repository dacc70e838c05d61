// Stand-in for the Noah ad/offerwall SDK's NoahHandlerInterface (the marker interface of the object that receives the SDK's callbacks).
namespace NoahUnity
{
	/// <summary>
	/// Implemented by the MonoBehaviour that the SDK sends its callback messages to
	/// (LormeniaNoahHandler). The stand-in SDK never sends any.
	/// </summary>
	public interface NoahHandlerInterface
	{
	}
}
