// Stand-in for EZ GUI's SpriteText and UIButton. Not rebuilt: a text keeps what it shows, a button keeps its colour and
// size, and a tap (Tap, which the host calls) invokes the button's method as EZ GUI does.
using UnityEngine;

public class SpriteText : MonoBehaviour {
	public string text = string.Empty;

	public string Text {
		get { return text; }
		set { text = value; }
	}
}

public class UIButton : MonoBehaviour {
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public Color Color;
	public float width;
	public float height;

	public void SetSize(float width, float height) {
		this.width = width;
		this.height = height;
	}

	public void Tap() {
		if (scriptWithMethodToInvoke != null) {
			scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
		}
	}
}
