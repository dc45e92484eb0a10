using UnityEngine;

public class Move_Saw : MonoBehaviour {
	
	private Transform Saw; //пила - трансформ
	Vector3 start;//начальная позиция
	Vector3 end;//конечная позиция
	public float time;//Скорость
	public float Run;//Задержка начала
	bool run;
	bool bend = true;
	
	void Awake(){
		Saw = gameObject.transform;
		start = transform.position;//Назначение точки старта
		end = transform.GetChild (0).position;//Назначение точки конца
	}
	void Start(){
		Invoke ("StartRun", Run);//старт через время
	}
	void Update(){
		if((end-Saw.position).magnitude>(start-end).magnitude){//если пила прошла весь путь от старта до конца
			bend = false;
		}	
		if((Saw.position-start).magnitude>(start-end).magnitude){//если пила вернулась в начальное положение
			bend = true;
		}
		if (bend&&run) {
			Saw.position += (start-end)/time*Time.deltaTime;//двигать из конца в старт
		} else if(run){
			Saw.position += (end-start)/time*Time.deltaTime;//двигать из старта в конец
		}
	}
	void StartRun(){
		run = true;
	}
}
