using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Engine : MonoBehaviour {

    // Lista de Hills
    private List<GameObject> listHills;
    public Camera mainCamera;
    public GameObject lander;      // Só para buscar os dados

    // UI Texts Info
    public Text txtAltitude;
    public Text txtHorSpeed;
    public Text txtVerSpeed;
    public Text txtScore;
    public Text txtTime;
    public Text txtFuel;

    // Tela de Game Over
    public GameObject goGameOverScreen;

    // Tela de Landing
    public GameObject goLandingScreen;

    // Datas
    public TextAnimation[] landingPlaces;

    public Text txtNewRecordGameOver;

    public Text txtNewRecordSucessful;
    public Text txtLanding;
    public Text lblLanding;

    // Reference sphere
    public GameObject referenceSphere;

    // Admob
    private Admob admobController;
	// Referência a câmera suave
	private SmoothCamera smoothCamera;

	// Referência aos textos da tela de vitória
	public Text txtPointsSucessful;
	// Referência aos textos da tela de Game Over
	public Text txtPointsGameOver;


	// Variáveis privadas
	private RaycastHit rHVertical;
	private float vAltitude;
    private float vAltitudeFloor;
    private float distanceFromLanding;
	private Quaternion initialRot;
	private Rigidbody rgLander;
	private Vector3 landerVelocity;

	// Variáveis da zona de pouso
	public float MAX_SPEED_LANDING = 30f;
	private int LANDING_SCORE = 50;
    public float MAX_DISTANCE_LANDING = 2000f;

    // Variáveis do Markers
    private Vector3[] landingPlacesPositions;
    private LayerMask esphereMask = -1;

    // Variáveis dos tempo
    private int timerInt;
    private float timer;
    private bool pauseTime;

    // Variáveis do score
    private int actualScore;

    // Variáveis das cidades    
    private GameObject cityLeft, cityRight;
    
    // Tempo entre os intervalos
    private float TIME_INTERVAL = 0.5f;
    private float period;   

    // Variáveis do zoom da camera
    [Header("Camera")]
    public float cameraClose1 = 100f;
    public float cameraClose2 = 200f;
    public float cameraClose3 = 300f;
    public float cameraSize1 = 100f;
    public float cameraSize2 = 200f;
    public float cameraSize3 = 300f;
    public float cameraSize4 = 350f;
    private Camera cam;
    private bool landingFar = true;
    private float speedZoom = 3f;
    private float speedMenu = 200f;

    // Variáveis de controle
    private bool inGame;
    private int interstitialCount;

    // Use this for initialization
    void Start () {
        try {
            admobController = GameObject.Find("AdmobController").GetComponent<Admob>();
            if (admobController != null) {
                admobController.HideBanner();
            }
        } catch (System.Exception) {
            Debug.Log("Admob não inicializado");
        }

        cam = mainCamera;
		smoothCamera = cam.GetComponent<SmoothCamera>();

        esphereMask = LayerMask.GetMask("UI_Landing");
        timer = 0;
        actualScore = 0;

		initialRot = lander.gameObject.GetComponent<Transform>().localRotation;
        rgLander = lander.GetComponent<Rigidbody>();

        inGame = true;
        PrepareGame();
        
    }


    // Update is called once per frame
    void Update () {

        if (inGame) {
            CalculateAltitude();
            CalculateSpeed();
            UpdateTimer();

            referenceSphere.transform.position = lander.transform.position;
            distanceFromLanding = DistanceToNearestLandingPlace();
            SetCameraOrthographic(distanceFromLanding);
        }
    }

    // Calcula a altitude do lander (Raycast)
    private void CalculateAltitude()
    {
		Physics.Raycast(lander.transform.position, Vector3.down, out rHVertical);
        vAltitude = rHVertical.distance;
        txtAltitude.text = vAltitude.ToString("0000");
    }

    // Calcula a distancia da nave até a landing zone mais próxima, que não simule erro. RaycastDirextion = lander.transform.postion - sphere.transform.position
    private float DistanceToNearestLandingPlace()
    {
		float nearestDistance = float.MaxValue;
		for (int i = 0; i < landingPlacesPositions.Length; i++) {
			Physics.Raycast(referenceSphere.transform.position, landingPlacesPositions[i] - referenceSphere.transform.position, out rHVertical, Mathf.Infinity, esphereMask);
            if (rHVertical.distance < nearestDistance) {
                nearestDistance = rHVertical.distance;
            }
        }
        return nearestDistance;
    }

    private void LandingPlacesInGame()
    {
        // Inicia o Vetor
        landingPlacesPositions = new Vector3[3];

        // Contador
        int j = 0;

        for (int i = 0; i < landingPlaces.Length; i++) {
            if (landingPlaces[i].isItInGame()) {                
                landingPlacesPositions[j] = landingPlaces[i].referenceSphere.transform.position;
                j++;
            }
        }

    }

    // Prepara o jogo
    private void PrepareGame()
    {
        if (admobController != null) {
            admobController.HideBanner();
        }

        // Se tiver algum míssil na cena destroi
        GameObject[] mList = GameObject.FindGameObjectsWithTag("Missile");
        for (int i = mList.Length - 1; i >= 0; i--) {
            Destroy(mList[i]);
        }

        rHVertical = new RaycastHit();
        PositionTheLander();
        goGameOverScreen.SetActive(false);
        goLandingScreen.SetActive(false);
        pauseTime = false;

        // Random Landing Places
        if (inGame) { 
            RandomLandingPlaces();
            LandingPlacesInGame();
        }

        // Prepara as cidades laterais
        Vector3 pos = new Vector3(-10324f, 0f, 0f);
        Quaternion rot = Quaternion.identity;
        if (cityLeft == null) {
            cityLeft = Instantiate(Resources.Load("WarCity"), pos, rot) as GameObject;
        }
        cityLeft.GetComponent<UpdateCityValues>().UpdateTexts();

        pos = new Vector3(10324f, 0f, 0f);
        if (cityRight == null) {
            cityRight = Instantiate(Resources.Load("WarCity"), pos, rot) as GameObject;
        }
        cityRight.GetComponent<UpdateCityValues>().UpdateTexts();

        // Prepara a zona de pouso
        cam.orthographicSize = cameraSize1;
        landingFar = true;
    }

    // Randomiza o(s) spot(s) de pouso que estarão em jogo.
    private void RandomLandingPlaces()
    {
        int[] listRand = new int[] { -1, -1, -1 };
        int rand = 0;
        bool hasIt;
        for (int i = 0; i < listRand.Length; i++) {
            hasIt = false;
            while (!hasIt) {
                rand = UnityEngine.Random.Range(0, landingPlaces.Length);
                hasIt = true;
                for (int j = 0; j < listRand.Length; j++) {
                    if (rand == listRand[j]) {
                        hasIt = false;
                        break;
                    }
                }
            }
            listRand[i] = rand;
        }

        // Verifica se o item que existe na tela está nas posições randomizadas
        for (int i = 0; i < landingPlaces.Length; i++) {
            hasIt = false;
            for (int j = 0; j < listRand.Length; j++) {
                if (listRand[j] == i) {
                    hasIt = true;
                    break;
                }
            }
            landingPlaces[i].Prepare(hasIt);
        }

    }

    // Teleporta o lander para o jogo
    private void PositionTheLander()
    {
		lander.gameObject.GetComponent<Transform> ().localRotation = initialRot;
        lander.gameObject.GetComponent<Transform>().localPosition = new Vector3(UnityEngine.Random.Range(-5162f, 5162f), 1000, 0); // Eixo X   
		rgLander.isKinematic = !rgLander.isKinematic;
		rgLander.isKinematic = !rgLander.isKinematic;
    } 

    // Ajusta o zoom da câmera principal, função orthographic
    void SetCameraOrthographic(float _distance)
    {
        if (_distance < 50f) {
            return;
        }

        if (_distance >= cameraClose3) {
            AdjustCamera(cameraSize4);
            if (admobController != null) admobController.HideBanner();
        } else if (_distance >= cameraClose2) {
            AdjustCamera(cameraSize3);
        } else if (_distance >= cameraClose1) {
            AdjustCamera(cameraSize2);
            if (admobController != null) admobController.ShowBanner();
        } else {
            AdjustCamera(cameraSize1);
            if (admobController != null) admobController.ShowBanner();
        }

    }

    // Método auxiliar para a mudança da camera
    void AdjustCamera(float camSize)
    {
        if (cam.orthographicSize != camSize) {
            if (cam.orthographicSize > camSize) {
                if (cam.orthographicSize - speedZoom < camSize) {
                    cam.orthographicSize = camSize;
                } else {
                    cam.orthographicSize -= speedZoom;
                }
            } else if (cam.orthographicSize < camSize) {
                if (cam.orthographicSize + speedZoom > camSize) {
                    cam.orthographicSize = camSize;
                } else {
                    cam.orthographicSize += speedZoom;
                }
            }
        }
    }

	// Método que desativa o script da minicamera para poder manipulasse a posição do helicopter e ela não acabar dando drift sobre o mapa
	public void disableSmoothCamera()
	{
		smoothCamera.enabled = false;
	}
		
	// Método para reativar o scrit da minicamera depois que o helicopter ja foi movido
	public void enableSmoothCamera()
	{
		smoothCamera.moveNow ();
		smoothCamera.enabled = true;
	}

    // Calculo de velocidades
    private void CalculateSpeed()
    {
		landerVelocity = rgLander.velocity;
		landerVelocity.y = landerVelocity.y * -1;
		PrintSpeed (landerVelocity.x, landerVelocity.y);
    }

    // Impressão das velocidades
    private void PrintSpeed(float speedX, float speedY)
    {
        txtHorSpeed.text = speedX.ToString("00"); // eixo x   
        txtVerSpeed.text = speedY.ToString("00"); // eixo y
		if (landerVelocity.magnitude > MAX_SPEED_LANDING) {
			txtHorSpeed.color = Color.red;
			txtVerSpeed.color = Color.red;			
		} else {
			txtHorSpeed.color = Color.white;
			txtVerSpeed.color = Color.white;			
		}
    }

    // Atualiza o tempo
    private void UpdateTimer()
    {
        if (pauseTime) {
            return;
        }
        timer += Time.deltaTime;
        timerInt = (int)timer;

        int min = timerInt / 60;
        int sec = timerInt % 60;

        txtTime.text = min.ToString("0") + ":" + sec.ToString("00");
    }

    // Metodo chamado para quando o lander colide com o solo
    public void OnLanding(bool validLandingPlace, float magnitudeImpact)
    {
        interstitialCount++;
        if (admobController != null) {
            admobController.ShowBanner();
        }

       

        pauseTime = true;
        int newScore = 0;

        if (validLandingPlace) {
            for (int i = 0; i < landingPlaces.Length; i++) {
                if (landingPlaces[i].getColliding()) {
                    validLandingPlace = landingPlaces[i].isItInGame();
                    newScore = LANDING_SCORE * landingPlaces[i].getPointValue();
                    txtLanding.text = LANDING_SCORE + " x " + landingPlaces[i].getPointValue();
                    lblLanding.text = newScore.ToString();
                }
            }
        }

        // Valida velocidade e posição de pouso
        if (!validLandingPlace || magnitudeImpact > MAX_SPEED_LANDING) {
            // Explode
            StartCoroutine(Explode());
        } else {
            // Pouso bem sucedido
            rgLander.isKinematic = true;

            // Calcula novo score
            actualScore += newScore;
            txtScore.text = actualScore.ToString();
		    txtPointsSucessful.text = actualScore.ToString ();

            // Recebe o recorde, se for maior atualiza.
            int record = PlayerPrefs.GetInt("record", 0);
            if (actualScore > record) {
                txtNewRecordSucessful.text = "Novo Recorde " + actualScore + "|";
                txtNewRecordSucessful.text += "New Record " + actualScore + "|";
                txtNewRecordSucessful.text += "Nuevo Recorde " + actualScore;
                txtNewRecordSucessful.GetComponent<Translate>().Refresh();
                PlayerPrefs.SetInt("record", actualScore);
            } else {
                txtNewRecordSucessful.text = "Recorde " + record + "|";
                txtNewRecordSucessful.text += "Record " + record + "|";
                txtNewRecordSucessful.text += "Recorde " + record;
                txtNewRecordSucessful.GetComponent<Translate>().Refresh();
            }

            // Exibe a imagem de onLanding
            LandingSucessful();

        }

    }

    // Explode!
    IEnumerator Explode()
    {
        // Instancia o lander a explosão
        lander.GetComponent<CharacterController>().Explode();

		// Exibe no texto o score do jogador
		txtPointsGameOver.text = actualScore.ToString();

        // Recebe o recorde, se for maior atualiza.
        int actualRecord = PlayerPrefs.GetInt("record", 0);
        if (actualScore > actualRecord) {
            txtNewRecordGameOver.text = "Novo Recorde " + actualScore + "|";
            txtNewRecordGameOver.text += "New Record " + actualScore + "|";
            txtNewRecordGameOver.text += "Nuevo Recorde " + actualScore;
            txtNewRecordGameOver.GetComponent<Translate>().Refresh();
            PlayerPrefs.SetInt("record", actualScore);
        } else {
            txtNewRecordGameOver.text = "Recorde " + actualRecord + "|";
            txtNewRecordGameOver.text += "Record " + actualRecord + "|";
            txtNewRecordGameOver.text += "Recorde " + actualRecord;
            txtNewRecordGameOver.GetComponent<Translate>().Refresh();
        }

		yield return new WaitForSeconds (1.5f);
		goGameOverScreen.SetActive (true);
    }

    // Abre a tela de Landing Sucessful
    private void LandingSucessful()
    {
        goLandingScreen.SetActive(true);
        goLandingScreen.GetComponent<PointsAnimation>().Animate();
    }

    // Continuar..
    public void OnContinueClick()
    {
        // Verifica se tem que subir intersticial
        if (interstitialCount >= 4) {
            interstitialCount = 0;
            if (admobController != null) {
                admobController.ShowInterstitial();
            }
        }

        // Recomeça a rodada
        lander.GetComponent<CharacterController>().NewRound();
        PrepareGame();
    }

    // Jogar de novo
    public void OnRetryClick()
    {
        // Verifica se tem que subir intersticial
        if (interstitialCount >= 4) {
            interstitialCount = 0;
            if (admobController != null) {
                admobController.ShowInterstitial();
            }
        }

        // Recomeça a partida
        lander.GetComponent<CharacterController>().Restart();
        timer = 0;
        actualScore = 0;
        PrepareGame();
    }

    // Voltar ao Menu
    public void OnMenuClick()
    {
        // Verifica se tem que subir intersticial
        if (interstitialCount >= 4) {
            interstitialCount = 0;
            if (admobController != null) {
                admobController.ShowInterstitial();
            }
        }

        SceneManager.LoadScene(0);
    }



}
