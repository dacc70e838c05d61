// ----------------------------------------------------------------------
/// <summary>
/// 通信完了時の呼び出し
/// </summary>
// ----------------------------------------------------------------------
namespace Shop {

/// <summary>
/// Called by ShopNetAccessScript.ProcessNetAccess once the access has ended, with or without an
/// error; the request itself tells which.
/// </summary>
public delegate void Done();

}
