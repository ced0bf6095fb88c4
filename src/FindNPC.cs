/*
 * Drives a free-fly camera. While ControllingCam is on, it turns with the mouse and moves through
 * a CharacterController with the cursor locked. A right click toggles control so the cursor is
 * free for clicking objects.
 */
using UnityEngine;


public class FindNPC : MonoBehaviour
{
    Vector3 Previous;
    public Manager Player;
    CharacterController controller;

    float speed =  18;
    /// <summary>
    /// X turns the object around its vertical axis from horizontal mouse motion. Y tilts it from
    /// vertical mouse motion.
    /// </summary>
    public enum RotAxis{
        X = 1,
        Y = 2,
    }
    public RotAxis axes = RotAxis.X;

    float rotx = 0;
    float maxver = 45;
    float minver = -45;
    float hor = 10;
    float ver = 10;

    bool once = false;
    public bool ControllingCam;

    public void Look(){
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        if(axes == RotAxis.X){
            transform.Rotate(0, Input.GetAxis("Mouse X") * hor, 0);
        }
        else if(axes == RotAxis.Y){
            rotx -= Input.GetAxis("Mouse Y") * ver;
            // rotx accumulates pitch and is clamped to 45 degrees up or down. Yaw is read back
            // from the transform so it stays as it was.
            rotx = Mathf.Clamp(rotx, minver, maxver);
            float yrot = transform.localEulerAngles.y;
            transform.localEulerAngles = new Vector3(rotx, yrot, 0.0f);
        }
    }
    
    // Start is called before the first frame update
    void Start()
    {
        ControllingCam = true;
        Previous = transform.position;
        if(GetComponent<CharacterController>()){
            controller = GetComponent<CharacterController>();
        }
    }

    void CameraMovement()
    {
        if(controller){
            float moveLeftRight = Input.GetAxis("Horizontal") * speed;
            float moveForBack = Input.GetAxis("Vertical") * speed;
            // The axis named Arial feeds the y component, so it moves the camera up and down. It
            // must exist in the Input Manager, or GetAxis throws.
            float moveUpDown = Input.GetAxis("Arial") * speed;



            Vector3 velocity = new Vector3(moveLeftRight, moveUpDown, moveForBack);
            // The clamp runs before deltaTime scaling and caps combined input at 18. Full forward
            // plus right gives about 25.5, which is clamped to 18.
            velocity = Vector3.ClampMagnitude(velocity, this.speed);
            
            velocity *= Time.deltaTime;
            // Local input is turned into world space, so forward follows the way the camera faces.
            velocity = transform.TransformDirection(velocity);
            controller.Move(velocity);
        }
    }

    public void ReSetOnce(){
        once = false;
    }

    // Update is called once per frame
    void Update()
    {
       
        if(controller){
            // The cursor is managed here only when a CharacterController exists. Look also locks
            // the cursor on its own.
            Cursor.visible = !ControllingCam;
            if(ControllingCam){
                Cursor.lockState = CursorLockMode.Locked;
            } 
            else{
                Cursor.lockState = CursorLockMode.None;
            }
        }
        
        
        if(ControllingCam){
            Look();
            CameraMovement();
        }

        // The toggle is read after movement, so the frame of the right click still moves.
        if(Input.GetMouseButtonDown(1))
            ControllingCam = !ControllingCam;
    }
}
