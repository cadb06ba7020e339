/*
 * Runs the boot loading screen. Start logs progress steps and starts loadScene, which waits delay
 * seconds and then loads the "game" scene asynchronously. While the scene loads it creates and
 * hides four panels. When the load finishes it runs OnGameLoaded and destroys this object. Update
 * feeds async.progress to the slider each frame once loading has begun.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LoadingGameUI : MonoBehaviour {
	public float delay = 1;

    /// <summary>
    /// Stays true until LoadInitPanel has created all four panels, and is then cleared.
    /// </summary>
    public static bool Is_Preload = true;

	public UnityEngine.UI.Slider slider;
	public LoadingSliderItem sliderItem;
	public UnityEngine.UI.Text text;
	public UnityEngine.UI.Text cashText;
	
	private AsyncOperation async;
	private float uptime;
	
	#region 生命周期
	
	private void Awake() {

	}

	private void OnEnable() {
	}

	private void Start() {
        uptime = 0;
        sliderItem.Init();
        DevieceLogManager.instance.SendEnterGameStep();
        StepLoggerManager.Instance.SendStep(2);
        StartCoroutine(loadScene());
	}
	
	#endregion
	private IEnumerator loadScene() {
		DevieceLogManager.instance.SendLoadingStart();
		yield return new WaitForSeconds (this.delay);
		async = Application.LoadLevelAsync("game");
        LoadInitPanel();
		yield return async;
        OnGameLoaded();
        Destroy(this.gameObject);
	}

    private void LoadInitPanel()
    {
        cashText.text = LanguageManager.GetString("UI文字缓冲");
        InitPanel("DemoRolesPanel1");
        InitPanel("DemoWeaponPanel1");
        InitPanel("GameLevelsPanel");
        InitPanel("GamePausePanel");
        Is_Preload = false;
    }

    private void InitPanel(string name) 
    { 
        // Each panel is shown and then hidden with false, so it already exists when it is first
        // needed.
        UIManager.instance.ShowPanel(name, 0);
        UIManager.instance.HidePanel(name, false);
    }

    private void OnGameLoaded()
    {

       
        DevieceLogManager.instance.SendLoadingFinish();
        StepLoggerManager.Instance.SendStep(3);

        if (LTUIInterface.instance.IsCgStartPlay == true)
        {
            UIManager.instance.ShowPanel("MainPanel", 0);
        }
        MusicManager.instance.PlayMenuBGM();

        // CUUserPanel is shown when either the payment SDK or the other SDK reports the CU flag.
        if (PaymentManager.instance.paymentSdk.isCUCard() || AldeniaManager.instance.aldeniaSDK.IsCU())
        {
            CUUserPanel.Show();
        }
    }

	private bool ShowLoginDay(){
		// The stored value is split on '_'. It returns true when the first part is not today's day
		// of month, or when the third part is 0. The default "-1_0_0" never matches a day, so it
		// returns true.
		string lastLoginDate = MD5Code.Decode(PlayerPrefs.GetString("loginDay", MD5Code.Encode("-1_0_0")));
		string[] parts = lastLoginDate.Split(new char[]{'_'});
		if(int.Parse(parts[0])!=DateTime.Now.Day){
			return true;
		}else{
			if(int.Parse(parts[2])==0)
				return true;
			return false;
		}

	}
	
	#region Update

	private void Update() {

		// async is null during the initial delay, so the bar stays untouched until the load
		// starts.
		if(async==null) return;
		uptime+=Time.deltaTime*0.1f;
		SetProgress(async.progress);
	}

	public void SetProgress(float p) {
		slider.value = p;		
		sliderItem.SetSliderValue(p);
		text.text = "loading... " + ((int)(p * 100)) + "%";
	}
	#endregion
}
