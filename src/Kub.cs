using UnityEngine;


public class Kub : MonoBehaviour {
	private Rigidbody2D R2D; //физика
	private Player Player; //UI
	Vector2 gravity;//вектор гравитации
	Vector2 left;//вектор в лево
	Vector2 right;//вектор в право
	int index,maxSpeed;//фактор уровней дизайна, и максимальная скорость
	int Run; //скорость
	public Sprite[] Pack1;//массивный спрайты 1
	public Sprite[] Pack2;//массивный спрайты 2
	public Sprite[] Pack3;//массивный спрайты 3
	string save; //сохранение
	SpriteRenderer SR;//отображение спрайта
	public AnimatorOverrideController[] Control; // необходимые аниматоры
	private int layerMask = 1 << 12; //маска для взаимодействия

	void Awake(){
		maxSpeed = 5;
		R2D = gameObject.GetComponent<Rigidbody2D> ();//назначить физику
		Player = GameObject.Find ("UI").GetComponent <Player>();//назначить UI
		SR = gameObject.GetComponent<SpriteRenderer> ();// назначить SpriteRenderer
		R2D.mass = 10;//назначить массу
	}
	void Start(){
		Texture ();//Назначить нужный спрайт
	}
	void Update () {
		
		//Управление
		if (gravity.x != 0 || gravity.y != 0) {
			Run = (Player.Mowe)*maxSpeed;
			R2D.gravityScale = 0;			
		} else {
			R2D.velocity = new Vector2 (Player.Mowe*maxSpeed, R2D.velocity.y);
			Run = 0;
			R2D.gravityScale = 1f;
		}
		if (Run > 0) {
			R2D.velocity = right * Run;
		} else if (Run < 0) {
			R2D.velocity = left * -Run;
		}
	}
	void FixedUpdate () {
		Gravity ();//привязка
		R2D.AddForce (gravity * 1000); // притяжение к объекту
		R2D.velocity = new Vector2 (Mathf.Clamp (R2D.velocity.x, -15f, 15f), Mathf.Clamp (R2D.velocity.y, -15f, 15f)); // ограничения скорости
	}
		
	void Gravity(){//привязка
		gravity = new Vector2 (0, 0);//привязка исчезает на время
		int n = 36; // поиск точки через 36 часов перед собой
		float angle = 0; //начальный угол
		for (int i = 0; i < n; i++){
			Vector2 p = new Vector2 (Mathf.Sin (angle), Mathf.Cos (angle)); //Расчет точки для поиска
			angle += 2 * Mathf.PI / n; //добавка цикла
			RaycastHit2D hit = Physics2D.Raycast (transform.position, p, 1, layerMask); //запуск рей
			if (hit.collider) {
				gravity += hit.point -(Vector2)transform.position; // расчет необходимой гравитации
			}
		}
		gravity.Normalize ();// нормализация
		gravity.x = Mathf.Round ( gravity.x *10)/10;//расчет по иксу
		gravity.y = Mathf.Round ( gravity.y *10)/10;//расчет по игрику
		right = new Vector2 (-gravity.y, gravity.x);//идет в право
		left = new Vector2 (gravity.y, -gravity.x);//идет в лево
		RaycastHit2D rC = Physics2D.Raycast (transform.position, right, 1.5f, layerMask);//нужен для того чтоб не залипал на поверхности
		RaycastHit2D lC = Physics2D.Raycast (transform.position, left, 1.5f, layerMask);//нужен для того чтоб не залипал на поверхности
		if (rC.collider) {
			left = rC.normal;
		}
		if (lC.collider) {
			right = lC.normal;
		}
	}
	void Texture(){
		save = SPlayerPrefs.GetString("SaveScin");
		int level = Application.loadedLevel-4;
		if (level >= 1 && level <= 20) {
			for(int x = (index)*10; x < (index+1)*10;x++){
				int Tex1 = int.Parse(save.Substring(x,1));
				if(Tex1 == 1){
					SR.sprite = Pack1 [x-(index)*10];
				}
			}
		}
		if (level >= 21 && level <= 40) {
			for(int x = (index+1)*10; x < (index+2)*10;x++){
				int Tex2 = int.Parse(save.Substring(x,1));
				if(Tex2 == 1){
					SR.sprite = Pack2 [x-(index+1)*10];
				}
			}
		}
		if (level >= 41 && level <= 60) {
			for(int x = (index+2)*10; x < (index+3)*10;x++){
				int Tex3 = int.Parse(save.Substring(x,1));
				if(Tex3 == 1){
					gameObject.GetComponent<Animator> ().runtimeAnimatorController = Control [x-(index+2)*10];
				}
			}
		}
		if (level >= 61 && level <= 80) {
			for(int x = (index+3)*10; x < (index+4)*10;x++){
				int Tex4 = int.Parse(save.Substring(x,1));
				if(Tex4 == 1){
					SR.sprite = Pack3 [x-(index+3)*10];
				}
			}
		}
	}
}
