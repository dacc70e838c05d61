// Stand-in for the app store's billing (the in-app purchase plug-in that the IAPSetup scene sets up): there is no
// store here, so every purchase answers unpaid; only a test's own call (AnswerPaid) makes it answer paid.
using System;

public static class IAPStore
{
	static bool s_paid;

	/// <summary>For a test only: whether the purchases asked from now on answer paid.</summary>
	public static void AnswerPaid(bool paid)
	{
		s_paid = paid;
	}

	/// <summary>Asks the store to buy a product; the answer (paid or not) comes at once.</summary>
	public static void Purchase(string productId, Action<bool> answer)
	{
		answer(s_paid);
	}
}
