/*
 * Runs the in-flight HUD by switching which full-screen panel is active and by handling its
 * buttons. The Show methods deactivate the other panels, activate one and call its Setup
 * component, so one of those panels is visible at a time. Button handlers route through
 * InputManager.ActiveInputManager or load a scene through PlaySceneLevel, then log analytics
 * events built from Level and Master state. Awake stores the component in a static field that
 * GetInstance returns.
 */
using System;
using Dalleria;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUIManager : MonoBehaviour
{
	public GameObject Achievements;

	public GameObject DestroyedBy;

	public GameObject InGame;

	public GameObject Paused;

	public GameObject Start;

	public GameObject Gameover;

	public GameObject MessageBox;

	public DogFightPointsUpdater dfPointsUpdater;

	public ViewManagerMapInGame Map;

	public GUIMessage GUIMessage;

	public GUIMessageIntro GUIMessageIntro;

	public UIButton BtnMap;

	public UIButton BtnView;

	public GameObject MapButton;

	public GameObject DogFightInfo;

	private static GUIManager instance;

	/// <summary>
	/// Returns the component stored by the most recent Awake, or null if no GUIManager has woken
	/// yet.
	/// </summary>
	public static GUIManager GetInstance()
	{
		return instance;
	}

	private void Awake()
	{
		instance = this;
		// Dogfight levels show the points info in place of the map button; the level type is read
		// only here, so a later change is not reflected.
		bool isDogFight = Level.currentLevelType == eLevelType.DOGFIGHT;
		MapButton.SetActive(!isDogFight);
		DogFightInfo.SetActive(isDogFight);
	}

	public void ShowDestroyedBy()
	{
		// Every other panel is turned off before DestroyedBy is shown, and Setup runs only after
		// its object is activated; ShowAchievements and ShowGameover follow the same order.
		GUIMessage.Stop();
		Paused.SetActive(value: false);
		InGame.SetActive(value: false);
		Gameover.SetActive(value: false);
		Achievements.SetActive(value: false);
		MessageBox.SetActive(value: false);
		DestroyedBy.SetActive(value: true);
		DestroyedBy.GetComponent<MigDestroyedBy>().Setup();
	}

	public void ShowAchievements()
	{
		GUIMessage.Stop();
		Paused.SetActive(value: false);
		InGame.SetActive(value: false);
		Gameover.SetActive(value: false);
		DestroyedBy.SetActive(value: false);
		MessageBox.SetActive(value: false);
		Achievements.SetActive(value: true);
		Achievements.GetComponent<MigAchievements>().Setup();
	}

	public void ShowGameover()
	{
		GUIMessage.Stop();
		Paused.SetActive(value: false);
		InGame.SetActive(value: false);
		Achievements.SetActive(value: false);
		DestroyedBy.SetActive(value: false);
		MessageBox.SetActive(value: false);
		Gameover.SetActive(value: true);
		Gameover.GetComponent<MigEndMission>().Setup();
	}

	public void ShowMessageBox()
	{
		// A time scale of 0 freezes scaled time while the box is open; HideMessageBox always sets
		// 1, not any earlier value.
		Time.timeScale = 0f;
		MessageBox.SetActive(value: true);
	}

	public void HideMessageBox()
	{
		Time.timeScale = 1f;
		MessageBox.SetActive(value: false);
	}

	public void ShowInGame()
	{
		InGame.SetActive(value: true);
	}

	public void HideInGame()
	{
		InGame.SetActive(value: false);
	}

	public void ShowMap()
	{
		InGame.SetActive(value: false);
		Map.gameObject.SetActive(value: true);
		// InitView is called after the map object is activated, and ViewMaster.ActiveViewManager
		// points at the map until HideMap clears it to null.
		Map.InitView();
		ViewMaster.ActiveViewManager = Map.gameObject;
	}

	public void HideMap()
	{
		// MainMap is switched off on its own as well as the map object, so it starts hidden the
		// next time the map opens.
		Map.MainMap.SetActive(value: false);
		Map.gameObject.SetActive(value: false);
		InGame.SetActive(value: true);
		ViewMaster.ActiveViewManager = null;
	}

	public void SetPaused()
	{
		GUIMessage.Stop();
		InGame.SetActive(value: false);
		Paused.SetActive(value: true);
		Paused.GetComponent<MigPause>().TexBackground.alpha = 1f;
	}

	public void SetPausedMP()
	{
		GUIMessage.Stop();
		InGame.SetActive(value: false);
		Paused.SetActive(value: true);
		// SetPausedMP differs from SetPaused only in this half-transparent background, against 1
		// there.
		Paused.GetComponent<MigPause>().TexBackground.alpha = 0.5f;
	}

	public void SetStart()
	{
		InGame.SetActive(value: false);
		Paused.SetActive(value: false);
		Start.SetActive(value: true);
	}

	public void SetResumed()
	{
		InGame.SetActive(value: true);
		Paused.SetActive(value: false);
		Start.SetActive(value: false);
	}

	public void PauseClick()
	{
		// Toggles the pause state; only the resume path logs an analytics event.
		if (!Master.Paused)
		{
			InputManager.ActiveInputManager.SetPaused();
			return;
		}
		InputManager.ActiveInputManager.SetResumed();
		RAnalytics.DesignEvents("GAMEPAUSE", "Resume", Level.GetCurrentGALevelID() + "_Resume");
	}

	public void MapClick()
	{
		if (!Master.Paused)
		{
			InputManager.ActiveInputManager.ShowMap();
		}
	}

	public void ExitClick()
	{
		// Input is resumed before the active level's GameOver is called.
		InputManager.ActiveInputManager.SetResumed();
		Level.ActiveLevel.GameOver();
	}

	public void ViewClick()
	{
		if (!Master.Paused)
		{
			InputManager.ActiveInputManager.SetViewChanged();
		}
	}

	public void CalibrateClick()
	{
		InputManager.ActiveInputManager.SetCalibration();
		// PauseClick toggles, so calibrating while paused resumes the game and logs a Resume
		// event, and calibrating while running pauses it.
		PauseClick();
		RAnalytics.DesignEvents("GAMEPAUSE", "Calibrate", Level.GetCurrentGALevelID() + "_Calibrate");
	}

	public void HomeClick()
	{
		Master.InitAircrafts();
		Master.ActiveMenu = string.Empty;
		// LoadScene completes on the next frame, so the analytics below still read the current
		// level's Master and Level state.
		PlaySceneLevel("menu");
		if (Master.Paused)
		{
			RAnalytics.DesignEvents("GAMEPAUSE", "Exit", Level.GetCurrentGALevelID() + "_Exit");
		}
		if (Level.currentLevelType == eLevelType.TRAINING)
		{
			RAnalytics.DesignEvents("TRAINING", "ResultsMenu", Level.GetCurrentGALevelID() + "_Menu");
		}
		else if (Level.currentLevelType == eLevelType.DOGFIGHT)
		{
			RAnalytics.DesignEvents("DOGFIGHT", "ResultsMenu", Level.GetCurrentGALevelID() + "_Menu");
		}
		else
		{
			// Levels other than training and dogfight are logged under WORLDSUPREMACY, with Pay or
			// Free, Live or Build, and the scenario difficulty as the label prefix.
			string eventName = (Master.IsWorldSupremacyValid ? "Pay" : "Free");
			string venue = ((Level.currentLevelType == eLevelType.LIVE) ? "Live" : "Build");
			RAnalytics.DesignEvents("WORLDSUPREMACY", venue, eventName, "ResultsMenu", MngScenario.GetDifficultLevel(ref Master.CurrentMngScenario) + "_Menu");
		}
	}

	public void RestartClick()
	{
		// Time scale is reset because ShowMessageBox may have left it at 0, and the new scene
		// would otherwise start frozen.
		Time.timeScale = 1f;
		// Reloads the scene that is currently loaded.
		PlaySceneLevel(Application.loadedLevelName);
		if (Master.Paused)
		{
			RAnalytics.DesignEvents("GAMEPAUSE", "Restart", Level.GetCurrentGALevelID() + "_Restart");
		}
		if (Level.currentLevelType == eLevelType.TRAINING)
		{
			RAnalytics.DesignEvents("TRAINING", "ResultsRetry", Level.GetCurrentGALevelID() + "_Retry");
		}
		else if (Level.currentLevelType == eLevelType.DOGFIGHT)
		{
			RAnalytics.DesignEvents("DOGFIGHT", "ResultsRetry", Level.GetCurrentGALevelID() + "_Retry");
		}
		else
		{
			string eventName = (Master.IsWorldSupremacyValid ? "Pay" : "Free");
			string venue = ((Level.currentLevelType == eLevelType.LIVE) ? "Live" : "Build");
			RAnalytics.DesignEvents("WORLDSUPREMACY", venue, eventName, "ResultsRetry", MngScenario.GetDifficultLevel(ref Master.CurrentMngScenario) + "_Retry");
		}
	}

	public void NextClick()
	{
		// Mission01 to Mission04 each advance to the next number and reload level1; Mission00
		// returns to the home menu and Mission05 marks the missions info as viewed.
		if (Master.SelectedLevelName == "Mission00")
		{
			Master.ActiveMenu = "UIHome";
			PlaySceneLevel("menu");
		}
		else if (Master.SelectedLevelName == "Mission01")
		{
			Master.SelectedLevelName = "Mission02";
			Time.timeScale = 1f;
			PlaySceneLevel("level1");
		}
		else if (Master.SelectedLevelName == "Mission02")
		{
			Master.SelectedLevelName = "Mission03";
			Time.timeScale = 1f;
			PlaySceneLevel("level1");
		}
		else if (Master.SelectedLevelName == "Mission03")
		{
			Master.SelectedLevelName = "Mission04";
			Time.timeScale = 1f;
			PlaySceneLevel("level1");
		}
		else if (Master.SelectedLevelName == "Mission04")
		{
			Master.SelectedLevelName = "Mission05";
			Time.timeScale = 1f;
			PlaySceneLevel("level1");
		}
		else if (Master.SelectedLevelName == "Mission05")
		{
			PlayerPrefs.SetInt("InfoMissionsViewed", 1);
			Master.ActiveMenu = "UIMissions";
			PlaySceneLevel("menu");
		}
		else if (Master.SelectedLevelName.Contains("Mission"))
		{
			Level_Mission missionLevel = Level.ActiveLevel as Level_Mission;
			if (missionLevel != null)
			{
				if (missionLevel.UnlockLevel <= Master.TrainingLevelsNumber)
				{
					TextAsset textAsset = (TextAsset)Resources.Load($"Missions/Mission{missionLevel.UnlockLevel:00}");
					// If the resource is missing, or the active level is not a Level_Mission, no
					// scene is loaded and the current one stays.
					if (textAsset != null)
					{
						Master.SelectedLevelName = $"Mission{missionLevel.UnlockLevel:00}";
						Master.CurrentMngScenarioListIndex = 0;
						Master.CurrentMngScenarioList = MngBaseScenariosList.GetScenariosFromJson(textAsset.text);
						Master.ActiveMenu = "UIScenarioList";
						PlaySceneLevel("menu");
					}
				}
				else
				{
					Master.ActiveMenu = "UIMissions";
					PlaySceneLevel("menu");
				}
			}
		}
		else if (Master.SelectedLevelName == "Live")
		{
			Master.ActiveMenu = "UILive";
			PlaySceneLevel("menu");
		}
		// Training levels log the Next event whichever branch ran above.
		if (Level.currentLevelType == eLevelType.TRAINING)
		{
			RAnalytics.DesignEvents("TRAINING", "ResultsNext", Level.GetCurrentGALevelID() + "_Next");
		}
	}

	private void PlaySceneLevel(string Scene)
	{
		// The activity indicator is started before the scene load begins.
		MenuUtils.StartActivityIndicator();
		SceneManager.LoadScene(Scene);
	}
}
