/*
 * Turns a trigger volume into a sentry that tracks whatever collider stays inside it, using
 * Unity's trigger callbacks, audio source and LineRenderer. Each frame, the other object's
 * distance along the facing direction selects one of three bands. Each band sets the audio pitch
 * and, when nothing blocks the view, turns and moves toward the target and draws a line to it.
 * Once all three bands have been seen and the target drops back to the threshold or below, one
 * rocket is fired.
 */
using UnityEngine;

public class EnemyVision : MonoBehaviour {

	public Material linemat;
	Vector3 targetPos;
	/// <summary>
	/// Static, so it is shared by every EnemyVision, and once set no instance fires again.
	/// </summary>
	public static bool roketat=false;
	LineRenderer lineRenderer;
	public GameObject rocketspawn;
	public GameObject tank;
	bool uyarmabasladi;
	/// <summary>
	/// These three flags are set per band and never cleared in this class.
	/// </summary>
	bool goruldu;
	bool goruldu2;
	bool goruldu3;

	/// <summary>
	/// With the default of 50, the bands are 50–75 (pitch 1.5), 75–100 (pitch 1) and above 100
	/// (pitch 0.5).
	/// </summary>
	public float viewThreshold=50;

	// Put the layers to look for on the sphere collider here.
	int layerMask = 256;

	void Start() {
		lineRenderer = gameObject.GetComponent<LineRenderer>();
		// Both ends sit on the object, so the line has zero length and stays invisible until a
		// target is seen.
		lineRenderer.SetPosition(0, transform.position);
		lineRenderer.SetPosition(1, transform.position);	
	}

	void OnTriggerStay(Collider other) {
		// Check where the player is relative to the forward vector of the trigger.
		Vector3 forward = transform.forward;
		Vector3 toOther = other.transform.position - transform.position;

		// forward is a unit vector, so dot is the projected distance; a target 80 units straight
		// ahead gives 80, which falls in the middle band.
		float dot=Vector3.Dot(forward,toOther);

		if(dot >viewThreshold && dot<viewThreshold+25){
		gameObject.audio.pitch=1.5f;
			
			// Linecast is true when a collider on layerMask lies between the two points; only a
			// clear path chases the target and shows the line.
			if(!Physics.Linecast(transform.position, other.transform.position,layerMask)) {
				Quaternion targetRotation = Quaternion.LookRotation(other.transform.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 3.5f * Time.deltaTime);
				transform.position=Vector3.MoveTowards(transform.position,other.transform.position,3.5f*Time.deltaTime);
			
				lineRenderer.SetPosition(0, transform.position);
				lineRenderer.SetPosition(1, other.transform.position);	
			}
			else{
				lineRenderer.SetPosition(0, transform.position);
				lineRenderer.SetPosition(1, transform.position);	
			
			}
			goruldu=true;	
		}
		// The comparisons are strict, so a dot of exactly 75 or 100 matches no band that frame.
		if(dot >viewThreshold+50){
			gameObject.audio.pitch=0.5f;
		Uyar();			
			if(!Physics.Linecast(transform.position, other.transform.position,layerMask)) {
				Quaternion targetRotation = Quaternion.LookRotation(other.transform.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 2f * Time.deltaTime);
				transform.position=Vector3.MoveTowards(transform.position,other.transform.position,3.5f*Time.deltaTime);
				lineRenderer.SetPosition(0, transform.position);
				lineRenderer.SetPosition(1, other.transform.position);
			}
			else{
				lineRenderer.SetPosition(0, transform.position);
				lineRenderer.SetPosition(1, transform.position);	
			}
			goruldu2=true;	
		}
		
		if(dot >viewThreshold+25 && dot<viewThreshold+50)
		{
			Uyar();
			gameObject.audio.pitch=1f;
			if(!Physics.Linecast(transform.position, other.transform.position,layerMask)) {
				Quaternion targetRotation = Quaternion.LookRotation(other.transform.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, 2f * Time.deltaTime);
				transform.position=Vector3.MoveTowards(transform.position,other.transform.position,3.5f*Time.deltaTime);
				lineRenderer.SetPosition(0, transform.position);
				lineRenderer.SetPosition(1, other.transform.position);	
			}
			else{
				lineRenderer.SetPosition(0, transform.position);
				lineRenderer.SetPosition(1, transform.position);	
			}
			
			
			
			goruldu3=true;	
		}
		
		// Fires only after every band has been entered at least once.
		if(dot <= viewThreshold && goruldu && goruldu2 && goruldu3)
		{
			Roketat();
			lineRenderer.SetPosition(0, transform.position);
			lineRenderer.SetPosition(1, transform.position);	
		}	
	
	}
	
	void OnTriggerExit(Collider other){
		lineRenderer.SetPosition(0, transform.position);
		lineRenderer.SetPosition(1, transform.position);	
		
	}

	
	// Update is called once per frame
	void Update () {
	}
	
	
		public void Roketat(){
				
		if(roketat==false)
		{
			// Stops the looping alert before launching.
			gameObject.audio.loop=false;
			gameObject.audio.Stop();		
		GameObject a=(GameObject)Instantiate(Resources.Load("Roket"),rocketspawn.transform.position,tank.transform.localRotation);
		a.rigidbody.AddForce(tank.transform.forward*100,ForceMode.Impulse);
		a.AddComponent<RoketScript>();
		// Gravity is off, so the rocket keeps the impulse's straight path.
		a.rigidbody.useGravity=false;
		roketat=true;
		Debug.Log("Bot Roket Firlatti");
		}
		
	
	}
	
	public void Uyar()
	{
		// Because the flag stays true, the alert never restarts after Roketat stops it.
		if(!uyarmabasladi){
			Debug.Log("Uyari Sesi Basladi");
			gameObject.audio.clip=Resources.Load("tankalert") as AudioClip;
			gameObject.audio.loop=true;
			gameObject.audio.Play();
			uyarmabasladi=true;
		}
	}
}
