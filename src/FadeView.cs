/*
 * Holds a singleton full-screen overlay whose material alpha is animated with iTween to fade the
 * view in or out. Hide moves it between CONTROLLER.HIDEPOS and SHOWPOS, using z -1.5 when shown.
 */
using UnityEngine;
using System;
using System.Collections;
[Serializable]
public class FadeView : MonoBehaviour {
	[NonSerializedAttribute]
	static public FadeView instance;
	public UIStateToggleBtn fade;
	protected void Awake(){
		instance = this;
		Hide (true);
		// Hide sets alpha to 0, but FadeOut then snaps it to 1 and tweens back to 0 over one
		// second, so each load starts with a fade from opaque.
		FadeOut (1);
		if (fade != null)
			fade.SetSize (2000, 2000);
	}
	public void FadeOut(float sec){
		Color clr = fade.gameObject.renderer.material.color;
		clr.a = 1;
		fade.gameObject.renderer.material.color = clr;
		Hashtable args = new Hashtable();
		args.Add("alpha",0);
		args.Add("time",sec);
		iTween.FadeTo(fade.gameObject, args);
	}
	public void FadeIn(float sec){
		Color clr = fade.gameObject.renderer.material.color;
		clr.a = 0;
		fade.gameObject.renderer.material.color = clr;
		Hashtable args = new Hashtable();
		args.Add("alpha",1);
		args.Add("time",sec);
		iTween.FadeTo(fade.gameObject, args);
	}
	public void Hide(bool hide) {
		if (hide) {
			transform.localPosition = CONTROLLER.HIDEPOS;
			Color co = fade.gameObject.renderer.material.color;
			co.a = 0;
			fade.gameObject.renderer.material.color = co;
		} else {
			transform.localPosition = CONTROLLER.SHOWPOS;
			Vector3 LocalPos = transform.localPosition;
			LocalPos.z = -1.5f;
			transform.localPosition = LocalPos;
		}
	}
}
