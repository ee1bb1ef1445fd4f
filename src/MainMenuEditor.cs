/*
 * Drives the main menu scene: on start it restores normal time, shows the main panel, starts the
 * menu sound when a Session exists, applies the saved sound setting and shows an ad. Update adds
 * 10000 gold on the T key, and Escape opens a quit prompt on the main panel or goes back one
 * window elsewhere.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;
using System.Collections.Generic;

public class MainMenuEditor : MonoBehaviour 
{
	public NGUIController ngui;
	
	public UIPanel mainPanel;
	public GameObject gridPanel;
	
	public UILabel lblGoldPoint;
	
	private bool backMenu;
	
	private void Start() 
	{
		Time.timeScale = 1;
		
		Util.SetIgnoreLayer();
		
		UIWindow.Show(mainPanel);
		
		if(Session.mInst)
		{
			Session.mInst.soundMenu.PlayDelayed(0.5f);
			
			Session.mInst.Play("sound-menu");
		}
		
		string sound = PlayerPrefs.GetString(Constants.SOUND_STATUS);
		// Sound is muted only when the saved status equals DISABLED.
		AudioListener.volume = Constants.DISABLED.Equals(sound)?0:1;
		
		AdUtil.ShowAd();
	}
	
	/// <summary>
	/// Counts the gold label up in steps of 50 while time is slowed almost to a stop. With a score
	/// of 120 the label shows 0, 50 and 100, then the exact 120 before the time scale is restored.
	/// </summary>
	private IEnumerator WaitAndCallback(float waitTime, int score) 
	{
		int currentScore = 0;
		float prevScale = Time.timeScale;
		int inc = 50;
		int totalIteration = score/inc;
		float iterationTime = 2e-05f/totalIteration;
		Debug.Log("Time.deltaTime:" + Time.deltaTime + ",totaliteratin:" + totalIteration + ",iterationtime:" + iterationTime);
		Time.timeScale = 0.00001f;
		while (currentScore<score) 
		{
			yield return new WaitForSeconds(0.000001f*Time.timeScale);
			lblGoldPoint.text = currentScore.ToString();
			
			currentScore+=inc;
		}
		
		lblGoldPoint.text = score.ToString();
		Time.timeScale = prevScale;
	}
	
	private void Update() 
	{
		if(Input.GetKeyDown(KeyCode.T))
		{
			int oldGolds = SaveUtil.GetGolds();
			int newGolds = oldGolds + 10000;
			SaveUtil.SetGolds(newGolds);
			
			Util.SetGoldLabels(newGolds.ToString());
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(UIWindow.current==mainPanel)
			{
				ngui.ShowPopupYesNo("back", Localization.Localize("Quit clicked"), "btnQuitYesClick", "btnShopNoClick");
			}
			else
			{
				UIWindow.GoBack();
			}
		}
	}
}
