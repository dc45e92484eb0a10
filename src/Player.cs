/*
 * Runs one playable level with two chosen skins, only one of which is active at a time. Awake
 * reads the saved skin flags to pick the main and secondary figures and their icons, Start
 * activates the main one, and Tap swaps between them, carrying the position across; for the
 * Treeangle figure it also spawns a Triangle and nudges the main figure aside. Touch callbacks set
 * dir, enter and down, which Update turns into Mowe each frame. Update also turns the pointer
 * towards the finish, while FixedUpdate makes the camera trail whichever figure Players holds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	private const int camZ = -10;
	public AudioClip Tapr;
	public GameObject Players;
	/// <summary>
	/// Horizontal input for this frame: -1 or 1 while a move button is held, otherwise 0;
	/// recomputed in Update.
	/// </summary>
	public int Mowe {get; set; }
	private GameObject Camera;
	private GameObject Player1,Player2, Point;
	private Image player1image, player2image;
	public Sprite kub, circle, star, treeangle;
	/// <summary>
	/// pl1 holds the main figure's code (1 Kub, 2 Circle, 3 Star, 4 Treeangle); levelTri raises the
	/// triangle limit used in Tap.
	/// </summary>
	private int tap, pl1, dir, level, levelTri;
	/// <summary>
	/// tapButton true means Player1 is the active figure; Tap flips it on every call.
	/// </summary>
	private bool enter, down, coll, tapButton = true;
	private Vector3 velocity, newPos, direct, move;
	private Vector2 newPos2, velocity2;
	public float smoothTime;

	/// <summary>
	/// Number of triangles spawned in the last 3 seconds; each spawn adds one and a delayed
	/// MinusCount removes it.
	/// </summary>
	private int counTri;
	private int zonaY = 12;	// координатаY ограничения камеры
	private RaycastHit2D up;
	private int layerMask = 4096;	// слой, на котором платформы для RayCast
	private Animator Anim1Player, Anim2Player;	// аниматоры игрока 1 и игрока 2
	private RectTransform starCount;	// координаты счетчика звезд
	private Transform pointer, player;

	private float angle, speed;
	public Vector2 directPointer,finish;

	void Awake(){
		counTri = 0;
		// Level number is the build index minus 4, so scene index 5 gives level 1; it decides
		// camera clamping and whether icons use sprites or animators.
		level = Application.loadedLevel - 4;
		Camera = GameObject.Find ("Main Camera");
		Point = GameObject.Find("Pointer");
		pointer = Point.GetComponent<Transform> ();			// координаты указателя, для вращения указателя
		finish = GameObject.Find ("Finish").GetComponent<Transform>().position;		// координаты островка
		// установка спрайтов игроков на которых выбран скин
		player1image = GameObject.Find ("Player1").GetComponent<Image>();
		player2image = GameObject.Find ("Player2").GetComponent<Image>();
		starCount = GameObject.Find ("StarCount").GetComponent<RectTransform> ();
		Anim1Player = GameObject.Find ("Player1").GetComponent<Animator>();
		Anim2Player = GameObject.Find ("Player2").GetComponent<Animator>();

		//--------------игроки на котором scale = 1, первый пользовательский (будет скорость и заполнение)-------------------------
		if (SPlayerPrefs.GetInt ("Treeangle") == 1) {	
			// Checks run Treeangle, Star, Circle, Kub, and each enabled one overwrites pl1 and
			// Player1, so the last enabled one wins: with Kub and Star both on, Player1 is Kub.
			pl1 = 4;
			Player1 = GameObject.Find("Treeangle");
			// Levels 41 to 60 drive the icon through the animator's Pl parameter; other levels set
			// the sprite directly.
			if (level < 41 || level > 60) {
				player1image.sprite = treeangle;
			} else
				Anim1Player.SetInteger ("Pl", 4);
		} else {
			// Unchosen skins are deactivated, so later GameObject.Find calls cannot return them.
			GameObject.Find("Treeangle").SetActive(false);
		}

		if(SPlayerPrefs.GetInt ("Star") == 1){
			pl1 = 3;
			Player1 = GameObject.Find ("Star");
			if (level < 41 || level > 60) {
				player1image.sprite = star;
			} else
				Anim1Player.SetInteger ("Pl", 3);
			// The star counter sits at x = -51 when Star is the main figure and at x = 51 when it
			// is the secondary one.
			starCount.anchoredPosition = new Vector2(-51,-89);
		}else{
			GameObject.Find("Star").SetActive(false);
		}
		if (SPlayerPrefs.GetInt ("Circle") == 1){
			pl1 = 2;
			Player1 = GameObject.Find ("Circle");
			if (level < 41 || level > 60) {
				player1image.sprite = circle;
			} else
				Anim1Player.SetInteger ("Pl", 2);
		}else{
			GameObject.Find("Circle").SetActive(false);
		}
		if(SPlayerPrefs.GetInt ("Kub") == 1){
			pl1 = 1;
			Player1 = GameObject.Find ("Kub");
			if (level < 41 || level > 60) {
				player1image.sprite = kub;
			} else
				Anim1Player.SetInteger ("Pl", 1);
		}else{
			GameObject.Find("Kub").SetActive(false);
		}
		// ---------------------игроки которые scale = 0.8, второй пользовательский----------------
		if (pl1 != 1) {
			if (SPlayerPrefs.GetInt ("Kub") == 1) {
				Player2 = GameObject.Find ("Kub");
				if (level < 41 || level > 60) {
					player2image.sprite = kub;
				} else
					Anim2Player.SetInteger ("Pl", 1);
			}
		}
		if (pl1 != 2)
		if(SPlayerPrefs.GetInt ("Circle") == 1){
			Player2 = GameObject.Find ("Circle");
				if (level < 41 || level > 60) {
					player2image.sprite = circle;
				} else
			Anim2Player.SetInteger ("Pl", 2);
		}
		if (pl1 != 3)
		if(SPlayerPrefs.GetInt ("Star") == 1){
			Player2 = GameObject.Find ("Star");
				if (level < 41 || level > 60) {
					player2image.sprite = star;
				} else
			Anim2Player.SetInteger ("Pl", 3);
			starCount.anchoredPosition = new Vector2(51,-89);
		}
		if (pl1 != 4)
		if(SPlayerPrefs.GetInt ("Treeangle") == 1){
			Player2 = GameObject.Find ("Treeangle");
				if (level < 41 || level > 60) {
					player2image.sprite = treeangle;
				} else
			Anim2Player.SetInteger ("Pl", 4);
		}
	}

	void Start(){
		speed = 10f;
		levelTri = SPlayerPrefs.GetInt ("LevelTri");
		// Start relies on Awake having assigned both Player1 and Player2; the active icon is full
		// size and white, the inactive one 0.8 and black.
		Players = Player1;
		Player1.SetActive (true);
		Player2.SetActive (false);
		player1image.rectTransform.localScale = new Vector3 (1, 1, 1);
		player2image.rectTransform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		player1image.color = Color.white;
		player2image.color = Color.black;
		player = Players.GetComponent<Transform> ();
	}

	void FixedUpdate () {	// изменение позиции камеры
		// SmoothDamp keeps velocity between calls, so the camera eases towards the active figure
		// over roughly smoothTime seconds.
		newPos = Vector3.SmoothDamp (Camera.transform.position, Players.transform.position, ref velocity, smoothTime);  // позиция камеры со скоростью и надвигом
		// For levels 21 to 40 the camera never drops below y = 12.
		if (level > 20 && level <= 40)	// уганичение координаты Y камеры для некоторых уровней
			newPos = new Vector3 (newPos.x, Mathf.Clamp(newPos.y, zonaY, Mathf.Infinity));
		Camera.transform.position = new Vector3(newPos.x, newPos.y, camZ);	// изменение координатах камеры
	}

	void Update () {
		// Movement counts only while a button is both entered and held; releasing either one
		// zeroes Mowe.
		if (enter && down) {
			Mowe = dir;
		} else {
			Mowe = 0;
		}
		// Beyond 5 units from the finish the pointer is shown; closer in it is hidden.
		if (Vector2.Distance (finish, player.position) > 5) {
			if (!Point.active)
				Point.SetActive (true);
			directPointer = finish - (Vector2)player.position;
			angle = Mathf.Atan2 (directPointer.y, directPointer.x) * Mathf.Rad2Deg;
			// LerpAngle with factor deltaTime * 10 turns the pointer part of the way each frame
			// and handles the wrap at 360 degrees.
			pointer.eulerAngles = new Vector3(0,0,Mathf.LerpAngle(pointer.eulerAngles.z, angle, Time.deltaTime * speed)); 
			// Subtracting Vector3.back adds 1 to z, so with the camera at z = -10 the pointer sits
			// at z = -9.
			pointer.position = Camera.transform.position - Vector3.back;
		} else if (Point.active) {
			Point.SetActive (false);
		}
	}

	public void Tap(){
		AudioManager.instance.EfectSound (Tapr);		// звук переключения между игроками
		System.GC.Collect ();	// ускоряем удаление объектов
		// tapButton false means Player2 is active, so this branch switches back to Player1.
		if (!tapButton) {		// если tapButton не нажата, то
			// With levelTri = 0, a fourth Treeangle tap before any MinusCount fires spawns nothing
			// and uses move = zero.
			if (Player2.name == "Treeangle" && counTri < levelTri + 3) {	//если игрок Treeangle (плюсик) и не превышен лимит созданий плюсов, то
				direct = Vector3.up;
				// Tries up, then right, then left for a free 1.5-unit gap on the platform layer;
				// if all three are blocked, the left offset is still used.
				up = Physics2D.Raycast (Player2.transform.position, direct, 1.5f, layerMask);
				if (up.collider) {
					direct = Vector3.right;
					up = Physics2D.Raycast (Player2.transform.position, direct, 1.5f, layerMask);
					if (up.collider) {
						direct = Vector3.left;
						up = Physics2D.Raycast (Player2.transform.position, direct, 1.5f, layerMask);
						if (up.collider)
							move = Vector3.left;
						else
							move = direct;
					} else 
						move = direct;
				} else
					move = direct;
				// Players is still Player2 here, so the Triangle appears at the current figure's
				// spot, 2 units further along z.
				Instantiate (Resources.Load ("Triangle"), Players.transform.position + new Vector3 (0, 0, 2), Player2.transform.rotation);
				counTri++;
				Invoke ("MinusCount", 3f); // через 3 сек вызывается метод MinusCount
			} else {
				move = Vector3.zero;
			}
			Players = Player1;
			Player1.SetActive (true);
			Player2.SetActive (false);
			// Player1 takes over where Player2 was, shifted one unit by move towards the side
			// found free.
			Player1.transform.position = Player2.transform.position + move;		// позиция игрока 1 равна позиции игрока 2 + перемещение (для плюса)
			player1image.rectTransform.localScale = new Vector3 (1,1,1);
			player2image.rectTransform.localScale = new Vector3 (0.8f,0.8f,0.8f);
			player1image.color = Color.white;
			player2image.color = Color.black;
			tapButton = true;
			// player must be refreshed after every swap because Update measures the pointer
			// distance from it.
			player = Players.GetComponent<Transform> ();
		} else {
			Players = Player2;		// если жмем кнопку, то отключаем игрока 1 и включаем 
			Player1.SetActive (false);		//игрока 2 и дальше все аналогично
			Player2.SetActive (true);
			// Player2 simply takes Player1's position; this direction of the swap never spawns a
			// triangle.
			Player2.transform.position = Player1.transform.position;
			player2image.rectTransform.localScale = new Vector3 (1,1,1);
			player1image.rectTransform.localScale = new Vector3 (0.8f,0.8f,0.8f);
			player2image.color = Color.white;
			player1image.color = Color.black;
			tapButton = false;
			player = Players.GetComponent<Transform> ();
		}
	}

	private void MinusCount(){
		// Invoked 3 seconds after each spawn, freeing one slot under the limit.
		counTri--;
	}

	public void TouchEnter(bool Tenter)	// нажали ли кнопку движения
	{
		enter = Tenter;
	}

	public void TouchDown (bool Tdown)		// какая кнопка нажата (правая или левая)
	{
		down = Tdown;
	}

	public void TouchLeft ()			// установка  переменной dir = -1, когда нажата левая кнопка
	{
		dir = -1;
	}

	/// <summary>
	/// dir persists after release; Update applies it only while enter and down are both set.
	/// </summary>
	public void TouchRight()			// установка  переменной dir = 1, когда нажата правая кнопка
	{
		dir = 1;
	}		
}
