using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerControllerPelveza : MonoBehaviour {
	/* float		-> jedan broj */
	/* Vector3 		--> imamo x, y, z */

	private HPManager				HPPlayer;
	private AudioSource         audioo;


	/* serialized variables --> UNITY inspector */

	/* FLOATS */

	public float		walkSpeed = 0.15f;
	public float		turnSmoothing = 3.0f;
	public float		aimTurnSmoothing = 15.0f;
	public float		speedDampTime = 0.1f;

	public float		jumpHeight = 5.0f;
	public float		jumpCooldown = 1.0f;

	/* seriziraj slider Player --> pokazuje HP Bar */
	public Slider		sliderHP;

	/* INTEGERS */
	public int			damageDealt;
	public int			damageRecevied;


	/* ostale ne seriziralne varijable */
	private float 		speed;
	private Vector3 	lastDirection;
	private SphereCollider		SphereForHit;

	public GameObject	LightAttackSphere;
	public GameObject	HardAttackSphere;
	public GameObject	VeryHardAttackSphere;
	public GameObject	ShootAttackBox;


	/* varijable za cuvanje animacija i method pointers */
	private Animator		anim;
	private int				speedFloat;
	private int				jumpBool;
	private int				hFloat;
	private int				vFloat;
	private int				aimBool;

	private int				animAttLight;
	private int 			animAttLightCombo;
	private int				animAttHard;
	private int				animAttHardCombo;
	private int				animJump;
	private int				animShoot;
	private int				animGotHit;
	private int				animDeath;

	private int				animRun;

	private bool			canShoot = true;

	/* Kamera za rotaciju */
	private Transform cameraTransform;


	/* bool i float - nema serializacije */
	private float 			h;
	private float			v;
	private float 			runSprint;
	private bool 			aim;
	private bool 			attackLight;
	private bool 			attackHard;
	private bool 			jump;
	private bool 			shoot;
	private bool			gotHit;
	private bool			isDead;
	private bool			canUseAxis;
	private bool 			isMoving;

	public float 			jumpStrengthModificator;

	public					AudioClip zvukSablje; 
	public 					AudioClip zvukKubure;  


	/*	Inicijalizacija svih varijabli, animacija i trazenja tagova.
		pre upotrebe, moraguraditi Get/Find komponente...  
		*/

	public void Inicijalizacija(){

		audioo = GetComponent<AudioSource> ();
		/* GetComponent - component Finder */
		anim = GetComponent<Animator>();
		// Camera.main needs a camera tagged MainCamera when Start runs.
		cameraTransform = Camera.main.transform;
		HPPlayer = GetComponent<HPManager>();
	


		/* Animation Params for Animator Method Shorts */
		speedFloat = Animator.StringToHash("Speed");
		// Hash strings must match the Animator parameter names exactly.
		hFloat     = Animator.StringToHash("H");
		vFloat     = Animator.StringToHash("V");



		animAttLight = Animator.StringToHash("ATT_LIGHT");
		animAttLightCombo = Animator.StringToHash("LIGHT_COMBO");

		animAttHard = Animator.StringToHash("ATT_HARD");
		animAttHardCombo = Animator.StringToHash("HARD_COMBO");

		animJump	 = Animator.StringToHash("JUMP");

		animShoot	 = Animator.StringToHash("SHOOT");

		animGotHit   = Animator.StringToHash("GOT_HIT");
		animDeath	 = Animator.StringToHash("DEAD");

		animRun		 = Animator.StringToHash("RUN");

		SphereForHit = GetComponent<SphereCollider>();



	}

	// Use this for initialization
	void Start () {
		Inicijalizacija();
	}
	
	// Update is called once per frame
	void Update () {

		// Axes are read only while canUseAxis is false; OnOffAxis flips it, and while it is true
		// movement input is forced to zero.
		if(!canUseAxis) {
			h = Input.GetAxis ("Horizontal");
			v = Input.GetAxis ("Vertical");
		} else {
			h = 0; v = 0;
		}

		runSprint		= Input.GetAxis ("Run");
		attackLight     = Input.GetButtonDown ("Attack_Light");
		attackHard		= Input.GetButtonDown ("Attack_Hard");
		jump     		= jump || Input.GetButtonDown ("Jump");
		shoot    		= Input.GetButtonDown ("Shoot");

		// Values within 0.1 of zero count as idle, which gives a stick dead zone.
		isMoving = Mathf.Abs (h) > .1 || Mathf.Abs (v) > .1;

		AttackLogic();
	


	}

	/* SAMO sa fizikom u Fixed Update --> fiksan frame update..*/
	void FixedUpdate(){

		// RUN is set only when the Run axis reads exactly -1.
		if (runSprint == -1) {
			anim.SetBool	(animRun, true);
		
		} else {
			anim.SetBool(animRun, false);
		}
		
		anim.SetFloat (hFloat, h);
		anim.SetFloat (vFloat, v);

		MovementManagement (h, v, false);

		JumpManagement ();
	
	}


	void JumpManagement(){
		if (jump) {
			anim.SetBool(animJump, true);
			// Pushes along world forward, not the facing direction. At speed 0 (idle) the force is
			// zero. For example, walkSpeed 0.15 and modificator 100 give 15 on +Z.
			GetComponent<Rigidbody>().AddForce(Vector3.forward*jumpStrengthModificator*speed);
			jump = false;
		}
		else
			anim.SetBool(animJump, false);
	
	}

	/* Metoda za kontrolu animacija i kombinacije napada */ 
	void AttackLogic(){
		/* LIGHT ATTACK: -1 bez kombinacije, inace kombinacija */ 
		if (attackLight) {
			anim.SetBool(animAttLight, true);
			// DoAttack returning -1 means no combo; the combo flag stays set until
			// TurnOffLightCombo clears it.
			if(ComboCtrl.instance.DoAttack(AttackType.ATTACK_LIGHT) != -1) { anim.SetBool(animAttLightCombo, true); }
		} else { anim.SetBool(animAttLight, false); }


		/* HARD ATTACK Set akciju za combo */
		if(attackHard){
			anim.SetBool(animAttHard, true);
			// Same rule as the light attack; the flag is cleared by TurnOffHardCombo.
			if(ComboCtrl.instance.DoAttack(AttackType.ATTACK_HARD) != -1 ) { anim.SetBool(animAttHardCombo, true); }
		} else { anim.SetBool(animAttHard, false); }

		if (shoot && canShoot) {
			anim.SetBool (animShoot, true);
			canShoot = false;
			// Started by name, so renaming the coroutine breaks the cooldown without a compile
			// error.
			StartCoroutine ("CanShootCooldown");
		} else
			anim.SetBool(animShoot, false);
	}

	/* Metoda za postavljanje akcija kao sto su sprint, trcanje */

	void MovementManagement(float horizontal, float vertical, bool sprinting){
		Rotating (horizontal, vertical);



		/* Brzina je jednaka velikosti i implementiraj damping */
		/* Velicini brzine podes nebice ti veliki posao ako namestis u Unity Inspectoru damping i velicinu Walk Speed*/

		if (isMoving) {
			if(sprinting) {

			} else {
				speed = walkSpeed;
			}

			// Damped while moving, but reset to 0 at once when input stops.
			anim.SetFloat(speedFloat, speed, speedDampTime, Time.deltaTime);
		
		
		} else {
			speed=0;
			anim.SetFloat(speedFloat, 0);
		}


	}

	Vector3 Rotating (float horizontal, float vertical){
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		forward = forward.normalized;

		/* Rotacija leve strane, desne, i izmedju osa leve i desne gde se nalazi player ;) */
		Vector3 rightOfC = new Vector3(forward.z, 0, -forward.x);
		// Right is forward turned 90 degrees about Y, so forward (0,0,1) gives (1,0,0). Forward
		// keeps the camera pitch, so targetDirection can tilt.
		Vector3 targetDirection = forward * vertical + rightOfC * horizontal;


		float rotationSpeed = turnSmoothing;

		/* rotacija SLERP efektom */
		if (isMoving && targetDirection != Vector3.zero) {
			Quaternion QtargetDir = Quaternion.LookRotation(targetDirection, Vector3.up);
			// The Slerp factor is turnSmoothing times step time: in FixedUpdate at 0.02 s, 3.0
			// covers 0.06 of the remaining turn per step.
			Quaternion newRotation = Quaternion.Slerp(GetComponent<Rigidbody>().rotation, QtargetDir, rotationSpeed * Time.deltaTime);
			GetComponent<Rigidbody>().MoveRotation(newRotation);
			// Remembered so Repositioning can keep turning toward it after input drops.
			lastDirection = targetDirection;

		} 

		/* Repositioning se desava kada su obe ose manje od .9f */
		if( !(Mathf.Abs (h) > .9f) && !(Mathf.Abs (v) > .9f) ) {
			// Reads the fields h and v, not the parameters; runs whenever neither axis exceeds
			// 0.9, including when idle.
			Repositioning();
		}

		return targetDirection;



	}

	/* REPOZICIJA prema lastDirection, kada je horizontalna i vertikalna osa manja od .9f */

	void Repositioning(){

		Vector3 repositioning = lastDirection;
		if (repositioning != Vector3.zero) {
			// Pitch is dropped so the body only turns about the vertical axis.
			repositioning.y = 0;
			Quaternion targetForw = Quaternion.LookRotation(repositioning, Vector3.up);
			Quaternion newRotation = Quaternion.Slerp(GetComponent<Rigidbody>().rotation, targetForw, turnSmoothing*Time.deltaTime );
			GetComponent<Rigidbody>().MoveRotation(newRotation);
		
		}
	}




	/* GOT HIT ANIMACIJA */ 

	public void AnimGotHit(int damage){

		/* Kada te udare - ugasi sve spherove */
		LightAttackSphere.SetActive (false);			
		// All attack volumes are turned off first so an interrupted swing or shot cannot keep
		// hitting.
		VeryHardAttackSphere.SetActive (false);
		HardAttackSphere.SetActive (false);
		ShootAttackBox.SetActive (false);

		// Only a hit that leaves HP above 0 plays the hit animation; reaching 0 or below is death,
		// as HPManager.TakeDamage counts it.
		if (HPPlayer.hp - damage > 0) {
			anim.SetBool(animGotHit, true);
			HPPlayer.hp -= damage;
			sliderHP.value = HPPlayer.hp;
						
		} else {
			HPPlayer.hp -= damage;
			sliderHP.value = HPPlayer.hp;
			AnimIsDead();
		}
	}

	public void AnimIsDead(){
		anim.SetBool(animDeath, true);
		// Disabling the capsule stops further collisions on the dead body.
		GetComponent<CapsuleCollider>().enabled = false;
		// Called by name after 3 seconds, so renaming restart breaks it silently.
		Invoke ("restart", 3.0f);
	}

	void restart(){
		SceneManager.LoadScene (0);
	}
	/* STOP AXIS / START AXIS GOT HIT */
	


	void OnOffAxis(){
		canUseAxis = !canUseAxis;
	}


	/* HIT BOX ZA HITOVANJE DAMAGE ANIMACIJA (spherecollider) */
	public void EnableColliderHit(){
		SphereForHit.enabled = true;
	}


	public void DisableColliderHit(){
		SphereForHit.enabled = false;
	
	}

	public void EnableColliderHitShoot(){
		// The clip is swapped before Play, so shot and sword sounds share one AudioSource and
		// restart it.
		audioo.clip = zvukKubure;
		audioo.Play ();
		ShootAttackBox.SetActive (true);
	}
	
	
	public void DisableColliderHitShoot(){
		ShootAttackBox.SetActive (false);
	}


	void OnTriggerEnter(Collider coll){
		// Only logs the contact; no damage is applied here.
		if(coll.gameObject.layer == 9){
			print("Udario sam  " + coll.name );
		}
	}



	
	/* SVA SPHERE COLLIDERS ZA ATTACK --> kreira se nova animacija, pa mora da se vrati metoda pointer napad kombo */
	void TurnOffLightCombo(){
		anim.SetBool (animAttLightCombo, false);
	}

	void TurnOffHardCombo(){
		anim.SetBool (animAttHardCombo, false);
	}


	public void EnableLightSphere(){
		audioo.clip = zvukSablje;
		audioo.Play ();
		LightAttackSphere.SetActive (true);
	}
	
	public void DisableLightSphere(){
		LightAttackSphere.SetActive (false);
	}
	
	public void EnableHardSphere(){
		audioo.clip = zvukSablje;
		audioo.Play ();
		HardAttackSphere.SetActive (true);
		
	}
	
	public void DisableHardSphere(){
		HardAttackSphere.SetActive (false);
	}

	public void EnableVeryHardSphere(){
		audioo.clip = zvukSablje;
		audioo.Play ();
		VeryHardAttackSphere.SetActive (true);
		
	}
	
	public void DisableVeryHardSphere(){
		VeryHardAttackSphere.SetActive (false);
	}

	/* Coroutine za cooldown pucanja */
	IEnumerator CanShootCooldown(){
		// Shooting stays locked for 4 seconds after each shot.
		yield return new WaitForSeconds (4.0f);
		canShoot = true;
	}


	/* Resetuj animaciju da se ne ponavlja */
	public void HitOrDeadStopAnimRepeat(){
		// Clears both flags so the hit and death states do not retrigger.
		anim.SetBool(animDeath, false);
		anim.SetBool(animGotHit, false);
	}
}
