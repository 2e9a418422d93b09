/*
 * Shows a Unity ad, but only when one is already ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ADS : MonoBehaviour
{
	public ADS() {}

	public void ShowAd()
	{
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}
}
