/*
 * Shows the rear camera's feed behind the scene and turns this camera with the device. Start picks
 * a camera; if there is none it shows fallback objects and leaves arReady false, so Update does
 * nothing. Otherwise it puts this transform under a new container, enables the gyroscope when the
 * device has one, and starts the feed. Update then fixes the feed's aspect ratio, mirroring and
 * rotation each frame, takes the pitch from the accelerometer and the yaw from the gyro's rotation
 * rate. Devices without a gyroscope also get the side buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class GyroCamera : MonoBehaviour
{
    private Gyroscope gyro;
    private GameObject cameraContainer;
    private Quaternion rotation;
    private WebCamTexture cam;
    public RawImage background;
    public AspectRatioFitter fit;
    public Text texto;
    public GameObject[] botonesLados;
    public GameObject backAux;
    public GameObject nubes;
    private bool arReady;

    [SerializeField]
    private Transform worldObj;
    private float startY;
    private float maximoMov = 5;
    private float anterior, nuevo;
    private float x;
    // Use this for initialization
    void Start()
    {
        if (!SystemInfo.supportsGyroscope)
        {
            botonesLados[0].SetActive(true);
            botonesLados[1].SetActive(true);
        }
        // Takes the first camera that is not front-facing. The screen size is only a requested
        // resolution.
        for (int i = 0; i < WebCamTexture.devices.Length; i++)
        {
            if (!WebCamTexture.devices[i].isFrontFacing)
            {
                cam = new WebCamTexture(WebCamTexture.devices[i].name, Screen.width, Screen.height);
                break;
            }
        }
        // Covers having no cameras at all as well as having only front ones.
        if (cam == null)
        {
            backAux.SetActive(true);
            nubes.SetActive(true);
            return;
        }
        cameraContainer = new GameObject("Camera Container");
        cameraContainer.transform.position = transform.position;
        transform.SetParent(cameraContainer.transform);
        gyro = Input.gyro;
        if (SystemInfo.supportsGyroscope)
        {
            gyro.enabled = true;
        }
        cameraContainer.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

        rotation = new Quaternion(0, 0, 1, 0);

        if (cam != null)
        {
            cam.Play();
            background.texture = cam;
        }
        arReady = true;
    }

    void Update()
    {
        if (arReady)
        {
            // For example, a 1280 by 720 feed gives a ratio of about 1.78 for the fitter.
            float ratio = (float)cam.width / cam.height;
            fit.aspectRatio = ratio;

            float scale = cam.videoVerticallyMirrored ? -1f : 1f;
            background.rectTransform.localScale = new Vector3(1f, scale, 1f);

            // Negating the reported angle undoes it, so a feed rotated 90 degrees is turned by -90
            // degrees around z.
            int orient = -cam.videoRotationAngle;
            background.rectTransform.localEulerAngles = new Vector3(0, 0, orient);


            checaDireccion();
            // Pitch comes from checaDireccion, yaw moves against the gyro's y rate times 2.3, and
            // roll is held at 0.
            transform.rotation = Quaternion.Euler(x, transform.eulerAngles.y - (gyro.rotationRateUnbiased.y * 2.3f), 0);
            texto.text = x + " : " + Input.acceleration + " : " + transform.rotation + Input.gyro.rotationRate + " : " + gyro.userAcceleration + " : " + Input.deviceOrientation + " : " + Input.acceleration.normalized + " : " + Input.gyro.gravity;
        }
    }
    void checaDireccion()
    {
        // Pitch changes by 90 degrees per unit change in acceleration y since the last frame. For
        // example, -0.5 to -0.4 adds 9 degrees. anterior starts at 0, so the first frame adds y
        // times 90.
        nuevo = Input.acceleration.y;
        x = transform.eulerAngles.x + (nuevo - anterior) * 90;
        anterior = nuevo;
    }


}
