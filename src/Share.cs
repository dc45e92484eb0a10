/*
 * Captures the level-complete screen and passes it, with a localized message, to an Android share
 * sheet, then rewards the share. ShareScore runs first to read the difficulty that later picks the
 * best-time key. ButtonShare swaps the win panel for the share panel, fills its texts and starts
 * ShareScreenshot, which writes share.png and sends the intent before EnabledUI restores the
 * panels and credits the reward.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Share: MonoBehaviour  {

	/// <summary>
	/// Set while the coroutine runs so a second press does not start another capture; DisabledUI
	/// still runs on that press.
	/// </summary>
	private bool isProcessing;
    
    public GameObject win;
    public GameObject share;

    public Text Level;
    public Text best;

    string SMS;
    float time;
    int level;
    int difficulty;
    public GameObject diamantShare;

    public void ShareScore()
    {
        // ShareScore must run before ButtonShare, because difficulty stays 0 until then, and 0
        // selects the non-Easy best-time key.
        diamantShare.SetActive(RebonsPlay.instance.ShareTime());
        difficulty = SPlayerPrefs.GetInt("Difficulty");

	}

    public void ButtonShare()
    {
        DisabledUI();

        if (!isProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }
    }


    void DisabledUI()
    {
        win.SetActive(false);
        share.SetActive(true);
        level = Application.loadedLevel - 4;
        if (difficulty == 0)
        {
            // Rounds to two decimals: for example 12.3456 becomes 1234.56, rounds to 1235 and
            // gives 12.35.
            time = Mathf.Round(SPlayerPrefs.GetFloat("TimeBestLevel " + level) * 100f) / 100f;
        }
        else
        {
            time = Mathf.Round(SPlayerPrefs.GetFloat("TimeBestLevelEasy " + level) * 100f) / 100f;
        }

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Ukrainian:
                Level.text = "Рівень " + level;
                best.text = "Найкращий час: " + time;
                SMS = "Я пройшов " + level + " рівень за " + time+ "с. Можеш швидше? Встанови #Rebons і побий мій час. https://share.example/rebons";
                break;
            case SystemLanguage.Belarusian:
            case SystemLanguage.Russian:
                Level.text = "Уровень " + level;
                best.text = "Лучшее время: " + time;
                SMS = "Я прошел " + level + " уровень за " + time + "с. Можешь быстрее? Установи #Rebons и побей мое время. https://share.example/rebons";
                break;
            default:
                Level.text = "Level " + level;
                best.text = "Best time: " + time;
                SMS = "I passed level " + level + " for " + time + "s. Can you faster? Download #Rebons and show better time. https://share.example/rebons";
                break;
        }



    }

    public IEnumerator ShareScreenshot()
    {

        isProcessing = true;

		// Waiting until the end of the frame lets the share panel that DisabledUI enabled finish
		// rendering before ReadPixels copies the screen.
		yield return new WaitForEndOfFrame();

		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();


		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy(screenTexture);
		string destination = System.IO.Path.Combine(Application.persistentDataPath, "share.png");
		File.WriteAllBytes(destination, dataToSave);
				
		
		// The intent is only built outside the editor; in the editor the PNG is still written.
		if(!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Empty + SMS);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
			// This second setType replaces text/plain, so the intent is sent as image/png and the
			// message travels as the text extra.
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			
			currentActivity.Call("startActivity", intentObject);
		}
		// Runs as soon as the intent is started (or, in the editor, the file is written), not when
		// sharing finishes.
		isProcessing = false;
        EnabledUI();
	}

    void EnabledUI()
    {
        win.SetActive(true);
        share.SetActive(false);
        int Mon = SPlayerPrefs.GetInt("Money");
        // ShareTime gates the 50-money bonus; after shareCount is incremented, the diamond
        // indicator is refreshed from ShareTime again, so it can change after this share.
        if (RebonsPlay.instance.ShareTime()) {
            SPlayerPrefs.SetInt("Money", Mon + 50);
        }
        RebonsPlay.instance.shareCount++;
        diamantShare.SetActive(RebonsPlay.instance.ShareTime());
        RebonsPlay.instance.LogEvent("Share", "Level: " + level, "Time: " + time, 1);
    }

}
