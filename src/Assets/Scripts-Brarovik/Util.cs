/*
 * Static helpers used across the game: building a GUITexture object from a resource, a width-based
 * scale factor, a weighted random pick, converting time into 60 fps frames, appending to a log
 * file, setting a layer on a whole hierarchy, swapping a renderer texture, and creating a WebView
 * whose page can call back into C#.
 */
using System.IO;
using System.Text;
using UnityEngine;

public static class Util {
	public static GameObject getImage(float z, string name) {
		GameObject gameObject = new GameObject();
		gameObject.transform.position = new Vector3(0, 0, z);
		gameObject.transform.localScale = Vector3.zero;
		gameObject.AddComponent(typeof(GUITexture));
		gameObject.guiTexture.texture = (Texture2D)Resources.Load(name);
		gameObject.guiTexture.pixelInset = new Rect(10000, 10000, 128, 128);
		return gameObject;
	}

	/// <summary>
	/// Widths above 480 give 1; narrower screens scale down, for example 320 gives 320 / 480 ≈
	/// 0.667.
	/// </summary>
	public static float fixRate() {
		if (Screen.width > 480) {
			return 1f;
		}
		return Screen.width / 480f;
	}

	/// <summary>
	/// Weighted pick returning an index into data, or -1 if data is empty or every weight is zero.
	/// </summary>
	public static int dice(int[] data) {
		int sum = 0;
		int i;
		for (i = 0; i < data.Length; i++) {
			sum += data[i];
		}
		// For example, weights {1, 3} sum to 4; a roll of 0.5 gives target 2, and the running sums
		// 1 then 4 first exceed it at index 1.
		int target = (int)(Random.Range(0, 1f) * sum);
		sum = 0;
		int index = -1;
		for (int j = 0; j < data.Length; j++) {
			sum += data[j];
			if (sum > target) {
				index = j;
				break;
			}
		}
		return index;
	}

	/// <summary>
	/// Gives elapsed time as a count of 60 fps frames: a delta of 1/30 s returns 2.
	/// </summary>
	public static float GetFrameRate(float delta) {
		float flame = (float)(1.0 / 60);
		return delta / flame;
	}

	public static void logger(string line) {
		if (!Property.logging) {
			return;
		}
		// Does nothing unless Property.logging is set; each call opens Property.logfile in append
		// mode, writes one UTF-16 line and closes it.
		Encoding enc = Encoding.GetEncoding("UTF-16");
		StreamWriter sw = new StreamWriter(Property.logfile, true, enc);
		sw.WriteLine(line);
		sw.Close();
	}

	public static void changeLayer(GameObject gameObject, int newLayer) {
		if(null == gameObject) {
			return; }

		gameObject.layer = newLayer;

		// Recurses depth-first, so every descendant, not only the direct children, gets newLayer.
		foreach(Transform childTransform in gameObject.transform) {
			if(null == childTransform) {
				continue;
			}

			changeLayer(childTransform.gameObject, newLayer);
		}
	}

	public static void changeTexture(GameObject gameObject, string texturePath) {
		Texture2D newTexture = (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
		// If the resource is missing, the current texture is kept; the object must have a
		// Renderer.
		if(newTexture != null) {
			gameObject.GetComponent<Renderer>().material.mainTexture = newTexture;
		}
	}

	/// <summary>
	/// WebView生成関数
	/// </summary>
	/// <returns>
	/// 失敗したらnullが返る
	/// </returns>
	/// <param name='url'>
	/// 最初にURLに飛ばす先のURL
	/// </param>
	/// <param name='callback'>
	/// WebViewからUnityの関数(CS)を呼ぶ時に、ここにハンドラを渡しておく
	/// </param>
	/// <param name='visible'>
	/// 可視状態の初期値
	/// </param>
	public static WebViewObject CreateWebView(string url, System.Action<string> callback, bool visible = false) {

		WebViewObject webView = new GameObject("WebView").AddComponent<WebViewObject>();
		if (webView == null) {
			return null;
		}

		// The callback is registered before the URL loads, so messages from the first page reach
		// it.
		webView.Init(callback);
		webView.LoadURL(url);
		webView.SetVisibility(visible);
		
		// WebView上から Unity(c#側)の関数呼び出し設定
		// Unity(c#側)からWebViewのJavaScriptの関数を呼ぶ時は
		// WebView.EvaluateJS() に渡す文字列に定義する事。
		switch (Application.platform) {
		case RuntimePlatform.Android:
			// On Android, iPhone and the macOS editor this defines window.Unity.call, which passes
			// a message by briefly adding an iframe whose src is "unity:" plus the message. Other
			// platforms skip it.
			webView.EvaluateJS(
				@"window.addEventListener('load', function() {" +
				@"	window.Unity = {" +
				@"		call:function(msg) {" +
				@"			var iframe = document.createElement('IFRAME');" +
				@"			iframe.setAttribute('src', 'unity:' + msg);" +
				@"			document.documentElement.appendChild(iframe);" +
				@"			iframe.parentNode.removeChild(iframe);" +
				@"			iframe = null;" +
				@"		}" +
				@"	}}, false);");
			break;
		case RuntimePlatform.IPhonePlayer:
			
			goto case RuntimePlatform.Android;
		case RuntimePlatform.OSXEditor:
			goto case RuntimePlatform.Android;
		}
		
		// Added on every platform; each click calls Unity.call('clicked'), which is defined only
		// where the switch above installed window.Unity.
		webView.EvaluateJS(
			@"window.addEventListener('load', function() {" +
			@"	window.addEventListener('click', function() {" +
			@"		Unity.call('clicked');" +
			@"	}, false);}, false);");
		
		return webView;
	}

}
