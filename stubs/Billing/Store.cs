// Stand-in for the app store's billing service: answers on a later frame, unpaid unless a test says otherwise.
using System;
using UnityEngine;

namespace Billing
{
	public static class Store
	{
		static bool paid;

		static Store()
		{
			EngineHost.AddResetHook(() => paid = false);
		}

		public static void Purchase(string productId, Action<string, bool> onAnswer)
		{
			EngineHost.OnNextFrame(() => onAnswer(productId, paid));
		}

		public static void AnswerPaidForTest()
		{
			paid = true;
		}
	}
}
