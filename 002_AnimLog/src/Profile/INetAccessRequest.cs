// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラスの基底
/// </summary>
// ----------------------------------------------------------------------
namespace Profile {

/// <summary>
/// One request run through ProfileNetAccessScript; the same as a shop request (see Shop.INetAccessRequest).
/// </summary>
public abstract class INetAccessRequest : Shop.INetAccessRequest
{
}

}
