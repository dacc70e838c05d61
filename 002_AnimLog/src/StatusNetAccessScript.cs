/// <summary>
/// Sends one Status.INetAccessRequest at a time, as ShopNetAccessScript does for the shop's requests.
/// </summary>
public class StatusNetAccessScript : ShopNetAccessScript
{
}
