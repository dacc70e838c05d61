/// <summary>
/// Limits for address book size, recipients, and address and subject lengths.
/// </summary>
internal class MailCommonDefine
{
	public const int c_AddressBookEntryMax = 100;
	public const int c_AddressSendMax = 20;
	public const int c_AddressLengthMax = 12;
	public const int c_SubjectLengthMax = 25;
}
