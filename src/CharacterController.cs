/*
 * Flies a helicopter. Update reads on-screen button flags, falling back to the keyboard axes, into
 * forwardInput and upInput, sets engine volumes and the tilt target, and wraps the position across
 * the map edges. FixedUpdate turns those stored inputs into velocity-change forces while fuel
 * lasts, burns fuel, shows the fuel percentage, damps horizontal speed, adds a downward force and
 * eases the model toward its facing and tilt. The first collision of a round locks controls and
 * tells gameController.OnLanding whether it touched a landingPlace after entering a trigger, plus
 * the impact speed. Explode, NewRound and Restart hide, re-show and reset the craft between
 * rounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterController : MonoBehaviour
{

    /// <summary>
    /// This is not a time. Run applies thrust only when the absolute value of an input exceeds it.
    /// Buttons push the input to 1, which passes. A keyboard axis still ramping at 0.2 applies no
    /// force.
    /// </summary>
    public float inputDelay = 0.3f;
    public float upVel = 12f;
    public float forwardVel = 12f;
    public float rotateVel = 100f;
	public Vector3 velMax = new Vector3 (0, 30);

	public AudioSource engineAudioSource;
	public AudioSource accelerateAudioSource;
	public AudioSource accelerateForward;
	public AudioSource audioSource;
	public AudioClip landingSound;
    public AudioClip explodeSound;
    public AudioClip accelerateSound;
	public AudioClip flyingAroundSound;

	public Text txtFuel;

	public MeshRenderer meshHelicopter;
	public MeshRenderer meshHelice1;
	public MeshRenderer meshHelice2;

	/// <summary>
	/// This is the cap for fuel and the denominator of the fuel display. A fuel of 300 shows "050
	/// %".
	/// </summary>
	private float MAX_FUEL = 600f;
	public float dragFactor;

	public Transform helicopter;
	public GameObject explodedHelicopter;

	private float fuel;
	public float fuelBurningRate;

	private bool directionRight = true;
	private bool controlsLocked = false;

	private bool landingGear;
	private bool colliderOneTime;

	private Quaternion targetRotation;
	private Rigidbody rBody;

	/// <summary>
	/// This is the number of seconds a single button must be held, after facing the other way,
	/// before thrust resumes in the new direction.
	/// </summary>
	private float DELAY_DIRECTION = 0.1f;

    public float speedRotation;

    private float buttonForwardForce = 2f;
    private float buttonTurnForce = 2f;
    private Quaternion targetRight = Quaternion.Euler(new Vector3(30f, 90f, 0f));
    private Quaternion targetLeft = Quaternion.Euler(new Vector3(30f, 270f, 0f));
    private float forwardInput, upInput;
	private float direction;
	private bool pressingRight;
	private bool pressingLeft;

    public Engine gameController;
    public ParticleSystem psExplosion;

    private Vector3 propulsorForce;

    // Use this for initialization
    void Start()
	{
		// Any value set in the inspector for fuelBurningRate is overwritten with 5 here.
		fuel = MAX_FUEL;
		fuelBurningRate = 5f;
		setUpAudioSource ();

		targetRotation = helicopter.transform.rotation;

		// Without a Rigidbody, only an error is logged and rBody stays null.
		if (gameObject.GetComponent<Rigidbody>()) {
			rBody = gameObject.GetComponent<Rigidbody> ();
		} else {
			Debug.LogError ("Objeto necessita de um RigidBody");
		}

		forwardInput = 0f;
		upInput = 0f;
	}

    // Looks for the input
    private void GetInput()
    {
		// Once locked, only the idle engine volumes are set. The inputs that OnCollisionEnter
		// zeroed keep their values.
		if (controlsLocked) {
			standBySound ();
			return;
		}

		// Os dois botões foram pressionados
		if (pressingRight && pressingLeft) {
			direction = DELAY_DIRECTION;
			acceleratingSound ();
			forwardInput = 0f;
			upInput += buttonForwardForce;
			if (upInput > 1f) {
				upInput = 1f;
			}
		} else {
			upInput = 0f;
			// Apenas o botão da direita
			if (pressingRight) {
				// When reversing, direction counts down by the frame time. While it stays above
				// zero, the early return skips everything below, so forwardInput keeps its
				// previous value. At 60 fps, 0.1 s is about 6 frames.
				if (!directionRight) {
					direction -= Time.deltaTime;
					if (direction <= 0f) {
						direction = DELAY_DIRECTION;
					} else {
						return;
					}
				}
				acceleratingSound ();
				directionRight = true;
				// A force of 2 saturates the input to ±1 in a single frame.
				forwardInput += buttonTurnForce;
				if (forwardInput > 1f) {
					forwardInput = 1f;
				}
			} else if (pressingLeft) {
				// Apenas o botão da esquerda
				if (directionRight) {
					direction -= Time.deltaTime;
					if (direction <= 0f) {
						direction = DELAY_DIRECTION;
					} else {
						return;
					}
				}
				acceleratingSound ();
				directionRight = false;
				forwardInput -= buttonTurnForce;
				if (forwardInput < -1f) {
					forwardInput = -1f;
				}
			} else {
				// Se não entrou em nenhuma das opções significa que o jogo está no modo PC
				forwardInput = 0f;
				// With no button held, forward input and the timer are cleared. The keyboard
				// checks below then decide the input.
				direction = DELAY_DIRECTION;
				standBySound ();
			}
		}
			
        // Vertical
        if (upInput == 0) {
            // The keyboard axes are read only when the buttons left an input at zero, so buttons
            // take precedence.
            upInput = Input.GetAxis("Vertical");
		}

        // Horizontal
        if (forwardInput == 0) {
            forwardInput = Input.GetAxis("Horizontal");
			// Keyboard steering flips the facing at once, without the reversal delay.
			if (forwardInput > 0) {
				directionRight = true;
			} else if (forwardInput < 0) {
				directionRight = false;
			}
        }

		// Atualizando rotação do helicopter
		if (forwardInput != 0) {
			// While moving sideways, the target pitch is 30°; when idle it is 0°. Yaw is 90° for
			// right and 270° for left.
			targetRight = Quaternion.Euler (new Vector3 (30f, 90f, 0f));
			targetLeft = Quaternion.Euler (new Vector3 (30f, 270f, 0f));
			// With an empty tank, the input is cleared after the facing has already been set, so
			// the craft still turns but gets no thrust.
			if (fuel <= 0) {
				forwardInput = 0;
				standBySound ();
			} else {
				acceleratingSound ();
			}
		} else {
			targetRight = Quaternion.Euler (new Vector3 (0f, 90f, 0f));
			targetLeft = Quaternion.Euler (new Vector3 (0f, 270f, 0f));
			standBySound ();
		}

		// Verifica se o foguete está acelerando
		if (upInput != 0) {
			if (fuel <= 0) {
				upInput = 0;
				standBySound ();
			} else {
				acceleratingSound ();
			}
		}

	}

	// Metodo que detecta a colisão com os LandingGears
	private void OnTriggerEnter (Collider other)
	{
		// Any trigger sets this flag. Only NewRound clears it, and OnCollisionEnter needs it for a
		// valid landing.
		landingGear = true;

	}

	// Metodo que controla o som de aceleração do foguete
	private void acceleratingSound ()
	{
		// The volumes are rewritten on every call. Horizontal input overrides the vertical value
		// of 2 with 1 and also enables the forward sound.
		engineAudioSource.volume = 0f;
		if (upInput != 0) {
			accelerateAudioSource.volume = 2f;
		}
		if (forwardInput != 0) {
			accelerateAudioSource.volume = 1f;
			accelerateForward.volume = 0.8f;
		}
	}

	// Metodo que controla o som do Motor
	private void standBySound ()
	{
		engineAudioSource.volume = 1f;
		accelerateAudioSource.volume = 0f;
		accelerateForward.volume = 0f;
	}

    // Fixed update is called in sync with physics
    private void FixedUpdate()
    {
        Run();
		// With the "000" format, 600 fuel shows "100 %" and 300 shows "050 %".
		txtFuel.text = returnPercent (fuel, MAX_FUEL).ToString ("000") + " %";
		if (fuel <= 0) {			
			txtFuel.color = Color.red;
		}

		// Drag damps only x on each physics step. With dragFactor 0.05, a speed of 20 becomes 19.
		// Vertical speed is left to the thrust and the downward force.
		Vector3 vel = rBody.velocity;
		// Aplicando drag
		vel.x *= 1f - dragFactor;
		rBody.velocity = vel;

		// Gravidade
		rBody.AddForce (Vector3.down * 10f);		

		// Chama metodo que realiza a rotação do corpo todo do helicopter
		RotateChopter ();
    }

	private float returnPercent(float value, float total)
	{
		return 100 * value / total;
	}

    // Update is called once per frame
    void Update()
    {
        // Input is sampled every frame, but forces are applied from the stored values only in
        // FixedUpdate.
        GetInput();
		Turn ();

		// Faz teleporte quando a nave chega nas margens do mapa
		Teleport ();
    }

    // Run
    private void Run()
    {
		// Aceleração vertical
		if (fuel > 0 && Mathf.Abs (upInput) > inputDelay) {
			// VelocityChange ignores mass and adds upVel units/s on every physics step the input
			// is held. Fuel burns on each such step.
			rBody.AddForce(transform.up * upVel, ForceMode.VelocityChange);
			BurnFuel ();
		}

		// Movimentação horizontal
		if (fuel > 0 && Mathf.Abs (forwardInput) > inputDelay) {			
				
			// The push uses this object's forward axis, not the tilted helicopter model.
			if (forwardInput > 0) {
				// direita				
				rBody.AddForce (transform.forward * forwardVel, ForceMode.VelocityChange);
				BurnFuel ();
			} else if (forwardInput < 0) {
				// esquerda					
				rBody.AddForce(-transform.forward * forwardVel, ForceMode.VelocityChange);
				BurnFuel ();
			} 
		}
    }

    // Collision
    void OnCollisionEnter(Collision collision)
    {
        // Inputs are cleared on any collision.
        forwardInput = upInput = 0;

		// Only the first collision of a round reports. NewRound sets controlsLocked back to false.
		if (!controlsLocked) {

			engineAudioSource.Stop();
			audioSource.PlayOneShot (landingSound);
			meshHelice1.gameObject.GetComponent<HeliceRotation> ().rotate = false;
			meshHelice2.gameObject.GetComponent<HeliceRotation> ().rotate = false;
			// A valid landing needs the other object tagged landingPlace and an earlier trigger
			// entry. The impact is the relative velocity magnitude.
			gameController.OnLanding (collision.gameObject.tag == "landingPlace" && landingGear, collision.relativeVelocity.magnitude);
			controlsLocked = true;
		}
    }

	// Isntancia a explosão
	public void Explode(){

		// This locks controls, plays the blast, shows the wreck object and hides the three meshes.
		// NewRound restores them.
		controlsLocked = true;
		audioSource.Stop ();
		audioSource.volume = 1f;
		audioSource.PlayOneShot (explodeSound);
		psExplosion.Play (true);
		explodedHelicopter.SetActive (true);
		meshHelicopter.enabled = false;
		meshHelice1.enabled = false;
		meshHelice2.enabled = false;

	}

	private void setUpAudioSource()
	{
		standBySound ();
	}

    /// <summary>
    /// A full reset: fuel is refilled before NewRound, so its +18 bonus is capped away. Each entry
    /// in invisible.invisibleList is restarted as well.
    /// </summary>
    public void Restart()
    {
		setUpAudioSource ();
		audioSource.Stop ();
        psExplosion.Stop();
		txtFuel.color = Color.white;
        fuel = MAX_FUEL;
        NewRound();
		for (int i = 0; i < invisible.invisibleList.Count; i++) {
			invisible.invisibleList [i].Restart ();
		}
    }

    /// <summary>
    /// Fuel carries over between rounds plus 18, capped at 600. For example, 100 becomes 118 and
    /// 590 becomes 600. isKinematic is cleared because a successful landing sets it.
    /// </summary>
    public void NewRound()
    {
		psExplosion.Stop ();
		audioSource.Stop ();
		engineAudioSource.Play ();
		meshHelicopter.enabled = true;
		meshHelice1.enabled = true;
		meshHelice2.enabled = true;
		controlsLocked = false;
		explodedHelicopter.SetActive (false);
		rBody.isKinematic = false;
		landingGear = false;
		colliderOneTime = false;
		// Only the model child is recentred here; the root is positioned elsewhere.
		helicopter.localPosition = Vector3.zero;

		if (directionRight) {
			helicopter.localRotation = Quaternion.Euler (Vector3.zero);
		} else {
			helicopter.localRotation = Quaternion.Euler (new Vector3 (0f, 180f, 0f));
		}
		fuel += 18;
		if (fuel > MAX_FUEL) {
			fuel = MAX_FUEL;
		}
		meshHelice1.gameObject.GetComponent<HeliceRotation> ().rotate = true;
		meshHelice2.gameObject.GetComponent<HeliceRotation> ().rotate = true;
    }

	private void Turn()
	{
	}

	// Metodo que rotaciona o helicopter em direção à rotação alvo
	private void RotateChopter()
	{
		// speedRotation is in degrees per second, so the tilt and turn ease in over several steps.
		if (directionRight) {
			helicopter.rotation = Quaternion.RotateTowards (helicopter.rotation, targetRight, speedRotation * Time.deltaTime);
		} else {
			helicopter.rotation = Quaternion.RotateTowards (helicopter.rotation, targetLeft, speedRotation * Time.deltaTime);
		}
	}

	// Metodo para retornar o heli para a posição default
	private void returnRotate()
	{
		
		if (directionRight) {
			// Virado para a direita
			if (helicopter.rotation.x > 0) {
				targetRotation = helicopter.rotation * Quaternion.AngleAxis(-(this.rotateVel / 2) * Time.deltaTime, Vector3.right);
			} else if (helicopter.rotation.x < 0) {
				targetRotation = helicopter.rotation * Quaternion.AngleAxis((this.rotateVel / 2) * Time.deltaTime, Vector3.right);			
			}
		} else {
			// Virado para a esquerda
			if (helicopter.rotation.x > 0) {
				targetRotation = helicopter.rotation * Quaternion.AngleAxis((this.rotateVel / 2) * Time.deltaTime, Vector3.right);
			} else if (helicopter.rotation.x < 0) {
				targetRotation = helicopter.rotation * Quaternion.AngleAxis(-(this.rotateVel / 2) * Time.deltaTime, Vector3.right);			
			}
		}

		helicopter.rotation = targetRotation;

	}

	private void Teleport()
	{
		// Desativa a câmera animada antes de mover o helicopter
        gameController.disableSmoothCamera();

		// The map is 10324 wide with edges at ±5162. For example, x = -5170 becomes 5154.
		if (gameObject.transform.localPosition.x <= -5162f) {
			// Teleporta o helicopter
			gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x + 10324f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);

			// Teleporta os mísseis no Campo
			GameObject[] mList = GameObject.FindGameObjectsWithTag ("Missile");
			// Every Missile-tagged object is shifted by the same amount, so its position relative
			// to the helicopter holds.
			for (int i = mList.Length - 1; i >= 0; i--) {
				mList [i].transform.localPosition = new Vector3 (mList [i].transform.localPosition.x + 10324f, mList [i].transform.localPosition.y, mList [i].transform.localPosition.z);
			}

		} else if (gameObject.transform.localPosition.x >= 5162f) {
			// Teleporta o helicopter
			gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x - 10324f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);

			// Teleporta os mísseis no Campo
			GameObject[] mList = GameObject.FindGameObjectsWithTag ("Missile");
			for (int i = mList.Length - 1; i >= 0; i--) {
				mList [i].transform.localPosition = new Vector3 (mList [i].transform.localPosition.x - 10324f, mList [i].transform.localPosition.y, mList [i].transform.localPosition.z);
			}
		}

        // This runs every frame, even without a wrap. moveNow is called before the camera script
        // is re-enabled.
        gameController.enableSmoothCamera();
	}

	private void BurnFuel()
	{
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so each thrusting axis costs 5 per
		// second. Full fuel gives 120 s of single-axis thrust.
		fuel -= Time.deltaTime * fuelBurningRate;
	}

	public void onRightClick()
	{
		pressingRight = true;
	}

	/// <summary>
	/// Releasing either button clears both flags.
	/// </summary>
	public void onRightRelease()
	{
		pressingRight = false;
		pressingLeft = false;
	}

	public void onLeftClick()
	{
		pressingLeft = true;
	}

	public void onLeftRelease()
	{
		pressingLeft = false;
		pressingRight = false;
	}

}
