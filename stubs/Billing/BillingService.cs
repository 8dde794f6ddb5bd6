// Stand-in for the store's payment service: answers unpaid, always; only test code may set PaidForTests.
namespace Billing
{
	public static class BillingService
	{
		public static bool PaidForTests;

		public static void Purchase(string productId, System.Action<bool> onResult)
		{
			UnityEngine.Debug.Log("Billing purchase " + productId + ": " + (PaidForTests ? "paid" : "unpaid"));
			onResult(PaidForTests);
		}
	}
}
