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

	// Typed numbers reach buttons that share a text: the second "+200" pack opens its dialog, and the
	// third colour of the Tune tab (White, each colour's gold button reads "gold:2") is bought.
	[Fact]
	public void ATypedNumberClicksThatButtonAmongOnesOfTheSameText()
	{
		PlayerPrefs.DeleteAll();
		TestSetup.NewDevice();

		string output = Play("Cancel\n6\nCancel\nGarage...\nTune...\n8\nquit\n");

		Assert.Contains("6 [Button] +200", output);
		Assert.Contains("[TextArea] Purchase gold pack.. |   gold:200", output);
		Assert.Contains("8 [Button] gold:2", output);
		Assert.Contains("Color: White", output);
		Assert.Contains("[TextArea] Gold: 8", output);
		Assert.DoesNotContain("? no button", output);
	}
}
