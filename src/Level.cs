/*
 * Runs one level scene. Awake sizes the statistics buffer and finds the character and HUD, and
 * Start registers the level, wires the buttons and picks music. FixedUpdate first plays a ready
 * countdown, then releases the character and runs the timer. Each scene exit saves the level's
 * statistics into GalaxieControl once, then loads another scene, while other scripts add to the
 * buffer through raiseLevelStatistics.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class Level : MonoBehaviour { // Clase que lleva el control del nivel activo.

	public int level;
	
	private UnityEngine.UI.Button menu;
	private UnityEngine.UI.Button restart;
	private UnityEngine.UI.Text timer;
	private UnityEngine.UI.Image pointer;
	private UnityEngine.UI.Image pointerBase;
	private GameObject character;
	
	private float time;
	private float secondsShow;
	private float startTime;
	
	private Text readyText;
	
	/// <summary>
	/// Countdown value: FixedUpdate lowers it by two per second, so going from 4 to 1 takes 1.5
	/// seconds.
	/// </summary>
	private float ticksReady = 4;
	private bool ready;
	private bool saved;
	
	private float[] levelStatistics;
    
    void Awake() {
		
		levelStatistics = new float[GalaxieControl.galaxieControl.getTotalStatistics()];
		
		character = GameObject.FindGameObjectWithTag("Player");
        timer = GameObject.Find("LevelCanvas/Timer").GetComponent<Text>();
        readyText = GameObject.Find("LevelCanvas/Ready").GetComponent<Text>();
        
        menu = GameObject.Find("LevelCanvas/Menu").GetComponent<Button>();
        restart = GameObject.Find("LevelCanvas/Restart").GetComponent<Button>();
        
        // The pointer and its base are hidden when getShootingUI returns false.
        if(!GalaxieControl.galaxieControl.getShootingUI()) {
			
			pointer = GameObject.Find("LevelCanvas/Pointer").GetComponent<Image>();
			pointerBase = GameObject.Find("LevelCanvas/Base").GetComponent<Image>();
			
			pointer.enabled = false;
			pointerBase.enabled = false;
		}
        
    }
    
    void Start() {
		
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		
		GalaxieControl.galaxieControl.setCurrentLevel(level);
		
		menu.onClick.AddListener(() => { menuScene(); });
		restart.onClick.AddListener(() => { restartScene(); });
		
		// Level 20 gives track 3, level 12 gives 5 and level 7 gives 1.
		GalaxieControl.galaxieControl.ChangeMusic(level % 10 == 0 && level != 0? 3 : level > 10? 5 : 1);
		
	}
	
	void FixedUpdate() {
		
		if(!ready) {
			
			ticksReady -= Time.deltaTime*2;
    		readyText.text = Mathf.Floor(ticksReady).ToString();
			
			if(ticksReady <= 1) {
				
				readyUpdate();
				
			}
			
		} else {
			
			// Time counts from readyUpdate, so the countdown is excluded.
			time = Time.time - startTime;
			// For 75.5 seconds this shows 01:15.50.
			timer.text = string.Format ("{0:00}:{1:00.00}", (int)time / 60, time % 60);
			
		}
		
		if(Input.GetKey(KeyCode.M)) { // Para hacer test
			
			victoryScene();
			
		}
		
	}
	
	public void menuScene(){
		
		saveStatistics();
		
		GalaxieControl.galaxieControl.ChangeMusic(0);
		
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		
		// Returns to Menu when getLevel is 0, otherwise to Play.
		Application.LoadLevel(GalaxieControl.galaxieControl.getLevel() == 0 ? "Menu":"Play");
    }
    
    private void readyUpdate() {
		
		ready = true;
		startTime = Time.time;
		readyText.text = string.Empty;
		
		// Releases the character, whose movement multiplier is 0 until now.
		character.GetComponent<Character>().setMovementMultiplier(1);
		
	}
    
    public void victoryScene(){
		
		saveStatistics();
		
		GalaxieControl.galaxieControl.setTime(time);
		
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		
    	Application.LoadLevel("Victory");
    }
    
    public void defeatScene(){
		
		saveStatistics();
		
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		
		Application.LoadLevel("Defeat");
    }
    
    public void restartScene(){
		
		saveStatistics();
		
    	Application.LoadLevel(Application.loadedLevel);
    }
    
    private void saveStatistics() {
		
		// The saved flag stops a second exit in the same scene, such as defeat followed by menu,
		// from adding the statistics twice.
		if(saved)
			return;
		saved = true;
		
		levelStatistics[2] = time;
		// Distance is divided by 0.64 and truncated: 6.4 becomes 10.
		levelStatistics[8] = (int) (levelStatistics[8]/0.64f);
		
		for(int i = 0;i < GalaxieControl.galaxieControl.getTotalStatistics();i++) {
			
			GalaxieControl.galaxieControl.raiseStatisticsMember(i, levelStatistics[i]);
			
		}
		
		GalaxieControl.galaxieControl.Save();
		
	}
    
    public void raiseLevelStatistics(int member, float raise) {
		
		levelStatistics[member] += raise;
		
	}
}
