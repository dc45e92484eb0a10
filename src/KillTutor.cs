using UnityEngine;

public class KillTutor : MonoBehaviour {

	int tutoria; //количество необходимого попадания для обучения

	void OnTriggerEnter2D(Collider2D coll){		
		if (coll.name != "Star" || gameObject.name == "Kill") { //если не Star или KillTutor
			tutoria = GameObject.Find ("UI").GetComponent<Tutorial> ().tutori; //то выводится количество из Tutorial
			Tutorial tut = GameObject.Find ("UI").GetComponent<Tutorial> ();
			GameObject.Find ("UI").GetComponent<Tutorial> ().tutori = tutoria - 1; //отнимаем 1
			tut.Tutor (true);// и запускаем обучение
		}
	}
}
