/*
 * Sets a dialog's texts at startup, choosing them by the GameObject's name and the device's system
 * language, and gives the dialog a new random dark background colour each time it is shown.
 * Ukrainian has its own strings, Russian and Belarusian share one set, and every other language
 * falls back to English.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoBehaviour {

	public Text Name; //текст внутри дилога
	/// <summary>
	/// later is only written in the RatingDialog case, so the other dialogs keep whatever it holds
	/// in the editor.
	/// </summary>
	public Text yes, no, later;
	public Image fon;// задний цвет
	/// <summary>
	/// Holds the colour picked in OnEnable and is only read there.
	/// </summary>
	Color Super; //диалоговый цвет

	void Start () { // выбор языка и текст для диалогового окна
		// The name match is exact and case-sensitive; a name not listed here leaves every text as
		// it was set in the editor.
		switch (this.name) {
		case "Tutor": //обучение
			switch(Application.systemLanguage)
			{
			case SystemLanguage.Ukrainian:Name.text = "Хочете пройти навчання?";
				yes.text = "Так";
				no.text = "Ні";
				break;
			case SystemLanguage.Russian:
			case SystemLanguage.Belarusian:
				Name.text = "Хотите пройти обучение?";
				yes.text = "Да";
				no.text = "Нет";
				break;
			default:
				Name.text = "Would you like to play tutorial?";
				yes.text = "Yes";
				no.text = "No";
				break;
			}
			break;
		case "Promo": //промотокен
			switch(Application.systemLanguage)
			{
			case SystemLanguage.Ukrainian:Name.text = "Введіть промокод";
				yes.text = "Ввести";
				no.text = "Назад";
				break;
			case SystemLanguage.Russian:
			case SystemLanguage.Belarusian:
				Name.text = "Введите промокод";
				yes.text = "Ввести";
				no.text = "Назад";
				break;
			default:
				Name.text = "Enter promo code";
				yes.text = "Enter";
				no.text = "Back";
				break;
			}
			break;
		case "RatingDialog": //Рейтинг
			switch(Application.systemLanguage)
			{
			// Rating texts use rich-text size tags so one Text shows a larger question above a
			// smaller request.
			case SystemLanguage.Ukrainian:Name.text = "<size=65>Сподобалась гра?</size>\n\n <size=50>Залишіть свій відгук на Google Play!</size>";
				yes.text = "Оцінити";
				no.text = "Ні, дякую";
				later.text = "Пізніше";
				break;
			case SystemLanguage.Russian:
			case SystemLanguage.Belarusian:
				Name.text = "<size=65>Понравилась игра?</size>\n\n <size=50>Оставте свой отзыв на Google Play!</size>";
				yes.text = "Оценить";
				// The smaller font is set only for the longer Russian and Belarusian decline
				// label; it stays on the component afterwards.
				no.fontSize = 35;
				no.text = "Нет, спасибо";
				later.text = "Позже";
				break;
			default:
				Name.text = "<size=65>You enjoy the game?</size> \n\n<size=50>Leave your feedback on the Google Play!</size>";
				// The button font becomes 45, but the inner size tag still draws this label at 40.
				yes.fontSize = 45;
				yes.text = "<size=40>Rate Rebons</size>";
				no.text = "No, thanks";
				later.text = "Later";
				break;
			}
			break;
		case "Exit": //выход
			switch(Application.systemLanguage)
			{
			case SystemLanguage.Ukrainian:Name.text = "Хочете вийти?";
				yes.text = "Так";
				no.text = "Ні";
				break;
			case SystemLanguage.Russian:
			case SystemLanguage.Belarusian:
				Name.text = "Хотите выйти?";
				yes.text = "Да";
				no.text = "Нет";
				break;
			default:
				Name.text = "Want to quit?";
				yes.text = "Yes";
				no.text = "No";
				break;
			}
			break;
		case "AdsDialog": //ограничение по рекламе
			switch(Application.systemLanguage)
			{
			case SystemLanguage.Ukrainian:Name.text = "<size=80>Закрито</size>\n\n <size=55>Пройдіть попередній рівень або подивіться відео</size>";
				yes.text = "Дивитись";
				no.text = "Закрити";
				break;
			case SystemLanguage.Russian:
			case SystemLanguage.Belarusian:
				Name.text = "<size=80>Закрыто</size>\n\n <size=55>Пройдите предыдущий уровень или просмотрите видео</size>";
				yes.text = "Смотреть";
				no.text = "Закрыть";
				break;
			default:
				Name.text = "<size=80>Locked level</size>\n\n <size=55>Go through the previous one or watch the video</size>";
				yes.text = "View";
				no.text = "Close";
				break;
			}
			break;
		case "ShopDialog": //ссылка на магазин
			switch(Application.systemLanguage)
			{
			case SystemLanguage.Ukrainian:Name.text = "<size=80>Недостатньо кристалів</size>\n\n <size=55>Ви можете купити їх або получити зовсім безкоштовно</size>";
				yes.text = "Получити";
				no.text = "Закрити";
				break;
			case SystemLanguage.Russian:
			case SystemLanguage.Belarusian:
				Name.text = "<size=75>Недостаточно кристаллов</size>\n\n <size=55>Вы можете купить их или получить совершенно бесплатно</size>";
				yes.text = "Получить";
				no.text = "Закрыть";
				break;
			default:
				Name.text = "<size=80>Need more crystals</size>\n\n <size=55>You can buy them or get them for free</size>";
				yes.text = "Get";
				no.text = "Close";
				break;
				
			}	
			break;
		}
	}
	

	/// <summary>
	/// Runs on every activation, including the first one before Start, so each showing gets a fresh
	/// hue.
	/// </summary>
	void OnEnable () {
		// Hue is random in 0 to 1, with full saturation and value fixed at 0.4, so the colour is
		// always dark; hue 0 gives RGB (0.4, 0, 0).
		Super = Color.HSVToRGB(Random.Range (0f,1f),1f,0.4f);
		fon.color = Super;
	}
}
