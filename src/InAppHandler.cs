using System;
using UnityEngine;

/// <summary>
/// Buys characters from the store. The answer raises InAppSuccess or InAppFailed, then both lose
/// their handlers, so each press's handlers answer its own purchase alone.
/// </summary>
public static class InAppHandler
{
	public static event Action InAppSuccess;
	public static event Action InAppFailed;

	public static void Purchase_Char()
	{
		Purchase("character");
	}

	public static void Purchase_Char1()
	{
		Purchase("character1");
	}

	public static void Purchase_Char2()
	{
		Purchase("character2");
	}

	public static void Purchase_Char3()
	{
		Purchase("character3");
	}

	private static void Purchase(string productId)
	{
		Billing.Store.Purchase(productId, OnStoreAnswer);
	}

	private static void OnStoreAnswer(string productId, bool paid)
	{
		Action handlers = paid ? InAppSuccess : InAppFailed;
		ClearHandlers();
		if (handlers != null)
		{
			handlers();
		}
	}

	private static void ClearHandlers()
	{
		InAppSuccess = null;
		InAppFailed = null;
	}
}
