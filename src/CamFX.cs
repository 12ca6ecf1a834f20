/*
 * Each physics step either zooms the camera in on the player while easing a UI slider toward 0.1,
 * or eases camera, zoom and slider back and then snaps to the CameraContainer position. The public
 * camLock flag picks the branch. EndZoom records that a zoom took place, so the way back is
 * animated, and t and t2 are separate ramps for the two directions. Pixel-perfect rendering is off
 * during the zoom and comes back on only once the return has finished.
 */
using UnityEngine;

public class CamFX : MonoBehaviour
{
    private Camera Cam;
    public float ZoomLvl;
    public bool camLock;
    private Vector3 NewPos, OriginalPos;
    private float t;
    private GameObject PlayerObj;

    private bool EndZoom;
    public float t2;
    private GameObject TimeObj;
    private float TimeScale;
    private float CurScale;

    // Start is called before the first frame update
    void Start()
    {
        Cam = Camera.main;
        OriginalPos = GameObject.Find("CameraContainer").transform.position;
        EndZoom = false;
    }

    void FixedUpdate()
    {
        PlayerObj = GameObject.Find("Player");
        TimeObj = GameObject.Find("TimeSlider");
        if (camLock == true) {
            TimeScale = 0.1f;
            EndZoom = true;
            ZoomLvl = 2f;
            t2 = 0f;
            gameObject.GetComponent<UnityEngine.U2D.PixelPerfectCamera>().enabled = false;
            NewPos.x = PlayerObj.transform.position.x;
            NewPos.y = PlayerObj.transform.position.y;
            NewPos.z = -10f;
            // t grows by half the step time, and because each Lerp starts from the current value
            // the motion eases in; values land exactly on their targets once t reaches 1, after 2
            // s of lock.
            t += (Time.deltaTime / 2);
            CurScale = TimeObj.GetComponent<UnityEngine.UI.Slider>().value;
            CurScale = Mathf.Lerp(CurScale, TimeScale, t);
            TimeObj.GetComponent<UnityEngine.UI.Slider>().value = CurScale;
            Cam.orthographicSize = Mathf.Lerp(Cam.orthographicSize, ZoomLvl, t);
            transform.position = Vector3.Lerp(gameObject.transform.position, NewPos, t);
        } else {
            t = 0f;
            TimeScale = 1f;
            ZoomLvl = 4.5f;
            OriginalPos = GameObject.Find("CameraContainer").transform.position;
            OriginalPos.z = -10f;
            if (EndZoom == true){
                // t2 rises twice as fast, so the return reaches its targets after 0.5 s; t2 is
                // zeroed only while camLock is set.
                t2 += (Time.deltaTime * 2);
                CurScale = TimeObj.GetComponent<UnityEngine.UI.Slider>().value;
                CurScale = Mathf.Lerp(CurScale, TimeScale, t2);
                TimeObj.GetComponent<UnityEngine.UI.Slider>().value = CurScale;
                transform.position = Vector3.Lerp(gameObject.transform.position, OriginalPos, t2);
                Cam.orthographicSize = Mathf.Lerp(Cam.orthographicSize, ZoomLvl, t2);
            } else {
                gameObject.GetComponent<UnityEngine.U2D.PixelPerfectCamera>().enabled = true;
                gameObject.transform.position = OriginalPos;
            }
            // Once t2 passes 2 (1 s after unlock) EndZoom clears, and the next step re-enables
            // pixel-perfect and snaps to the container.
            if (t2 > 2f){
                EndZoom = false;
            }
                
        }
        
    }
}
