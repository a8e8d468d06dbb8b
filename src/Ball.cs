using UnityEngine;

/// <summary>
/// Ball that resets to its spawn point and reports leaving the field sideways.
/// </summary>
public class Ball : MonoBehaviour {
    private const int LIMIT_LEFT = -7;
    private const int LIMIT_RIGHT = 7;

    private Rigidbody2D m_Rigidbody;
    private Vector3 m_StartPos;

    void Awake(){
        m_Rigidbody = GetComponent<Rigidbody2D>();
        m_StartPos = transform.position;
    }

    public void Reset(){
        transform.position = m_StartPos;
        // Kinematic for one second so the ball hangs still at kickoff before physics resumes.
        m_Rigidbody.isKinematic = true;
        Invoke("Begin",1);
    }

    void Begin(){
        m_Rigidbody.isKinematic = false;
        m_Rigidbody.velocity = Vector2.zero;
    }

    void Update(){
        // Past x = ±7 the ball is out; only checked in GamePlay, so a ball that leaves during the
        // goal banner starts no second banner and kickoff.
        if(Singleton<GameManager>.Instance.gamestate != GameState.GamePlay) return;
        if(transform.position.x > LIMIT_RIGHT || transform.position.x < LIMIT_LEFT){
            Singleton<GameManager>.Instance.ChangeGameState(GameState.OutOfBound);
        }
    }
}
