/*
 * Drives one player body. Jump pushes the body up when grounded and runs the hinge motor out and
 * then back as a kick. FixedUpdate applies torque toward upright while grounded, and ground
 * contacts set the grounded flag. AI players jump on a timer that starts on enable. Reset returns
 * the player to its Awake pose and rolls a new skin.
 */
using UnityEngine;

public class Character : MonoBehaviour {
    public Rigidbody2D thisRigidbody;
    public HingeJoint2D hingeJoint2D;
    public float angleZ;
    public Team team;
    public Role role;

    [Header("Elements")]
    public SpriteRenderer head;
    public SpriteRenderer body;
    public SpriteRenderer leftArm;
    public SpriteRenderer rightArm;
    public SpriteRenderer boha;
    public SpriteRenderer leftLeg;
    public SpriteRenderer rightLeg;
    public SpriteRenderer leftShoe;
    public SpriteRenderer rightShoe;

    /// <summary>
    /// The force is added along the body's current up axis, so a tilted player jumps at a slant.
    /// </summary>
    public float jumpHeight = 500;              
    public float motorSpeed = 400;              
    public float standUpSpeed = 10;             
    public float maxAngularVelocity = 50;       

    public bool isAI;
    public float timeUpdateAI = 2;
    public bool grounded = true;

    /// <summary>
    /// JointMotor2D is a struct, so changes to this copy only take effect when it is written back
    /// to hingeJoint2D.motor.
    /// </summary>
    private JointMotor2D m_Motor2D;
    private Transform m_ThisTransform;
    private Vector3 m_StartPos;

    void Awake(){
        m_ThisTransform = transform;
        m_Motor2D = hingeJoint2D.motor;
        m_StartPos = transform.position;
    }

    void Start(){
        InitSkin();
    }
    public void InitSkin(){
        Skin skin = Singleton<SkinManager>.Instance.RandomSkin(role,team);

        head.sprite = skin.head;
        body.sprite = skin.body;
        leftArm.sprite = skin.leftArm;
        rightArm.sprite = skin.rightArm;
        boha.sprite = skin.boha;
        rightLeg.sprite = skin.leg;
        leftLeg.sprite = skin.leg;
        rightShoe.sprite = skin.shoe;
        leftShoe.sprite = skin.shoe;
    }

    void OnEnable(){
        // The first call comes after timeUpdateAI seconds and then repeats at that period.
        // UpdateAI jumps only for AI players during GamePlay.
        InvokeRepeating("UpdateAI",timeUpdateAI,timeUpdateAI);
    }

    void OnDisable(){
        // Also cancels any pending ResetLeg or TurnOffMotor, so a disabled player can be left with
        // its motor still on.
        CancelInvoke();
    }

    void UpdateAI(){
        if(!isAI || Singleton<GameManager>.Instance.gamestate != GameState.GamePlay) return;
        Jump();
    }

    public void Reset(){
        m_ThisTransform.position = m_StartPos;
        m_ThisTransform.rotation = Quaternion.identity;
        thisRigidbody.velocity = Vector2.zero;
        thisRigidbody.angularVelocity = 0;

        InitSkin();
    }

    public void Jump(){
        // The upward force needs ground contact, but the kick motor runs either way, so airborne
        // taps still swing the leg.
        if(grounded){
            thisRigidbody.AddForce(jumpHeight * m_ThisTransform.up);
        }
        // The sign is mirrored per team so both sides kick toward the opponent.
        if(team == Team.Left){
            m_Motor2D.motorSpeed = -motorSpeed;
        }else{
            m_Motor2D.motorSpeed = motorSpeed;
        }

        hingeJoint2D.useMotor = true;
        hingeJoint2D.motor = m_Motor2D;
        
        if(grounded){
            grounded = false;
        }
        // Kick timing: 0.2s forward, then ResetLeg reverses for 0.2s, then TurnOffMotor frees the
        // joint.
        Invoke("ResetLeg",0.2f);
    }

    void ResetLeg(){
        if(team == Team.Left){
            m_Motor2D.motorSpeed = motorSpeed;
        }else{
            m_Motor2D.motorSpeed = -motorSpeed;
        }

        hingeJoint2D.motor = m_Motor2D;
        Invoke("TurnOffMotor",0.2f);
    }

    void TurnOffMotor(){
        hingeJoint2D.useMotor = false;
    }

    void FixedUpdate(){
        if(grounded){
            angleZ = m_ThisTransform.rotation.eulerAngles.z;
            float speedByAngle = 1;

            // The torque grows with the tilt. At 30° it is -10 × 3 = -30, and at 330° it is +30.
            // At exactly 0° or 180° there is no torque.
            if(angleZ > 0 && angleZ < 180){
                speedByAngle = angleZ / 10;
                thisRigidbody.AddTorque(-standUpSpeed * speedByAngle);
            }else if(angleZ > 180 && angleZ < 360){
                speedByAngle = (360 - angleZ) / 10;
                thisRigidbody.AddTorque(standUpSpeed * speedByAngle);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col){
        if(col.gameObject.CompareTag("Ground")){
            grounded = true;
        }
    }

    /// <summary>
    /// Stay re-sets the flag every physics step while overlapping ground, which recovers from an
    /// earlier exit event.
    /// </summary>
    void OnTriggerStay2D(Collider2D col){
        if(col.gameObject.CompareTag("Ground")){
            grounded = true;
        }
    }

    void OnCollisionExit2D(Collision2D col){
        if(col.gameObject.CompareTag("Ground")){
            grounded = false;
        }
    }
}
