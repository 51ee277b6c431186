using UnityEngine;
using System.Collections.Generic;
[ExecuteInEditMode]
public class PlayerRecorderRenderer : MonoBehaviour {
	public List<Vector2> pathPoints = new List<Vector2>();
	
	static Material lineMaterial;
	
	static PlayerRecorderRenderer _instance;
	public static PlayerRecorderRenderer instance {
		get {
			//find if exists in scene
			if (_instance == null) {
				// Lazy lookup; creating an object only sets _instance through that object's Awake.
				_instance = FindObjectOfType<PlayerRecorderRenderer>();
			}
			//create if doesn't exist in scene
			if (_instance == null) {
				CreateObject();
			}
			return _instance;
		}
	}

	void Awake () {
		//don't keep around
		if (_instance) {
			// Keeps a single renderer in the scene; later copies destroy their own object.
			if (_instance != this) {
				DestroyImmediate(gameObject);
				return;
			}
		} else {
			_instance = this;
		}
	}

	public static void CreateObject () {
		if (!Application.isEditor) return;
		GameObject go = new GameObject("PlayerRecording", typeof(PlayerRecorderRenderer));
		if (go) {
			// Kept out of builds and not editable in the inspector.
			go.hideFlags = HideFlags.NotEditable | HideFlags.DontSaveInBuild;
			go.transform.position = new Vector3(0.5f,-0.5f,0);
		}
	}

	static void CreateLineMaterial()
	{
		if( !lineMaterial )
		{
			// Unity has a built-in shader that is useful for drawing
			// simple colored things.
			Shader shader = Shader.Find( "Hidden/Internal-Colored" );
			lineMaterial = new Material( shader );
			// Hidden and not saved, so the shared material lives across scene loads.
			lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			// Turn backface culling off
			lineMaterial.SetInt( "_Cull", (int)UnityEngine.Rendering.CullMode.Off );
			// Turn off depth writes
			lineMaterial.SetInt( "_ZWrite", 0 );
		}
	}

	// will be called after all regular rendering is done
	void OnRenderObject () {
		if (!Application.isEditor) return;
		if (PlayerRecorder.instance == null) return;
		// During play only an active recording is drawn; in edit mode the stored pathPoints are
		// drawn whenever the recorder is armed.
		if (Application.isPlaying && !PlayerRecorder.instance.recording) return;
		if (!PlayerRecorder.instance.armed) return;
		List<Vector2> drawPath = Application.isPlaying ? PlayerRecorder.instance.tempPathPoints : pathPoints;
		if (drawPath.Count == 0) return;

		// Apply the line material
		CreateLineMaterial();
		lineMaterial.SetPass( 0 );

		GL.PushMatrix();
		// convert from local to world space
		GL.MultMatrix( transform.localToWorldMatrix );
		
		// start drawing lines
		GL.Begin( GL.LINES );
		GL.Color(Color.white);
		int sanity = 0;
		// Walks newest to oldest, down to the segment from point 1 to point 0.
		for (int i=drawPath.Count-1; i>0; i--) {
			GL.Vertex(drawPath[i]);
			GL.Vertex(drawPath[i-1]);
			// While playing, at most about 201 segments are drawn; in edit mode the whole stored
			// path is drawn.
			if (Application.isPlaying && sanity > 200) {
				break;
			}
			sanity++;
		}
		
		GL.End();
		
		GL.PopMatrix();
	}
}
