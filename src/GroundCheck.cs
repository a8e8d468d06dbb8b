/*
 * Keeps the linked character's grounded flag in step with ground-tagged contacts on this separate
 * collider. This runs alongside the character's own contact handlers.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour {
    public Character character;

    void OnCollisionEnter2D(Collision2D col){
        if(col.gameObject.CompareTag("Ground")){
            character.grounded = true;
        }
    }

    void OnCollisionExit2D(Collision2D col){
        if(col.gameObject.CompareTag("Ground")){
            character.grounded = false;
        }
    }
}
