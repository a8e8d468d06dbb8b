/*
 * Scales this sprite to fill the main camera's view, once at Start. Both stretches both axes;
 * Width sets only x and keeps the current y scale; any other type leaves the scale alone.
 */
using UnityEngine;

public class Background : MonoBehaviour {
    public ScaleType Type = ScaleType.Width;

    void Start () {
        ResizeBackground();
    }

    private void ResizeBackground(){
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        sprite.sprite.texture.filterMode = FilterMode.Point;

        float widthSprite = sprite.sprite.bounds.size.x;
        float heightSprite = sprite.sprite.bounds.size.y;

        float worldHeight = Camera.main.orthographicSize * 2.0f;
        // Example: orthographic size 5 gives a height of 10, and a 1920x1080 screen gives a width
        // of about 17.78, so a 4-wide sprite gets an x scale of about 4.44.
        float worldWidth = worldHeight / Screen.height * Screen.width;

        if(Type == ScaleType.Both){
            transform.localScale = new Vector3(worldWidth / widthSprite,worldHeight / heightSprite,1);
        }else if(Type == ScaleType.Width){
            transform.localScale = new Vector3(worldWidth / widthSprite,transform.localScale.y,1);
        }
    }
}
