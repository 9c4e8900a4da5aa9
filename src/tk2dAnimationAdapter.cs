/*
 * Keeps public colour and scale fields in sync with a tk2d sprite or text mesh on the same object,
 * and runs in edit mode too. Start copies the component's current values into the fields. After
 * that the fields drive the component, and it is rebuilt only when something differs.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dAnimationAdapter : MonoBehaviour {

	private tk2dBaseSprite sprite;
	private tk2dTextMesh textMesh;

	public Color color = Color.white;
	public Color color2 = Color.white;
	public Vector3 scale = Vector3.one;

	void Start () {

		sprite = GetComponent<tk2dBaseSprite>();
		textMesh = GetComponent<tk2dTextMesh>();

		// If both a sprite and a text mesh exist, the text mesh values below overwrite the
		// sprite's.
		if(sprite != null){
			color = sprite.color;
			scale = sprite.scale;
		}

		if(textMesh != null){
			color = textMesh.color;
			color2 = textMesh.color2;
			scale = textMesh.scale;
		}
    }

	/// <summary>
	/// LateUpdate runs after Update and after Unity's animation update, so values written earlier
	/// in the frame show the same frame.
	/// </summary>
	void LateUpdate()
    {

		DoUpdate();
	}

	public void DoUpdate()
	{
		if(sprite != null){
			// Rebuilding only on a change avoids regenerating the mesh every frame.
			if(sprite.color != color || sprite.scale != scale){
				sprite.color = color;
				sprite.scale = scale;
				sprite.Build();
			}
		}

		if(textMesh != null){
			if(textMesh.color != color || textMesh.color2 != color2 || textMesh.scale != scale){
				// Only the changed properties are assigned, then one Commit applies them together.
				if(textMesh.color != color)			textMesh.color = color;
				if(textMesh.color2 != color2)		textMesh.color2 = color2;
				if(textMesh.scale != scale) 		textMesh.scale = scale;
				textMesh.Commit();
			}
		}	
	}
}
