// Stand-in for Unity's assets and the components that show or play them (Resources, TextAsset, Texture2D, AudioClip,
// AudioSource, Renderer, GUITexture, Animation). Unity's renderer and audio are not rebuilt: assets are read from the
// Resources folder beside the program, and what would be drawn or heard is only kept.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class TextAsset : Object {
		public string text;
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class AudioClip : Object {
	}

	public static class Resources {
		private static Dictionary<string, Object> mLoaded = new Dictionary<string, Object>();

		public static Object Load(string path) {
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance) {
			Object asset;
			if (!mLoaded.TryGetValue(path, out asset)) {
				asset = read(path);
				mLoaded[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		private static Object read(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) {
				return null;
			}
			Object asset;
			switch (Path.GetExtension(files[0])) {
			case ".txt":
				asset = new TextAsset { text = File.ReadAllText(files[0]) };
				break;
			case ".png":
				asset = new Texture2D();
				break;
			case ".wav":
				asset = new AudioClip();
				break;
			default:
				return null;
			}
			asset.name = Path.GetFileName(path);
			return asset;
		}

		public static void UnloadUnusedAssets() {
			mLoaded.Clear();
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = clip != null;
		}

		public void PlayOneShot(AudioClip clip) {
		}
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		private Material mMaterial;

		public Material material {
			get {
				if (mMaterial == null) {
					mMaterial = new Material();
				}
				return mMaterial;
			}
		}
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
	}

	// A clip plays for a quarter of a second of frames; a looping one plays until another is played.
	public class Animation : Behaviour {
		private const float CLIP_LENGTH = 0.25f;
		public WrapMode wrapMode;
		private string mClip;
		private float mEndTime;

		public bool Play(string animation) {
			mClip = animation;
			mEndTime = Time.time + CLIP_LENGTH;
			return true;
		}

		public bool isPlaying {
			get { return mClip != null && (wrapMode == WrapMode.Loop || Time.time < mEndTime - 0.001f); }
		}

		public bool IsPlaying(string name) {
			return mClip == name && isPlaying;
		}
	}
}
