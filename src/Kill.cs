/*
 * On a collision, decides whether a Star or the player dies, or whether this object is destroyed
 * with an effect and a sound.
 */
using UnityEngine;

public class Kill : MonoBehaviour {
	public AudioClip StarUdar;

	void OnCollisionEnter2D(Collision2D coll){		
		if (coll.gameObject.name == "Star") { //Что взаимодействует с объектом
			int udar = coll.gameObject.GetComponent<Star> ().udar;
			if(gameObject.name == "Dno"){
				Dead(coll.gameObject);
			}else if(udar <= SPlayerPrefs.GetInt("LevelStar")+3){
				DeadEnemy();
			}else{
				Dead(coll.gameObject);
			}
		}else if (coll.gameObject.tag == "Player") {
			Dead(coll.gameObject);
		}
	}
	/// <summary>
	/// Hides the sprite only and leaves the object in place.
	/// </summary>
	void Dead(GameObject coll){ //если игрок
		UILogik.instance.Kill ( coll.transform.position,coll.transform.rotation); //то запуск префаба убийства
		coll.gameObject.GetComponent<SpriteRenderer> ().enabled = false; //отключения спрайта
	}
	void DeadEnemy(){ //если враг
		Instantiate (Resources.Load("DeadEnemy"), new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, -3), gameObject.transform.rotation);
		AudioManager.instance.EfectSound (StarUdar);
		Destroy (this.gameObject);
	}
}
