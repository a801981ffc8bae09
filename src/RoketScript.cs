using UnityEngine;

public class RoketScript : MonoBehaviour {
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag=="Player"){		//Roket oyuncunun tankina carparsa oyuncu olur ve tank gorunmez olur
			// Static, so these stay set until reset; tests clear them first.
			Olum.oyuncuoldu=true;
			Olum.tankgorunmez=true;
		}
		Destroy(gameObject);						//Neye carparsa carpsin roket yok olur
	}
}
