// Stand-in for SponsorPay's plugin: there are never any video offers. RequestBrandEngageOffers is
// answered on the next frame with OnBrandEngageRequestResponseReceived(false), and no video ever
// plays, so OnBrandEngageResultReceived is never raised and nothing is rewarded.
using System;
using UnityEngine;

namespace SponsorPay
{
	public class SponsorPayPlugin
	{
		public event Action<bool> OnBrandEngageRequestResponseReceived;
		public event Action<string> OnBrandEngageRequestErrorReceived;
		public event Action<string> OnBrandEngageResultReceived;

		internal bool requestPending;

		public void RequestBrandEngageOffers(string currencyName, bool queryVCS)
		{
			requestPending = true;
		}

		internal void AnswerNoOffers()
		{
			requestPending = false;
			if (OnBrandEngageRequestResponseReceived != null)
				OnBrandEngageRequestResponseReceived(false);
		}
	}

	/// <summary>
	/// The hidden object that gives the plugin its frames.
	/// </summary>
	public class SponsorPayPluginMonoBehaviour : MonoBehaviour
	{
		static SponsorPayPlugin plugin;

		public static SponsorPayPlugin PluginInstance
		{
			get
			{
				if (plugin == null)
				{
					plugin = new SponsorPayPlugin();
					GameObject go = new GameObject("SponsorPayPluginMonoBehaviour");
					DontDestroyOnLoad(go);
					go.AddComponent<SponsorPayPluginMonoBehaviour>();
				}
				return plugin;
			}
		}

		void Update()
		{
			if (plugin.requestPending)
				plugin.AnswerNoOffers();
		}
	}
}
