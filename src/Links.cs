/*
 * Button handlers that each open a fixed web address with the platform's default handler, such as
 * a browser or store page.
 */
using UnityEngine;

public class Links : MonoBehaviour 
{

	public void LinkToKogaGame()
	{
		// Each address is written into its method, so changing a target means editing that string.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.firstgame&hl=de");
	}

	public void LinkToBrariZo()
		{
		Application.OpenURL("http://studio.example/");
		}

	public void LinkToMusicBlackmoor()
	{
		Application.OpenURL("http://composer.example/services");
	}

	public void LinkToMusicOurMontain()
	{
		Application.OpenURL("http://musiclibrary.example/");
	}

	public void LinkToGooglePlay()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.secondgame");
	}

	public void LinkToSupperTeddy()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplepartner.partnergame&hl");
	}
}
