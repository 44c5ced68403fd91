using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CachingLoad : MonoBehaviour {

	public string BundleURL;
	public string AssetName;
	public int version;

	// Use this for initialization
	void Start () {
		print ("....CachingLoad...");
		StartCoroutine (DownloadAndCache ());
	}


	IEnumerator DownloadAndCache (){
		// Wait for the Caching system to be ready
			while (!Caching.ready)
				yield return null;
			// The cache is used only when it holds this URL at this version; raising version
			// forces a fresh download.
			WWW www = WWW.LoadFromCacheOrDownload(BundleURL, version);
			yield return www;
			// On failure, stop before reading the bundle.
			if (!string.IsNullOrEmpty(www.error)) {
				Debug.Log(www.error);
				yield break;
			}

			// Load objects out of the bundle
			AssetBundle myLoadedAssetBundle = www.assetBundle;
		    UnityEngine.Object asset = myLoadedAssetBundle.mainAsset;
			// Free the bundle's and the download's memory; the loaded asset stays.
			myLoadedAssetBundle.Unload(false);
			www.Dispose();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
