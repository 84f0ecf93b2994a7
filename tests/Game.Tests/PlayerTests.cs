using System.IO;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static string Play(string lines)
	{
		EngineHost.Reset();
		var output = new StringWriter();
		UnityPlayer.Run(new StringReader(lines), output);
		return output.ToString();
	}

	// A new profile (10 gold) buys the Z350 for 10 gold in the cars shop; the garage lists it, and a
	// second start finds the same profile.
	[Fact]
	public void BuyingACarInTheCarsShopKeepsItAcrossAStart()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();

		string first = Play("Cancel\nCars shop\nZ350\nPurchase by | Gold\nCancel\nGarage...\nquit\n");

		Assert.Contains("[Button] Cars shop...", first);
		Assert.Contains("[TextArea] Gold: 0", first);
		Assert.Matches(@"\] Z350 \(\w+\) \| \( \w+,", first);
		Assert.DoesNotContain("? no button", first);

		// A new start reads the prefs file that quit saved.
		EngineHost.ReloadPrefs();
		string second = Play("quit\n");

		Assert.Contains("[TextArea] Gold: 0", second);
		Assert.DoesNotContain("[TextArea] Gold: 10", second);
	}
}
