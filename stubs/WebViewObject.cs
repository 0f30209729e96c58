// Stand-in for unity-webview's WebViewObject. Not rebuilt: it loads nothing from the network; it keeps and prints
// what it is told, and the host hands it a message as the page would send one (CallFromJS).
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour {
	public string url;
	public bool visibility;
	public Rect margins;
	public string script = string.Empty;
	private Action<string> mCallback;

	public void Init(Action<string> cb) {
		mCallback = cb;
	}

	public void LoadURL(string url) {
		this.url = url;
		Console.WriteLine("webview load: " + url);
	}

	public void SetVisibility(bool v) {
		visibility = v;
	}

	public void EvaluateJS(string js) {
		script += js;
	}

	public void SetMargins(int left, int top, int right, int bottom) {
		margins = new Rect(left, top, right, bottom);
	}

	public void CallFromJS(string message) {
		mCallback(message);
	}
}
