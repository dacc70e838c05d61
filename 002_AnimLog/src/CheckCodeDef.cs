/* チェックコード */
public class CheckCodeDef {
	/// <summary>
	/// These are static fields, not const, so they can change at run time. CHECK_CODE_FOR_UNITY
	/// matches BuildTime.LORMENIA_BUNDLE_VERSION.
	/// </summary>
	public static	string	CHECK_CODE_BEFORE		= "1.6.3.0";
	public static	string	CHECK_CODE_FOR_UNITY	= "1.6.4.0";
}
