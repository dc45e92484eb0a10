using UnityEngine;
using UnityEngine.UI;


public class Menu : MonoBehaviour {
	public AudioClip click;//звук нажатия
	public Image Imager;//Изменение картинок
	public RectTransform sound;//звук иконка
	public Sprite On;
	public Sprite Off;
	bool OnOff;
	public GameObject exit;//выихода

	void Start () { //настройки возле кнопки
		RebonsPlay.instance.TopSet ();
		switch (SPlayerPrefs.GetInt ("Sound")) { //назначение звука
		case 1: 
			SPlayerPrefs.SetInt ("Sound", 1);
			Imager.sprite = Off;//Спрайт вкл/выкл
			sound.localScale = new Vector2 (0.8f, 1);//размер звуковой иконки
			AudioListener.volume = 0 ;//бездествительный звук
			OnOff = false;
			break;
		case 0:
			SPlayerPrefs.SetInt ("Sound", 0);
			Imager.sprite = On;
			sound.localScale = new Vector2 (1, 1f);
			AudioListener.volume = 1 ;
			OnOff = true;
			break;
		}

	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			AudioManager.instance.EfectSound(click);
			Exit();
		}
	}

	public void Play(){//пкрнопка плэй - переход к игре
		AudioManager.instance.EfectSound(click);
		RebonsPlay.instance.LoadLevelFade("Select Level");
	}

	public void Shop(){//кнопка магазина - магазин
		AudioManager.instance.EfectSound(click);
		RebonsPlay.instance.LoadLevelFade("Shop3");
	}
	public void About(){//Кнопка About - описание игры
		AudioManager.instance.EfectSound(click);
		RebonsPlay.instance.LoadLevelFade("About");
	}
	public void Top(){//кнопка лидерборда
		if (RebonsPlay.instance.isConnectInternet ()) {//если есть соеденение с игровыми сервисами
			AudioManager.instance.EfectSound (click);
			RebonsPlay.instance.Top ();
		}
		else {
			RebonsPlay.instance.NoInternet ();
		}
	}
	public void Exit(){// кнопка ВЫХОД (запуск дилога с выходом или нет)
		AudioManager.instance.EfectSound(click);
		exit.SetActive (true);
	}
	public void Yes(){//кнопка ДА
		AudioManager.instance.EfectSound(click);
		RebonsPlay.instance.LogEvent ("Session", "Exit", "Menu", 1);//проверка на количество закрытий
		RebonsPlay.instance.StopSession();//остановка сессии 
		Application.Quit();//ВЫХОД
	}
	public void No(){//кнопка НЕТУ
		exit.SetActive (false);
		AudioManager.instance.EfectSound(click);
	}
	public void Sound(){//звуковой эффект (кликабельный)
		AudioManager.instance.EfectSound(click);
		OnOff = !OnOff;//переключано значения
		if (OnOff == false) {
			SPlayerPrefs.SetInt ("Sound", 1);
			Imager.sprite = Off;//назначение спрайта
			sound.localScale = new Vector3 (0.8f, 1, 1);//размеры звука
			AudioListener.volume = 0 ;//реальный звук
		} else if (OnOff == true) {
			SPlayerPrefs.SetInt ("Sound", 0);
			Imager.sprite = On;
			sound.localScale = new Vector3 (1, 1, 1);
			AudioListener.volume = 1 ;
		}
	}

	public void Achivement(){//достижения в игровых сервисах
		if (RebonsPlay.instance.isConnectInternet ()) {
			AudioManager.instance.EfectSound(click);
			RebonsPlay.instance.ShowAchievement();
		} else {
			RebonsPlay.instance.NoInternet ();
		}

	}

}
