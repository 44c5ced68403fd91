using System;
using UnityEngine;
using UnityEngine.UI;

public class InternetController : MonoBehaviour
{


	private string url;
	// Use this for initialization
	void Start ()
	{
		url = "http://games.example/games/insertUsers.php?UserName=player6";
		InternetConnectionStart ();
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Needs url set by Start first, because this only appends query parameters to it.
	/// </summary>
	void InternetConnectionStart ()
	{
		print ("connection to net....");
		// get device id
			url = url+ "&DeviceId=" + Uri.EscapeDataString (SystemInfo.deviceUniqueIdentifier);
			url = url + "&DeviceType=" + SystemInfo.deviceType;
		// get os
			url = url + "&OperatingSystem=" + Uri.EscapeDataString (SystemInfo.operatingSystem);
		
		print (url);
		// Constructing WWW sends the request; the reply is never awaited.
		WWW user = new WWW (url);
	}
}
