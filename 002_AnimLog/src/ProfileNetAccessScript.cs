/// <summary>
/// Sends one Profile.INetAccessRequest at a time, as ShopNetAccessScript does for the shop's requests.
/// </summary>
public class ProfileNetAccessScript : ShopNetAccessScript
{
}
