/*
 * Each time this is enabled, sets the main camera's orthographic size so the view is exactly as
 * wide as the target's bounds. For example, a 20-wide target at aspect 2 gives size 5.
 */
using UnityEngine;

public class CameraResize : MonoBehaviour {
    public Renderer target;

    void OnEnable(){
        ResizeCamera();
    }

    void ResizeCamera(){
        Vector3 size = target.bounds.size;
        float width = size.x;

        float orthographic = width / Camera.main.aspect;
        Camera.main.orthographicSize = orthographic / 2;
    }
}
