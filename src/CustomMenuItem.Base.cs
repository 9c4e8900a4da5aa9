using UnityEngine;
using System.Collections.Generic;

public class CustomMenuItem : MonoBehaviour {
	public MenuOption m_menuOption;
	public LocalizedText textMesh;
	public int currentValue;
	public float pixelWidth;
	protected bool m_selected;
	protected float m_anchorX;
	protected Dictionary<Object, float> m_alphas;

	public virtual bool Selected {
		get {
			throw new System.NotImplementedException();
		}
		set {
			throw new System.NotImplementedException();
		}
	}

	public virtual void Awake() {
		throw new System.NotImplementedException();
	}

	public virtual void Initialize(MenuOption a_option) {
		throw new System.NotImplementedException();
	}

	public virtual void setValue(int newValue) {
		throw new System.NotImplementedException();
	}

	public void ValidateValue() {
		throw new System.NotImplementedException();
	}

	public void UpdateTextMesh(string a_text) {
		throw new System.NotImplementedException();
	}

	public void setApha(float a_alpha) {
		throw new System.NotImplementedException();
	}

	public virtual void Justify(float a_anchorX) {
		throw new System.NotImplementedException();
	}

	public virtual Vector3 LeftAnchor() {
		throw new System.NotImplementedException();
	}

	protected virtual void setWidth() {
		throw new System.NotImplementedException();
	}
}
