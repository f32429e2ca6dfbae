/*
 * Draws the title screen with immediate-mode GUI and switches between four screens through the
 * screen field: 0 main menu, 1 options, 2 Hall of Fame, 3 help. Start loads the stored settings
 * and repairs the record strings before the first OnGUI. OnGUI then redraws every frame, and most
 * rectangles are multiplied by guiScale, so changing it moves the whole layout at once. Choices
 * are kept in PlayerPrefs keys such as load, guiScale, invertY and help, written by the buttons
 * here.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public Texture logo;
	public Texture[] images;
	public GUIStyle[] buttons;
	public float guiScale = 0.75f;
	public GUIStyle textStyle;
	public GUISkin guiSkin;
	public Texture[] help;
	private int screen = 0;
	/// <summary>
	/// The resolutions the display reports; r indexes them on the options screen and picks the one
	/// APPLY uses.
	/// </summary>
	private Resolution[] res;
	private int r;
	
	private bool toggle;
	private bool fs;
	private bool invertY;
	
	private float switchTime;
	/// <summary>
	/// Blink state for the help button, flipped by OnGUI each time switchTime passes.
	/// </summary>
	private bool colorBool;

	public virtual void  Start (){
	// Reset Hall of Fame records when missing or with fewer than the six fields the Hall of Fame
	// screen reads.
	if( PlayerPrefs.GetString("HoFBest") == "" || PlayerPrefs.GetString("HoFBest").Split(new char[]{','}).Length < 6 ||
	PlayerPrefs.GetString("HoFLast").Split(new char[]{'_'}).Length < 6){
			PlayerPrefs.SetString("HoFBest", "date,0,0,0,0,0");
			PlayerPrefs.SetString("HoFLast", "date_0_0_0_0_0");
		}
	// GetFloat returns 0 for an unset key, so 0 means no saved scale, and the 0.75 default is
	// stored before it is read back.
	if( PlayerPrefs.GetFloat("guiScale") == 0 )	PlayerPrefs.SetFloat("guiScale", 0.75f);
		guiScale = PlayerPrefs.GetFloat("guiScale");
		res = Screen.resolutions;
		r = 0;
		// Base button font is 24 scaled by guiScale; at 0.75 that gives 18.
		buttons[0].fontSize = (int)(24*guiScale);
	
		// invertY is kept as an int, and any positive value counts as on.
		if( PlayerPrefs.GetInt("invertY") > 0 ) invertY = true;
		else invertY = false;
	
	}
	
	public virtual void  Update (){
		// F3 writes the same blank records Start uses, clearing the Hall of Fame whenever this
		// menu is running.
		if(Input.GetKeyDown("f3")){
			PlayerPrefs.SetString("HoFBest", "date,0,0,0,0,0");
			PlayerPrefs.SetString("HoFLast", "date_0_0_0_0_0");
		}
	}
	
	public virtual void  OnGUI (){
		GUI.skin = guiSkin;
		// The logo is drawn above the switch, so every screen shows it.
		GUI.DrawTexture (new Rect(40*guiScale,Screen.height/4-80*guiScale,500*guiScale,125*guiScale), logo);
		switch(screen){
		case 0:
			// Both NEW GAME and LOAD GAME open scene index 1; only the load flag tells them apart.
			if (GUI.Button (new Rect(170*guiScale,Screen.height/4+50*guiScale,200*guiScale,34*guiScale), "NEW GAME", buttons[0])) {
				PlayerPrefs.SetInt("load", 0);
				Application.LoadLevel(1);
			}
			// LOAD GAME is drawn only when a non-empty Save string exists.
			if(!string.IsNullOrEmpty(PlayerPrefs.GetString("Save")) )
				if (GUI.Button (new Rect(170*guiScale,Screen.height/4+90*guiScale,200*guiScale,34*guiScale), "LOAD GAME", buttons[0])) {
					PlayerPrefs.SetInt("load", 1);
					Application.LoadLevel(1);
				}
			if (GUI.Button (new Rect(170*guiScale,Screen.height/4+130*guiScale,200*guiScale,34*guiScale), "HALL OF FAME", buttons[0])) {
				screen=2;
			}
			if (GUI.Button (new Rect(170*guiScale,Screen.height/4+170*guiScale,200*guiScale,34*guiScale), "OPTIONS", buttons[0])) {
				screen = 1;
				fs = Screen.fullScreen;
				// Preselect the first resolution whose height matches the current screen, falling
				// back to index 0; width is not compared, so among modes of equal height the first
				// one wins.
				r = -1;
				for(var i = 0; i < res.Length; i++)  if(res[i].height == Screen.height){r = i; break; }	//set current resolution
					if(r == -1) r = 0;
			}
			// With the check below, this makes HELP blink yellow every 0.5 s until help has been
			// opened once and its key set to 1.
			if(Time.time > switchTime){
				colorBool = !colorBool;
				switchTime = Time.time + 0.5f;
			}
			if( colorBool && PlayerPrefs.GetInt("help") == 0) buttons[0].normal.textColor = Color.yellow;
			if (GUI.Button (new Rect(170*guiScale,Screen.height/4+210*guiScale,200*guiScale,34*guiScale), "HELP", buttons[0])) {
				screen = 3;
				PlayerPrefs.SetInt("help", 1);
			}
			// buttons[0] is shared by every button, so its color goes back to black right after
			// HELP is drawn to keep EXIT black.
			buttons[0].normal.textColor = Color.black;
			if (GUI.Button (new Rect(170*guiScale,Screen.height/4+250*guiScale,200*guiScale,34*guiScale), "EXIT", buttons[0])) Application.Quit();
			break;
		case 1:
			// The toggle edits only the local fs; the screen changes on APPLY.
			fs = GUI.Toggle(new Rect(170*guiScale,Screen.height/4+90*guiScale,200*guiScale,34*guiScale), fs, "Fullscreen", buttons[0]);
			buttons[0].fontSize = (int)(24*guiScale);
			try{
				// Each click steps to the next resolution and wraps after the last: with four
				// modes r goes 0, 1, 2, 3, 0.
				if (GUI.Button (new Rect(170*guiScale,Screen.height/4+50*guiScale,200*guiScale,34*guiScale), "Resolution: " + res[r].width + "x" + res[r].height, buttons[0])) r++;
				if(r == res.Length)	r = 0;
			}catch(System.Exception){
				// If indexing res throws, for example when the list is empty, a placeholder label
				// is drawn and clicks still advance r.
				if (GUI.Button (new Rect(170*guiScale,Screen.height/4+50*guiScale,200*guiScale,34*guiScale), "Resolution: ????x????", buttons[0])) r++;
			}
			// Shrink the shared font for the small label, e.g. 18 becomes 10, then restore 24 *
			// guiScale two lines down.
			buttons[0].fontSize = (int)(buttons[0].fontSize/1.7f);
			GUI.Label (new Rect(170*guiScale,Screen.height/4+125*guiScale,150*guiScale,20*guiScale), "GUI  Scale:", buttons[0]);
			// The slider changes guiScale live between 0.5 and 1.0, so the layout rescales while
			// dragging, but only APPLY stores it.
			guiScale = GUI.HorizontalSlider (new Rect(180*guiScale,Screen.height/4+140*guiScale,150*guiScale, 12*guiScale), guiScale, 0.5f, 1.0f);
			buttons[0].fontSize = (int)(24*guiScale);
			invertY = GUI.Toggle(new Rect(170*guiScale,Screen.height/4+160*guiScale,200*guiScale,34*guiScale), invertY, "Invert Y-axis", buttons[0]);
			// APPLY saves scale and inversion and calls SetResolution only when the chosen size
			// differs from the current one; fullscreen is set either way.
			if(GUI.Button (new Rect(170*guiScale,Screen.height/4+230*guiScale,200*guiScale,34*guiScale), "APPLY", buttons[0])){
				PlayerPrefs.SetFloat("guiScale", guiScale);
				if(Screen.width != res[r].width || Screen.height != res[r].height)
					Screen.SetResolution(res[r].width, res[r].height, fs);
				Screen.fullScreen = fs;
				if( invertY ) PlayerPrefs.SetInt("invertY", 1);
				else PlayerPrefs.SetInt("invertY", 0);
			}
			if (GUI.Button (new Rect(170*guiScale,Screen.height/4+270*guiScale,200*guiScale,34*guiScale), "BACK", buttons[0])) screen = 0;
			break;
		case 2:
			// HoFBest is one comma-separated record; HoFLast is a comma-separated list of records
			// whose fields are separated by underscores.
			var best = PlayerPrefs.GetString("HoFBest").Split(new char[]{','});
			var last = PlayerPrefs.GetString("HoFLast").Split(new char[]{','});
			GUI.Label (new Rect(Screen.width/2-180,Screen.height/4+20,200,20), "Date", buttons[1]);
			GUI.Label (new Rect(Screen.width/2-60,Screen.height/4+20,200,20), "Depth", buttons[1]);
			GUI.Label (new Rect(Screen.width/2+20,Screen.height/4+20,200,20), "Time", buttons[1]);
			GUI.Label (new Rect(Screen.width/2+100,Screen.height/4+20,200,20), "Kills", buttons[1]);
			GUI.Label (new Rect(Screen.width/2+180,Screen.height/4+20,200,20), "Steps", buttons[1]);
			// Fields map as 0 date, 1 depth, 2 time, 3 steps and 5 kills, so the column order
			// differs from the index order.
			GUI.Label (new Rect(Screen.width/2-180,Screen.height/4+50,200,20), best[0], buttons[1]);
			GUI.Label (new Rect(Screen.width/2-60,Screen.height/4+50,200,20), best[1], buttons[1]);
			GUI.Label (new Rect(Screen.width/2+20,Screen.height/4+50,200,20), best[2], buttons[1]);
			GUI.Label (new Rect(Screen.width/2+100,Screen.height/4+50,200,20), best[5], buttons[1]);
			GUI.Label (new Rect(Screen.width/2+180,Screen.height/4+50,200,20), best[3], buttons[1]);
			GUI.DrawTexture (new Rect(Screen.width/2-150,Screen.height/4+75,133,122), images[0]);
			GUI.DrawTexture (new Rect(Screen.width/2-140,Screen.height/4+190,440,1), images[1]);
			for(var i = 0; i < best[4].Split(new char[]{'='}).Length; i++)
				GUI.Label (new Rect(Screen.width/2-130,Screen.height/4+88+i*25,200,20), best[4].Split(new char[]{'='})[i], buttons[1]);
			// One row per stored record, 30 pixels apart; each record needs at least six
			// underscore fields, since index 5 is read.
			for(var i = 0; i < last.Length; i++){
				var items = last[i].Split(new char[]{'_'});
				GUI.Label (new Rect(Screen.width/2-180,Screen.height/4+200+i*30,200,20), items[0], buttons[1]);
				GUI.Label (new Rect(Screen.width/2-60,Screen.height/4+200+i*30,200,20), items[1], buttons[1]);
				GUI.Label (new Rect(Screen.width/2+20,Screen.height/4+200+i*30,200,20), items[2], buttons[1]);
				GUI.Label (new Rect(Screen.width/2+100,Screen.height/4+200+i*30,200,20), items[5], buttons[1]);
				GUI.Label (new Rect(Screen.width/2+180,Screen.height/4+200+i*30,200,20), items[3], buttons[1]);
			}
			if(GUI.Button (new Rect(170*guiScale,Screen.height/4+50*guiScale,200*guiScale,34*guiScale), "BACK", buttons[0])) screen = 0;
			break;
		case 3:
			GUI.DrawTexture (new Rect(Screen.width/2-265*guiScale,Screen.height/2-115*guiScale,530*guiScale,230*guiScale), help[1]);
			GUI.DrawTexture (new Rect(Screen.width/2-400*guiScale,Screen.height-182*guiScale,800*guiScale,182*guiScale), help[0]);
			if(GUI.Button (new Rect(170*guiScale,Screen.height/4+50*guiScale,200*guiScale,34*guiScale), "BACK", buttons[0])) 
				screen = 0;
			break;
		}
		// The footer labels are hidden on the help screen, where help[0] fills the bottom edge.
		if(screen != 3){
		GUI.Label (new Rect(80, Screen.height-32, 150, 30), "game by Alex Sample (DevOne)\nand Sam Example (DevTwo)", textStyle);
		GUI.Label (new Rect(Screen.width-158, Screen.height-18, 150, 30), "version: r13", textStyle); 
		}
	}
}
