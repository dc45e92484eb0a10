using UnityEngine;
using UnityEngine.UI;

public class Move_object : MonoBehaviour {
	public float time;//Скорость
	public float stop;//задержка на точке
	private Vector2 start;
	private Vector2 end;
	private Vector2 lengthPlatform;
	private Vector2 pos;
	float length,lenEnd,lenfStart,kof;//лайна))
	bool contact;
	private Rigidbody2D PlayerRB; //физика игрока
	private Rigidbody2D platform;//физика платформы
	bool move = true;
	bool bend = true;
	Transform platforma;
	GameObject Player;//позиция объекта
	GameObject PlPt;//позиция объекта
	LineRenderer line;//прорисовка сплошной линии
	Vector3 zero;
	Player pl;

	void Awake(){
		zero = new Vector3 (0, 0, 1) ;//коллибровка линии
		line = GetComponent <LineRenderer>();//получить линию
		pl = GameObject.Find ("UI").GetComponent<Player> ();//назначить UI
		platforma = gameObject.transform;//получить трансформ
		start = transform.position;//точка старта
		end = transform.GetChild (0).position;//точка конца
		line.SetPosition (0, (Vector3)start+zero);//назначение начала
		line.SetPosition (1, (Vector3)end+zero);//назначение конца
		platform = gameObject.GetComponent<Rigidbody2D> ();//назначение физики
		length = (start - end).magnitude;//длина линии
		lengthPlatform = (start - end)/time;//растояние
	}
	void FixedUpdate(){// вычислительные функции
		Player = pl.Players;
		if(Player!=PlPt){
			contact = false;
		}
		lenfStart = ((Vector2)platforma.position - start).magnitude;//расчет
		lenEnd = (end - (Vector2)platforma.position).magnitude;//расчет
		if (move) {
			if (lenEnd >= length && bend == true) {
				bend = false;
				move = false;
				Invoke ("Run", stop);
			}
			if (lenfStart >= length && bend == false) {
				bend = true;
				move = false;
				Invoke ("Run", stop);
			}
			if (bend == true) {
				if(contact==true){
					PlayerRB.position += lengthPlatform*Time.deltaTime;//движение игрока
				}
				platform.position += lengthPlatform*Time.deltaTime;//движение платформы
			}else {
				if(contact==true){
					PlayerRB.position -= lengthPlatform*Time.deltaTime;//двидение игрока
				}
				platform.position -= lengthPlatform*Time.deltaTime;//движение платформы
			}
		}
	}
	void Run(){
		move = true;
	}
	
	void OnCollisionEnter2D(Collision2D coll){//Сталкновение с объектом
		if (coll.gameObject.tag == "Player") {
			PlayerRB = coll.gameObject.GetComponent<Rigidbody2D> ();// назначить физику игрока
			PlPt = coll.gameObject;
			contact = true;
		}
	}
	void OnCollisionExit2D(Collision2D coll){ // отталкивание от объекта
		if (coll.gameObject.tag == "Player") {
			PlayerRB = null;//убрать физику у игрока
			contact = false;
		}
	}
}
