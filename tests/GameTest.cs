using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test plays on a fresh data folder, started from the menu as the player starts it.
public abstract class GameTest : IDisposable
{
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "hkc-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Fresh.Reset();
		// The common fresh start: the device online and the store unpaid.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Purchasing.UnityPurchasing.TestPays = false;
		Player.Start(Data);
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(Data, true);
	}
}
