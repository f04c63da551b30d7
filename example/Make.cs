/*
 * Builds scene objects from code. Obj creates a named GameObject under an optional parent at a
 * local position, and the other helpers add components on top of it. Text and Button work
 * together: a labelled button gets a child text named "Label" that uses the one shared Font
 * material. Sprite, Material and Texture chain so that each sprite gets its own Diffuse material
 * with a blank texture. CallButton sends the tap through an InvokeMethod component, so the call
 * can carry string parameters.
 */
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Small helpers to put scene objects together: plain objects, texts, buttons, blank art.
	/// </summary>
	static class Make
	{
		static Material font;

		/// <summary>
		/// The font material that the texts share.
		/// </summary>
		public static Material Font
		{
			get
			{
				// Created on the first read at 512 by 512, then reused by every text that Text
				// makes. Unity's null check also treats a destroyed material as null, so a
				// destroyed one is rebuilt here.
				if (font == null) font = Material("Font", 512, 512);
				return font;
			}
		}

		public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			// With a null parent the object stays at the scene root, so x, y and z end up as world
			// coordinates.
			if (parent != null) go.transform.parent = parent;
			// Set after parenting so the position is relative to the new parent rather than kept
			// in world space.
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
		{
			return Obj(name, parent == null ? null : parent.transform, x, y, z);
		}

		public static T Add<T>(GameObject parent, string name, float x = 0, float y = 0, float z = 0) where T : Component
		{
			return Obj(name, parent, x, y, z).AddComponent<T>();
		}

		/// <summary>
		/// A text control; with a key, its text is looked up in the region's language.
		/// </summary>
		public static SpriteText Text(GameObject parent, string name, string text, string key = null, float x = 0, float y = 0)
		{
			GameObject go = Obj(name, parent, x, y);
			SpriteText spriteText = go.AddComponent<SpriteText>();
			spriteText.Text = text;
			spriteText.GetComponent<MeshRenderer>().sharedMaterial = Font;
			// LanguageText derives from LanguageFontAdjust, so every text gets the font
			// adjustment; only a keyed one also has its text set from the key.
			if (key != null)
				go.AddComponent<LanguageText>().textKey = key;
			else
				go.AddComponent<LanguageFontAdjust>();
			return spriteText;
		}

		/// <summary>
		/// A button with a collider and a label; a tap calls method on target.
		/// </summary>
		public static T Button<T>(GameObject parent, string name, MonoBehaviour target, string method, string label = null, float x = 0, float y = 0) where T : AutoSpriteControlBase
		{
			GameObject go = Obj(name, parent, x, y);
			T button = go.AddComponent<T>();
			// Every button gets the same fixed 120 by 40 size, and the collider on the next line
			// matches it so the tap area equals the drawn area.
			button.width = 120;
			button.height = 40;
			go.AddComponent<BoxCollider>().size = new Vector3(120, 40, 1);
			button.scriptWithMethodToInvoke = target;
			// A null method is stored as an empty string.
			button.methodToInvoke = method == null ? "" : method;
			if (label != null)
				button.spriteText = Text(go, "Label", label);
			return button;
		}

		public static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method, string label = null, float x = 0, float y = 0)
		{
			return Button<UIButton>(parent, name, target, method, label, x, y);
		}

		/// <summary>
		/// A button whose label is looked up by key (a LanguageButton).
		/// </summary>
		public static UIButton KeyButton(GameObject parent, string name, MonoBehaviour target, string method, string key, float x = 0, float y = 0)
		{
			// The label is an empty string, not null, so the child Label text is still created for
			// the LanguageButton added next.
			UIButton button = Button(parent, name, target, method, "", x, y);
			button.gameObject.AddComponent<LanguageButton>().textKey = key;
			return button;
		}

		/// <summary>
		/// A button that calls method on target with parameters, through InvokeMethod.
		/// </summary>
		public static UIButton CallButton(GameObject parent, string name, MonoBehaviour target, string method, string label, params string[] parameters)
		{
			// The button is built with no target and the method "Call", and then its target is
			// replaced by the InvokeMethod component. This button is always placed at the parent's
			// origin.
			UIButton button = Button(parent, name, null, "Call", label);
			InvokeMethod invoke = button.gameObject.AddComponent<InvokeMethod>();
			invoke.monoBehaviour = target;
			invoke.methodName = method;
			invoke.parameters = parameters;
			button.scriptWithMethodToInvoke = invoke;
			return button;
		}

		public static UIBtnLoadScene SceneButton(GameObject parent, string name, string scene, string label)
		{
			// A null method becomes the empty string inside Button, so the button names no method
			// and the scene is held in its own field.
			UIBtnLoadScene button = Button<UIBtnLoadScene>(parent, name, null, null, label);
			button.scene = scene;
			return button;
		}

		public static T Sprite<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component
		{
			return Sprite(parent, name, x, y).AddComponent<T>();
		}

		public static GameObject Sprite(GameObject parent, string name, float x = 0, float y = 0)
		{
			GameObject go = Obj(name, parent, x, y);
			// Each sprite gets a fresh 64 by 64 material named after the object, so sprites never
			// share art.
			go.AddComponent<MeshRenderer>().sharedMaterial = Material(name);
			return go;
		}

		/// <summary>
		/// Blank art: a material with a blank texture of the given size.
		/// </summary>
		public static Material Material(string name, int width = 64, int height = 64)
		{
			Material material = new Material(Shader.Find("Diffuse"));
			material.name = name;
			material.mainTexture = Texture(name, width, height);
			return material;
		}

		public static Texture2D Texture(string name, int width = 64, int height = 64)
		{
			Texture2D texture = new Texture2D(width, height);
			texture.name = name;
			return texture;
		}

		public static AudioSource Audio(GameObject go, string clip)
		{
			AudioSource source = go.AddComponent<AudioSource>();
			// The clip holds no sound data, only the name it is given.
			source.clip = new AudioClip();
			source.clip.name = clip;
			return source;
		}

		public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = center;
			box.size = size;
			box.isTrigger = trigger;
			return box;
		}

		public static GameObject Prefab(GameObject go)
		{
			return Engine.MakePrefab(go);
		}

		public static Camera Camera(string name, float x, float y, float z, string tag = "Untagged")
		{
			// The cast selects the Transform overload, because a bare null would match both Obj
			// overloads.
			GameObject go = Obj(name, (Transform) null, x, y, z);
			go.tag = tag;
			return go.AddComponent<Camera>();
		}
	}
}
