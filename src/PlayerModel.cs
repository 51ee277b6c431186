#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerModel : MonoBehaviour {
	
	public Player player;

	public Material defaultMat;
	public Material hoverMat;
	public Material swimMat;
	public MeshRenderer[] wheelMeshes;

	public GameObject[] attachedObjs;
	public Material[] attachmentMtls;

	public ParticleSystem[] groundFX;
	public ParticleSystem[] blasterFX;
	public ParticleSystem[] hoverFX;
	public SpriteRenderer[] hoverFlares;
	public ParticleSystem[] waterFX;
	public ParticleSystem[] waterFlapFX;

	Animator anims;
	MeshRenderer[] meshes;
	Material waterSkinInst;
	Material defaultSkinInst;

	int colorPropId;
	Color colorMultiply;
	Color oldColorMultiply;

	bcGame game;

	public struct MeshPiece {
		public Vector3 pos, rot;
		public Vector3 vel, spin;
		public Vector3 initLocalPos;
		public Quaternion initLocalRot;
		public Vector3 initLocalScale;
		public Transform transform;
		public Transform parent;
	}
	MeshPiece[] explosionPieces;

	LerpData tintAmount;

	void Awake () {
		List<MeshRenderer> meshesList = new List<MeshRenderer>(GetComponentsInChildren<MeshRenderer>());
		meshesList.RemoveAll( m => m.sharedMaterial != defaultMat );
		meshes = meshesList.ToArray();

		explosionPieces = new MeshPiece[meshes.Length];
		for (int i=0; i<meshes.Length; i++) {
			explosionPieces[i].initLocalPos = meshes[i].transform.localPosition;
			explosionPieces[i].initLocalRot = meshes[i].transform.localRotation;
			explosionPieces[i].initLocalScale = meshes[i].transform.localScale;
			explosionPieces[i].transform = meshes[i].transform;
			explosionPieces[i].parent = meshes[i].transform.parent;
		}

		anims = GetComponentInChildren<Animator>();
		game = bcGame.GetInstance();

		if (swimMat != null) {
			waterSkinInst = new Material(swimMat);
		}
		if (defaultMat != null) {
			defaultSkinInst = new Material(defaultMat);
		}
		attachmentMtls = new Material[attachedObjs.Length];
		for (int i=0; i<attachedObjs.Length; i++) {
			if (attachedObjs[i] == null) continue;
			Renderer rend = attachedObjs[i].GetComponent<Renderer>();
			if (rend) {
				attachmentMtls[i] = rend.sharedMaterial;
			} else {
				attachmentMtls[i] = null;
			}
		}

		colorPropId = Shader.PropertyToID("_Color");
	}

	void Update () {
		if (tintAmount.active) {
			Color colorToSet = Color.Lerp(oldColorMultiply, colorMultiply, tintAmount.GetValue());
			defaultSkinInst.SetColor(colorPropId, colorToSet);
			if (waterSkinInst != null) {
				waterSkinInst.SetColor(colorPropId, colorToSet);
			}
		}
	}

	public void ResetColor () {
		oldColorMultiply = Color.white;
		colorMultiply = Color.white;
		defaultSkinInst.SetColor(colorPropId, colorMultiply);
		if (waterSkinInst != null) {
			waterSkinInst.SetColor(colorPropId, colorMultiply);
		}
		tintAmount.SetValue(0f);
	}

	public void Show () {
		gameObject.SetActive(true);
		anims.enabled = true;

		ResetExplosion();
	}

	public void Hide () {
		gameObject.SetActive(false);
	}

	public void SetMaterial (Material newMat) {
		if (newMat) {
			if (meshes != null) {
				for (int i=0; i<meshes.Length; i++) {
					meshes[i].sharedMaterial = newMat;
				}
			}
		}
	}

	Material GetSkinMaterial () {
		defaultSkinInst.SetTexture("_MainTex", game.customization.GetTexture(game.options.skinIdx));
		return defaultSkinInst;
	}

	public void SetTexture (Texture newTex) {
		defaultSkinInst.SetTexture("_MainTex", newTex);
		SetMaterial(defaultSkinInst);
	}

	public void SetTintOverride (Color inColorMultiply, float blendTime = 0.25f) {
		oldColorMultiply = Color.Lerp(oldColorMultiply, colorMultiply, tintAmount.GetValue());
		colorMultiply = inColorMultiply;
		tintAmount.Start(0f, 1f, blendTime, 0f, false);
	}

	public void SetMaterialForMode (Player.ControlType newMode, bool inWater) {
		Material newMat = GetSkinMaterial();
		if (newMode == Player.ControlType.TAP_HOVER && hoverMat != null) {
			newMat = hoverMat;
		}
		if (inWater && waterSkinInst != null) {
			waterSkinInst.SetTexture("_MainTex", newMat.GetTexture("_MainTex"));
			newMat = waterSkinInst;
		}
		SetMaterial(newMat);
	}

	public void ShowAttachments (int[] attachments, Material overrideMaterial=null) {
		if (attachments != null) {
			for (int i=0; i<attachedObjs.Length; i++) {
				if (attachedObjs[i] != null) {
					attachedObjs[i].SetActive(false);
					Renderer rend = attachedObjs[i].GetComponent<Renderer>();
					if (rend) {
						rend.sharedMaterial = attachmentMtls[i];
					}
				}
			}
			for (int i=0; i<attachments.Length; i++) {
				int index = attachments[i];
				if (index >= 0 && index < attachedObjs.Length && attachedObjs[index] != null) {
					attachedObjs[index].SetActive(true);
					if (overrideMaterial) {
						Renderer rend = attachedObjs[index].GetComponent<Renderer>();
						if (rend) {
							rend.sharedMaterial = overrideMaterial;
						}
					}
				}
			}
		}
	}

	public	void ShowWheelMeshes (bool show) {
		if (wheelMeshes != null) {
			for (int i=0; i<wheelMeshes.Length; i++) {
				wheelMeshes[i].enabled = show;
			}
		}
	}

	public void ResetFX (bool startGround=true) {
		SetFXActive(hoverFX, ParticleParam.CLEAR);
		SetFXActive(blasterFX, ParticleParam.CLEAR);
		SetFXActive(waterFX, ParticleParam.CLEAR);
		SetFXActive(waterFlapFX, ParticleParam.CLEAR);
		SetFXActive(groundFX, ParticleParam.CLEAR);

		if (startGround) {
			SetFXActive(groundFX, ParticleParam.PLAY);
		}
	}

	public void SetFXActive (ParticleSystem[] fxList, ParticleParam param, bool loop=true) {
		for (int i=0; i<fxList.Length; i++) {
			fxList[i].Stop();
			if (param==ParticleParam.CLEAR) {
				fxList[i].Clear();
			} else if (param == ParticleParam.PLAY) {
				fxList[i].loop = loop;
				fxList[i].Play();
			}
		}
	}

	public void SwitchHover () {
		ShowWheelMeshes(false);
		SetFXActive(hoverFX, ParticleParam.PLAY);
		for (int i=0; i<hoverFlares.Length; i++) {
			hoverFlares[i].enabled = true;
		}
	}

	public void SwitchWheel () {
		ShowWheelMeshes(true);
		SetFXActive(hoverFX, ParticleParam.STOP);
		for (int i=0; i<hoverFlares.Length; i++) {
			hoverFlares[i].enabled = false;
		}
	}

	public void PlayEndBlast () {
		SetFXActive(hoverFX, ParticleParam.PLAY);
		SetFXActive(waterFX, ParticleParam.STOP);
		SetFXActive(groundFX, ParticleParam.STOP);

		player.PlayEndBlast();
	}

	public void Explode () {
		anims.enabled = false;

		SetFXActive(hoverFX, ParticleParam.CLEAR);
		SetFXActive(blasterFX, ParticleParam.STOP);
		SetFXActive(waterFX, ParticleParam.STOP);
		SetFXActive(groundFX, ParticleParam.STOP);

		for (int i=0; i<meshes.Length; i++) {
			MeshPiece piece = explosionPieces[i];
			piece.pos = meshes[i].transform.position;
			piece.rot = meshes[i].transform.eulerAngles;
			piece.vel.x = (piece.pos.x-transform.position.x)*UnityEngine.Random.Range(5f,15f) + UnityEngine.Random.Range(-5f,15f);
			piece.vel.y = (piece.pos.y-transform.position.y)*UnityEngine.Random.Range(5f,15f) + UnityEngine.Random.Range(0f,15f);
			piece.vel.z = UnityEngine.Random.Range(0,0);
			piece.spin.x = UnityEngine.Random.Range(-1000,1000);
			piece.spin.y = 0;
			explosionPieces[i] = piece;
			piece.transform.SetParent(null, true);
		}

		RunExplosion(1f/60f);
	}

	public void RunExplosion (float deltaTime) {
		for (int i=0; i<explosionPieces.Length; i++) {
			MeshPiece piece = explosionPieces[i];
			piece.pos += piece.vel*deltaTime;
			piece.rot += piece.spin*deltaTime;
			piece.vel.y -= 40f*deltaTime;
			piece.transform.position = piece.pos;
			piece.transform.rotation = Quaternion.Euler(piece.rot);
			explosionPieces[i] = piece;
		}
	}

	public void ResetExplosion () {
		for (int i=0; i<explosionPieces.Length; i++) {
			explosionPieces[i].transform.SetParent(explosionPieces[i].parent);
			explosionPieces[i].transform.localPosition = explosionPieces[i].initLocalPos;
			explosionPieces[i].transform.localRotation = explosionPieces[i].initLocalRot;
			explosionPieces[i].transform.localScale = explosionPieces[i].initLocalScale;
		}
	}

}
