/*
 * When a Player enters the trigger, compares the entry angle with the corner angle to pick the
 * side that was hit. It then plays a splash and spawns WaterParticl, offset and rotated toward
 * that side. The water flag allows one splash per entry and is reset on exit.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	Quaternion Rotate; 
	public AudioClip Bryz;
	Vector2 centr;
	Vector2 direct;
	float angle;
	float angleWater;
	float offsetY;
	float offsetX;
	bool water = true;


	void Start () {
	 centr = transform.localScale/2;
	 // This is the angle from the centre to the top-right corner, the boundary between side and
	 // top or bottom hits. For example, a 4 by 2 scale gives atan2(1, 2), about 26.6 degrees.
	 angleWater= Mathf.Atan2(centr.y, centr.x)*Mathf.Rad2Deg;
 }
	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.gameObject.tag == "Player" && water) {
			direct = coll.transform.position-transform.position;
			 angle = Mathf.Atan2(direct.y, direct.x)*Mathf.Rad2Deg;
			offsetX=0;
			offsetY=0;
			if (angle>angleWater && angle<180-angleWater){
				offsetY=-0.5f;
				Rotate=Quaternion.Euler(-90, 0, 0);
			}
			else
			if (angle<-angleWater && angle>-180+Mathf.Abs(angleWater)){
				offsetY=0.5f;
				Rotate=Quaternion.Euler(90, 0, 0);
			}
			else
			if (angle>180-angleWater && angleWater>0 || angle<-180+Mathf.Abs(angleWater)){
				offsetX=0.5f;
				Rotate=Quaternion.Euler(0, -90, 0);
			}
			else
			if (angle<angleWater && angleWater>0 || angle>angleWater && angleWater<0){
				offsetX=-0.5f;
				Rotate=Quaternion.Euler(0, 90, 0);
			}
			
			AudioManager.instance.EfectSound (Bryz);
		Instantiate (Resources.Load ("WaterParticl"), 
		             new Vector3 (coll.transform.position.x+offsetX, coll.transform.position.y+offsetY, -2), Rotate);
		water = false;
		}
	}
	void OnTriggerExit2D (Collider2D coll) {
		if (coll.gameObject.tag == "Player") {
			water=true;
		}
	}
}
