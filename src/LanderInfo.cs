using UnityEngine;
using UnityEngine.UI;

public class LanderInfo : MonoBehaviour
{

    // UI Texts Info
    public Text txtAltitude;
    public Text txtHorSpeed;
    public Text txtVerSpeed;
    public Text txtFuel;

    
    // Variáveis da altitude
    private RaycastHit rH;
    private float vAltitude;

    // Use this for initialization
    void Start()
    {
        rH = new RaycastHit();
    }

    // Update is called once per frame
    void Update()
    {
        CalculateAltitude();
    }

    // Calcula a altitude do lander (Raycast)
    private void CalculateAltitude()
    {
        Physics.Raycast(gameObject.transform.position, Vector3.down, out rH);
        vAltitude = rH.distance;
        txtAltitude.text = vAltitude.ToString();
    }

}
