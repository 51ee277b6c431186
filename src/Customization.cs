/*
 * Holds the skin list and reads it by index or counts over it; a hidden skin counts neither as
 * visible nor as unlocked.
 */
using UnityEngine;
using System;
using System.Linq;

public class Customization : MonoBehaviour {

	[Serializable]
	public class Skin {
		public Texture texture;
		public int[] attachments = new int[0];
		public bool visible = true;
		public bool unlocked;
	}

	public Skin[] skins = new Skin[0];

	public Texture GetTexture (int i) {
		return skins[i].texture;
	}

	public int[] GetAttachments (int i) {
		return skins[i].attachments;
	}

	public int GetNumSkinsUnlocked () {
		return skins.Count(s => s.visible && s.unlocked);
	}

	public int GetNumVisibleSkins () {
		return skins.Count(s => s.visible);
	}
}
