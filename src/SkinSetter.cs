/*
 * Applies the saved skin's texture and attachments to a child PlayerModel at Start, then clears
 * its effects without replaying ground particles and switches it to the hover look.
 */
using UnityEngine;

public class SkinSetter : MonoBehaviour
{
	bcGame game;
	Material matInst;
	PlayerModel model;

	void Awake () {
		game = bcGame.GetInstance();

		model = GetComponentInChildren<PlayerModel>();
	}

	void Start () {
		SetSkinMaterial(game.options.skinIdx);
		
		// With no child PlayerModel, the skin lookups still run but nothing is applied.
		if (model) {
			model.ResetFX(false);
			model.SwitchHover();
		}
	}

	public void SetSkinMaterial (int skinIdx) {
		Texture newTex = game.customization.GetTexture(skinIdx);
		int[] attachments = game.customization.GetAttachments(skinIdx);

		//set for model
		if (model) {
			model.SetTexture(newTex);
			model.ShowAttachments(attachments);
		}
	}
}
