/*
 * Drives the startup loading screen. Awake stops early when another copy runs or the desktop is
 * below 800x600; otherwise RealStart loads or defaults the saved options and goon_next_loading
 * applies them and signals the _splash object. When s_StreamAdditiveScene_beginDownloadAndPlayGame
 * is called, startDownload loads two asset bundles in turn into Global and then loads the game
 * level. OnGUI draws from fields those coroutines update: the label, the current request and the
 * phase flags, plus an error dialog while an error flag is set. Update keeps Global.gmrPos on the
 * mouse until Global.isGameLoaded.
 */
using System;

[Serializable]
public class s_StreamAdditiveScene : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Current bundle request, replaced when the second file starts; OnGUI reads its error and
    /// progress each frame and draws no bar while it is null.
    /// </summary>
    private UnityEngine.WWW download;
    /// <summary>
    /// Public, so Unity serializes them and they can be set in the Inspector; OnGUI only reads
    /// them.
    /// </summary>
    public UnityEngine.GUIStyle backProgress;
    public UnityEngine.GUIStyle frontProgress;
    public UnityEngine.GUIStyle labelProgress;
    public UnityEngine.GUIStyle labelProgressShadow;
    public UnityEngine.GUIStyle backGround;
    public UnityEngine.GUIStyle titleGround;
    public UnityEngine.GUIStyle labelBetaProgress;
    public UnityEngine.GUIStyle labelBetaProgressShadow;
    public UnityEngine.GUIStyle gamecursor;
    public UnityEngine.GUIStyle rw_progress_start;
    public UnityEngine.GUIStyle rw_progress_continue;
    public UnityEngine.GUIStyle rw_progress_finish;
    public UnityEngine.GUIStyle rw_progress_flame;
    public UnityEngine.GUIStyle rw_progress_font;
    public UnityEngine.GUIStyle rw_progress_font_s;
    public UnityEngine.GUIStyle rw_msg_window_1;
    public UnityEngine.GUIStyle rw_button_normal;
    public UnityEngine.GUIStyle rw_button_close;
    public UnityEngine.GUIStyle f_ar_21_c_brownbutton;
    public UnityEngine.GUIStyle f_ar_18_c_yellowtitle;
    public UnityEngine.GUIStyle f_ar_16_c_beigetext;
    /// <summary>
    /// Phase text drawn under the bar; starts empty, so nothing shows until startDownload sets it.
    /// </summary>
    private string whatDownloadLabel;
    /// <summary>
    /// Whole percent from 0 to 100, recomputed in OnGUI each frame and used to size the fill.
    /// </summary>
    private int progress;
    /// <summary>
    /// OnGUI draws the loading screen only while this is true.
    /// </summary>
    private bool _isStartDownloadGame;
    /// <summary>
    /// Error flags: at most one becomes true, because Awake's branches are exclusive, and any of
    /// them makes OnGUI show the dialog.
    /// </summary>
    private bool _isAnotherCopyRun;
    private bool _isDisplayError;
    /// <summary>
    /// The only error that can be dismissed; its buttons clear it and resume loading, while the
    /// other two quit.
    /// </summary>
    private bool _wasConfigFileCorrupted;
    
    /// <summary>
    /// Progress bar phase flags, set in pairs; once the module pair is set, its boxes are drawn
    /// over the resource bar.
    /// </summary>
    private bool _isResourcesStartLoad;
    private bool _isResourcesFinishLoad;
    private bool _isMainModuleStartLoad;
    private bool _isMainModuleFinishLoad;
    
    public s_StreamAdditiveScene() : base()
    {
        whatDownloadLabel = "";
    }
    public virtual void Awake()
    {
        var self = this;
        // Caps the loop at 30 frames a second and pauses the player while it is out of focus.
        UnityEngine.Application.targetFrameRate = 30;
        UnityEngine.Application.runInBackground = false;
        
        // A second running copy ends startup here: no resolution check, no options, and OnGUI
        // shows a Quit-only dialog.
        if (AppHelper.isAlreadyRunning()) 
        {
            _isAnotherCopyRun = true;
        }
        else
        {
            self.checkForMinResolution();
        }
    }
    /// <summary>
    /// Default options for a missing or unreadable config; unlike RealStart it sets neither the
    /// slider values nor the life-hint flags.
    /// </summary>
    private void _autoconfig()
    {
        Global._options_music_volume = 60;
        Global._options_sound_volume = 70;
        Global._options_is_fullscreen = true;
        Global._options_is_gamecursor = true;
        Global._options_is_showlife = true;
        Global._options_is_high = true;
        Global._isSoundOn = true;
        Global._isMusicOn = true;
    }
    public virtual void Start()
    {
    }
    /// <summary>
    /// Checks the desktop resolution, not the window: 1024x576 fails on height, and then loading
    /// never continues past the dialog.
    /// </summary>
    private void checkForMinResolution()
    {
        var self = this;
        if (UnityEngine.Screen.currentResolution.width < 800 || UnityEngine.Screen.currentResolution.height < 600)
        {
            _isDisplayError = true;
            return;
        }
        self.RealStart();
    }
    /// <summary>
    /// Reads config.ut as six '|'-separated integers in the order fullscreen, music volume, sound
    /// volume, game cursor, show life, high, e.g. 1|60|70|1|1|1; fields after the sixth are
    /// ignored, and any parse failure goes to the catch.
    /// </summary>
    private void RealStart()
    {
        var self = this;
        if (Persist._isExistsFile(Persist.pathForDocumentsFilePersistJust("config.ut")))
        {
            try
            {
                UnityScript.Lang.Array settings_cfg = (UnityScript.Lang.Array)(Persist.readStringFromFilePersistJust("config.ut").Split(new [] {((char)(Convert.ToChar("|")))}));
                // Only 1 means true; 0, 2 or -1 all read as false.
                Global._options_is_fullscreen = ((int.Parse(((string)(settings_cfg[0]))) == 1)) ? true : false;
                Global._options_music_volume = int.Parse(((string)(settings_cfg[1])));
                Global._options_sound_volume = int.Parse(((string)(settings_cfg[2])));
                Global._options_is_gamecursor = ((int.Parse(((string)(settings_cfg[3]))) == 1)) ? true : false;
                Global._options_is_showlife = ((int.Parse(((string)(settings_cfg[4]))) == 1)) ? true : false;
                Global._options_is_high = ((int.Parse(((string)(settings_cfg[5]))) == 1)) ? true : false;
                Global._music_volume_slide = Global._options_music_volume;
                Global._sound_volume_slide = Global._options_sound_volume;
                // A zero volume switches that channel off; a nonzero volume leaves the on flag as
                // it was.
                if (Global._options_sound_volume == 0) 
                {
                    Global._isSoundOn = false;
                }
                if (Global._options_music_volume == 0) 
                {
                    Global._isMusicOn = false;
                }
                // The show-life option sets the life hints for both sides at once.
                if (Global._options_is_showlife)
                {
                    Global._is_life_hints_on_screen = true;
                    Global._is_life_hints_on_screen_enemy = true;
                }
                else
                {
                    Global._is_life_hints_on_screen = false;
                    Global._is_life_hints_on_screen_enemy = false;
                }
                // Started inside the try, so it runs only when all six fields parsed.
                StartCoroutine(self.goon_next_loading());
            }
            catch (Exception)
            {
                // Deletes the unreadable file and ignores a failed delete; if the delete succeeds,
                // a later start takes the no-file branch.
                try
                {
                    System.IO.File.Delete(Persist.pathForDocumentsFilePersistJust("config.ut"));
                }
                catch (Exception)
                {
                }
                // Defaults replace the option values and loading waits until the dialog's OK or
                // close button clears this flag and starts goon_next_loading.
                self._autoconfig();
                _wasConfigFileCorrupted = true;
            }
        }
        else
        {
            // A missing file is treated as a normal start: defaults apply and loading continues at
            // once with no dialog.
            self._autoconfig();
            StartCoroutine(self.goon_next_loading());
        }
    }
    /// <summary>
    /// Applies the options to the cursor, the volume sliders and the screen, waits one second, then
    /// sends the splash message; reached from RealStart or from the corrupted-config dialog.
    /// </summary>
    private System.Collections.IEnumerator goon_next_loading()
    {
        // With the game cursor on, the system cursor is hidden and OnGUI draws gamecursor at the
        // mouse instead.
        if (Global._options_is_gamecursor) 
        {
            UnityEngine.Screen.showCursor = false;
        }
        else
        {
            UnityEngine.Screen.showCursor = true;
        }
        // Maps volume 0..100 to slider x 184..340, i.e. 184 + 1.56 * volume floored: volume 60
        // gives 277.6, so 277.
        Global._mouseX_pos_for_music_slide = UnityEngine.Mathf.FloorToInt(156 * Global._options_music_volume / 100f - 156 + 340);
        Global._mouseX_pos_for_sound_slide = UnityEngine.Mathf.FloorToInt(156 * Global._options_sound_volume / 100f - 156 + 340);
        // Fullscreen keeps the desktop's own resolution; windowed mode is fixed at 800x600, the
        // minimum the resolution check allows.
        if (Global._options_is_fullscreen)
        {
            UnityEngine.Screen.SetResolution(UnityEngine.Screen.currentResolution.width, UnityEngine.Screen.currentResolution.height, true);
        }
        else
        {
            UnityEngine.Screen.SetResolution(800, 600, false);
        }
        yield return new UnityEngine.WaitForSeconds(1f);
        // The splash object is looked up by name here, and the message carries
        // Global._globalSplashScreenImagesFileName as its argument.
        UnityEngine.GameObject.Find("_splash").SendMessage("s_SplashScene_beginPlaySplashImages", Global._globalSplashScreenImagesFileName);
    }
    /// <summary>
    /// Turns on the loading screen and starts the download; a second call starts another
    /// startDownload coroutine alongside the first.
    /// </summary>
    public virtual void s_StreamAdditiveScene_beginDownloadAndPlayGame()
    {
        var self = this;
        _isStartDownloadGame = true;
        
        StartCoroutine(self.startDownload());
    }
    /// <summary>
    /// Loads resources.unity3d into Global.gass, then original.unity3d into Global.gmainscene, each
    /// followed by a one-second pause, then shows the last label for a second before loading the
    /// game level. Reusing the download field restarts OnGUI's percent from zero for the second
    /// file.
    /// </summary>
    private System.Collections.IEnumerator startDownload()
    {
        whatDownloadLabel = "Loading Resources...";
        
        // Both resource flags are set together, so the start box and the fill appear on the same
        // frame.
        _isResourcesStartLoad  = true;
        _isResourcesFinishLoad = true;
        
        // Standalone and iPhone read next to dataPath; the editor reads one folder above it;
        // Android reads the entry inside the package through jar:file, with '!/' separating the
        // archive from the path. Only these platforms get a new request.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsPlayer)
        {
            download = new UnityEngine.WWW((("file://" + UnityEngine.Application.dataPath) + "/resources.unity3d"));
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
        {
            download = new UnityEngine.WWW((("file://" + UnityEngine.Application.dataPath) + "/../resources.unity3d"));
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            download = new UnityEngine.WWW((("file://" + UnityEngine.Application.dataPath) + "/resources.unity3d"));
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            download = new UnityEngine.WWW((("jar:file://" + UnityEngine.Application.dataPath) + "!/assets/resources.unity3d"));
        }
        // Yielding the request suspends the coroutine until it finishes, so assetBundle is read
        // only after that.
        yield return download;
        Global.gass = download.assetBundle;
        yield return new UnityEngine.WaitForSeconds(1f);
        
        whatDownloadLabel = "Loading modules...";
        
        // From now on OnGUI covers the resource bar with a full continue-style box and draws a
        // finish-style fill over it.
        _isMainModuleStartLoad  = true;
        _isMainModuleFinishLoad = true;
        
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsPlayer)
        {
            download = new UnityEngine.WWW((("file://" + UnityEngine.Application.dataPath) + "/original.unity3d"));
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
        {
            download = new UnityEngine.WWW((("file://" + UnityEngine.Application.dataPath) + "/../original.unity3d"));
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            download = new UnityEngine.WWW((("file://" + UnityEngine.Application.dataPath) + "/original.unity3d"));
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            download = new UnityEngine.WWW((("jar:file://" + UnityEngine.Application.dataPath) + "!/assets/original.unity3d"));
        }
        yield return download;
        Global.gmainscene = download.assetBundle;
        yield return new UnityEngine.WaitForSeconds(1f);
        
        whatDownloadLabel = "Initialization...";
        yield return new UnityEngine.WaitForSeconds(1f);
        
        // Leaves this scene; the two bundles stay reachable through Global.
        UnityEngine.Application.LoadLevel("game");
    }
    /// <summary>
    /// Outlines text by drawing it eight times in the shadow style, shifted one pixel in every
    /// straight and diagonal direction, then once in the front style on top.
    /// </summary>
    private void GUILabelStroke(UnityEngine.Rect rct, string stext, UnityEngine.GUIStyle shadow, UnityEngine.GUIStyle front)
    {
        UnityEngine.GUI.Label(new UnityEngine.Rect(rct.x, rct.y + 1, rct.width, rct.height), stext, shadow);
        UnityEngine.GUI.Label(new UnityEngine.Rect(rct.x + 1, rct.y, rct.width, rct.height), stext, shadow);
        UnityEngine.GUI.Label(new UnityEngine.Rect(rct.x, rct.y - 1, rct.width, rct.height), stext, shadow);
        UnityEngine.GUI.Label(new UnityEngine.Rect(rct.x - 1, rct.y, rct.width, rct.height), stext, shadow);
        UnityEngine.GUI.Label(new UnityEngine.Rect(rct.x + 1, rct.y + 1, rct.width, rct.height), stext, shadow);
        UnityEngine.GUI.Label(new UnityEngine.Rect(rct.x - 1, rct.y - 1, rct.width, rct.height), stext, shadow);
        UnityEngine.GUI.Label(new UnityEngine.Rect(rct.x - 1, rct.y + 1, rct.width, rct.height), stext, shadow);
        UnityEngine.GUI.Label(new UnityEngine.Rect(rct.x + 1, rct.y - 1, rct.width, rct.height), stext, shadow);
        UnityEngine.GUI.Label(new UnityEngine.Rect(rct.x, rct.y, rct.width, rct.height), stext, front);
    }
    /// <summary>
    /// Called by Unity for each GUI event; draws the loading screen and, above it, the error
    /// dialog, each finished with the custom cursor.
    /// </summary>
    public virtual void OnGUI()
    {
        var self = this;
        
        if (_isStartDownloadGame)
        {
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height));
            UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), "", backGround);
            if (download != null)
            {
                if (download.error == null)
                {
                    // Turns the 0..1 progress into a whole percent, so 0.5 gives 50.
                    progress = UnityScript.Lang.UnityBuiltins.parseInt(download.progress*100);
                    
                    // The bar is 748 by 27, centered horizontally, with its top 29 pixels above
                    // the bottom edge.
                    if (_isResourcesStartLoad) UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width/2 - 374, UnityEngine.Screen.height - 29, 748, 27), "", rw_progress_start);
                    if (_isResourcesFinishLoad)
                    {
                        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width/2 - 374, UnityEngine.Screen.height - 29, 748, 27));
                        // The inner group clips the full-width box to progress * 748 / 100 pixels
                        // in integer math, so 50 percent shows 374.
                        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0f, 0f, progress * 748 / 100, 27));
                        UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 748, 27), "", rw_progress_continue);
                        UnityEngine.GUI.EndGroup();
                        UnityEngine.GUI.EndGroup();
                    }
                    if (_isMainModuleStartLoad) UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width/2 - 374, UnityEngine.Screen.height - 29, 748, 27), "", rw_progress_continue);
                    if (_isMainModuleFinishLoad)
                    {
                        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width/2 - 374, UnityEngine.Screen.height - 29, 748, 27));
                        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0f, 0f, progress * 748 / 100, 27));
                        UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 748, 27), "", rw_progress_finish);
                        UnityEngine.GUI.EndGroup();
                        UnityEngine.GUI.EndGroup();
                    }
                    
                    // Shown only while progress is strictly between 0 and 100, but its x comes
                    // from Global._progressComplicatedLoader, starting 2 pixels left of the bar.
                    if (progress > 0 && progress < 100)
                    UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width/2 - 374 - 2 + Global._progressComplicatedLoader * 748 / 100, UnityEngine.Screen.height - 24, 13, 17), "", rw_progress_flame);
                }
            }
            
            // The label spans the bar's width, 6 pixels below the bar's top.
            self.GUILabelStroke(new UnityEngine.Rect(UnityEngine.Screen.width/2 - 374, UnityEngine.Screen.height - 23, 748, 27), whatDownloadLabel, rw_progress_font_s, rw_progress_font);
            
            UnityEngine.GUI.EndGroup();
            
            // Drawn after the screen group so it lies above it; gmrPos is already in GUI
            // coordinates from Update.
            if (Global._options_is_gamecursor) 
            {
                UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(Global.gmrPos.x, Global.gmrPos.y, 35, 35));
                UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 35, 35), "", gamecursor);
                UnityEngine.GUI.EndGroup();
            }
        }
        
        // Drawn after the loading screen, so it covers it when both are active.
        if (_isAnotherCopyRun || _isDisplayError || _wasConfigFileCorrupted)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), "", backGround);
            
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width/2 - 164, UnityEngine.Screen.height/2 - 121, 342, 204));
            UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 342, 204), "", rw_msg_window_1);
            UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 17, 342, 18), "Error!", f_ar_18_c_yellowtitle);
            
            // The three messages share one rectangle, which works because at most one flag is
            // true.
            if (_isAnotherCopyRun) UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 57, 342, 70), "Another copy of the game\nhas been started!", f_ar_16_c_beigetext);
            if (_isDisplayError) UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 57, 342, 70), "The game does not support your screen resolution.\nMinimum resolution is 800x600.", f_ar_16_c_beigetext);
            if (_wasConfigFileCorrupted) UnityEngine.GUI.Label(new UnityEngine.Rect(0f, 57, 342, 70), "The setup file is corrupted.\nDefault settings will be used.", f_ar_16_c_beigetext);
            
            // The button has no text; the label below draws Quit or OK over it. With a corrupted
            // config it hides the dialog and resumes loading, otherwise it quits.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(113, 159, 115, 43), "", rw_button_normal))
            {
                if (_wasConfigFileCorrupted) 
                {
                    _wasConfigFileCorrupted = false;
                    StartCoroutine(self.goon_next_loading());
                }
                else    
                UnityEngine.Application.Quit();
            }
            UnityEngine.GUI.Label(new UnityEngine.Rect(113, 167, 115, 43), (!(_wasConfigFileCorrupted)) ? "Quit" : "OK", f_ar_21_c_brownbutton);
            
            // The corner close button acts exactly like the main button.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(300, 10, 32, 32), "", rw_button_close)) 
            {
                if (_wasConfigFileCorrupted)
                {
                    _wasConfigFileCorrupted = false;
                    StartCoroutine(self.goon_next_loading());
                }
                else
                UnityEngine.Application.Quit();
            }
            
            UnityEngine.GUI.EndGroup();            
                     
            if (Global._options_is_gamecursor) 
            {
                UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(Global.gmrPos.x, Global.gmrPos.y, 35, 35));
                UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 35, 35), "", gamecursor);
                UnityEngine.GUI.EndGroup();
            }
        }
    }
    /// <summary>
    /// Until Global.isGameLoaded, copies the mouse into GUI coordinates: input counts y from the
    /// bottom, so on a 600-high screen y 100 becomes 500.
    /// </summary>
    public virtual void Update()
    {
        if (Global.isGameLoaded)
        {
            return;
        }
        else
        {
            UnityEngine.Vector3 msp = UnityEngine.Input.mousePosition;
            Global.gmrPos = new UnityEngine.Vector2(msp.x, UnityEngine.Screen.height - msp.y);
        }
    }
    public virtual void Main()
    {
    }
}
