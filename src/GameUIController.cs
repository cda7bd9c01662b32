/*
 * Drives the game's menu UI. It registers itself as a shared instance, offers two panel scale
 * animations (a legacy keyframe clip and a looping LeanTween pulse), and handles the quit dialog.
 * Confirming quit exits the app from the main menu; from gameplay, it clears the player-mode
 * flags, destroys the gameplay prefab, reopens the main menu and pops dialog objects off
 * StackManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUIController : MonoBehaviour
{

	public GameObject MainMenu;

	public static GameUIController instace;
	/// <summary>
	/// Only the first instance to wake becomes the shared reference.
	/// </summary>
	void Awake()
	{
		if (instace == null) 
		{
			instace = this;
		}
	}

	public void AnimationPopUpPanel(GameObject goAnim)
	{
		Animation anim = goAnim.GetComponent<Animation> ();
		AnimationCurve curveScaleDown;
		AnimationClip clip = new AnimationClip();

		clip.legacy = true;    
		//key,value (time,scale)
		//eg:- at 0 sec scale is 1, at 0.3sec scale will be 0.8 like that...
		Keyframe[] keys = new Keyframe[4]; 
		keys [0] = new Keyframe (0.0f, 1.0f);
		keys[1] = new Keyframe(0.3f, 0.8f);
		keys[2] = new Keyframe(0.4f, 0.9f);
		keys[3] = new Keyframe(0.5f, 1.0f);
		curveScaleDown = new AnimationCurve(keys);
		// The same curve drives x and y, so the panel shrinks to 0.8 by 0.3s, rebounds to 0.9,
		// then settles at 1.0 at 0.5s, leaving z untouched.
		clip.SetCurve("", typeof(Transform), "localScale.x", curveScaleDown);
		clip.SetCurve("", typeof(Transform), "localScale.y", curveScaleDown);
		anim.AddClip (clip, clip.name);
		anim.Play (clip.name);
	}

	public void UIRectScaleAnimations(RectTransform rectToAnimate)
	{
		float scaleSpeed = 0.2f;

		// The target adds 0.2 to each axis, so a scale of 1 grows to 1.2.
		Vector3 AnimateScale = new Vector3 (rectToAnimate.localScale.x + scaleSpeed, rectToAnimate.localScale.y + scaleSpeed, rectToAnimate.localScale.z + scaleSpeed);
		// A loop count of -1 repeats the 0.3s tween without end.
		LeanTween.scale (rectToAnimate, AnimateScale, 0.3f).setEase(LeanTweenType.easeInOutElastic).setLoopCount(-1);
	}

	

	public void YesQuitGame()
	{
		SoundsManager.instance.PlayUIButtonClickSound();
		if (MainMenu.activeSelf) {
			Application.Quit ();
		}
		else 
		{
			ScoreManager.instace.IsComputer = false;
			ScoreManager.instace.IsTwoPlayer = false;
			ScoreManager.instace.IsThreePlayer = false;
			ScoreManager.instace.IsFourPlayer = false;
			Destroy (MainScreen.instace.GamePlayPrefab);
			MainMenu.SetActive (true);
			StartCoroutine (SetOffQuitGame ("Yes"));
		}
	}

	public void NoContinueToGame()
	{
		SoundsManager.instance.PlayUIButtonClickSound();
		if (MainMenu.activeSelf) {
			
			StartCoroutine (SetOffQuitGame ("No"));
		}
		else  {
			StartCoroutine (SetOffQuitGame ("No"));
		}
	}

	IEnumerator SetOffQuitGame(string Status)
	{
		// "No" pops one stack entry, "Yes" pops two after showing an interstitial, and any other
		// string does nothing.
		if (Status == "No") 
		{
			yield return new WaitForSeconds	(0.0f);
			Destroy (StackManager.Instance.Pop ());
		}
		else if (Status == "Yes") 
		{
			AdmobManager.instance.ShowInterstitial();
			yield return new WaitForSeconds	(0.0f);
			Destroy (StackManager.Instance.Pop ());
			Destroy (StackManager.Instance.Pop ());
		}
	}
}
