using UnityEngine;

public class Olum : MonoBehaviour {
	
	public static bool oyuncuoldu = false;	//Direkt baska scripttende degiskeni kullanabilmek icin static kullandik
	
	public static bool tankgorunmez;	
	public GameObject buton1;				//Tum gerekli bilgileri unity de gameobjelerin icine yerlestirip(dragdrop sayesinde) burada kullaniyoruz
	public GameObject buton2;
	public GameObject buton3;
	public GameObject buton4;
	public GameObject buton5;
	public GameObject buton6;
	public GameObject buton7;
	public GameObject buton8;
	public GameObject buton9;
	public GameObject butonmenu;
	public GameObject tankrenderer;
	public GameObject tank;
	public GameObject rocketspawnlazer;
	public GameObject yazi;
	public GameObject direksiyon;
	
	void Start () {
		
		if(Menu.tiltacik){						// menu scriptte bulunan secilen kontrol tipine gore direksiyonu aciyor/kapiyor
			
			direksiyon.SetActive(false);
		}
		
		// Checked after tilt, so if both flags are set the wheel ends up shown. If neither is set,
		// it keeps its state from the scene.
		if(Menu.steeracik){
			
			direksiyon.SetActive(true);
			
		}
	}
	
	
	void Update () 
	{
		// Reapplied every frame while the flag stays true. Nothing here turns the buttons back on
		// when it becomes false.
		if(oyuncuoldu){								// eger oyuncu oldu <<<<<<bu durum baska scriptten ulasiliyor ve sadece oldugunde true oluyor diger zamanlarda false oluyor
			
			buton1.SetActive(false);			
			buton2.SetActive(false);			
			buton3.SetActive(false);				//Oldugumuz takdirde butonlari yukaridaki gameobjeleri kullanarak kapatiyoruz
			buton4.SetActive(false);
			buton5.SetActive(false);
			buton6.SetActive(false);
			buton7.SetActive(false);
			buton8.SetActive(false);
			buton9.SetActive(false);
			direksiyon.SetActive(false);
			
			butonmenu.SetActive(true);					// anamenuye geri donusumuz icin gerekli butonu actik
			
			yazi.SetActive(true);					//Oldukten sonra cikacak yaziyi actik
		}
		
		// Nothing in this class turns kinematic off or shows the model again.
		if(tankgorunmez)
		{
			tank.rigidbody.isKinematic = true;		// havada asili kalmasi icin rigibody kinematik olarak acilir(rigibody varsayilan olarak yerCCekimi yapar)
			
			tankrenderer.SetActive(false);			// Tankin gorselligi icinde ki rendereri kapatarak tankin gorunmesini engeliyoruz bu sayede ateslerken boylesine komik gorunmuyor
			rocketspawnlazer.SetActive(false);
		}
	}
	
	
	
}
