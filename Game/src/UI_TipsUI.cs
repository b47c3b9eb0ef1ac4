/*
 * A single tip popup that hides itself on Awake. Each Show sets the message, calls the base Show
 * and replays the Cyvotor_TweenRuntime found on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TipsUI : Cyvotor_ComponentSingletonObject<UI_TipsUI>
{
		public Text text;
		private Cyvotor_TweenRuntime tween;

		// Use this for initialization
		public override void Awake ()
		{
				base.Awake ();
				tween = GetComponent<Cyvotor_TweenRuntime> ();
				Hide ();
		}

		public void Show (string textStr)
		{
				text.text = textStr;
				Show ();
		}

		public override void Show ()
		{
				base.Show ();
				tween.Play ();
		}
}
