// ----------------------------------------------------------------------
/// <summary>
/// アクセスクラスの基底
/// </summary>
// ----------------------------------------------------------------------
namespace Status {

/// <summary>
/// One request run through StatusNetAccessScript; the same as a shop request (see Shop.INetAccessRequest).
/// </summary>
public abstract class INetAccessRequest : Shop.INetAccessRequest
{
}

}
