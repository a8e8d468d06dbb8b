// Stand-in for the game engine's value types, components and services (UnityEngine): math, transform,
// camera, sprites, 2D bodies and joints that only keep their velocities, sound that prints what it
// plays, keys pressed by the host, time, logging, saved settings and opening links.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// A 2D vector.
    /// </summary>
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y){
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero{
            get{ return new Vector2(0, 0); }
        }

        public static implicit operator Vector2(Vector3 v){
            return new Vector2(v.x, v.y);
        }

        public override string ToString(){
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    /// <summary>
    /// A 3D vector.
    /// </summary>
    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z){
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(float d, Vector3 v){
            return new Vector3(d * v.x, d * v.y, d * v.z);
        }
    }

    /// <summary>
    /// A rotation.
    /// </summary>
    public struct Quaternion {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w){
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity{
            get{ return new Quaternion(0, 0, 0, 1); }
        }

        /// <summary>
        /// The turn about z in degrees, 0 to 360, as a 2D game turns.
        /// </summary>
        public Vector3 eulerAngles{
            get{
                float angle = (float)(2 * Math.Atan2(z, w) * 180 / Math.PI);
                return new Vector3(0, 0, (angle + 360) % 360);
            }
        }

        public static Vector3 operator *(Quaternion q, Vector3 v){
            float tx = 2 * (q.y * v.z - q.z * v.y);
            float ty = 2 * (q.z * v.x - q.x * v.z);
            float tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }
    }

    /// <summary>
    /// A box's size.
    /// </summary>
    public struct Bounds {
        public Vector3 size;
    }

    /// <summary>
    /// Random numbers.
    /// </summary>
    public static class Random {
        private static System.Random m_Random = new System.Random();

        public static int Range(int min, int max){
            return m_Random.Next(min, max);
        }
    }

    /// <summary>
    /// Place, turn and scale of an object.
    /// </summary>
    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Objects have no parents here, so local and world place are one.
        /// </summary>
        public Vector3 localPosition{
            get{ return position; }
            set{ position = value; }
        }

        public Vector3 up{
            get{ return rotation * new Vector3(0, 1, 0); }
        }
    }

    /// <summary>
    /// The Transform of a UI object.
    /// </summary>
    public class RectTransform : Transform {
    }

    /// <summary>
    /// The view; the first camera in the scene is the main one.
    /// </summary>
    public class Camera : Component {
        public float orthographicSize = 5;

        public static Camera main{
            get{ return Object.FindObjectOfType<Camera>(); }
        }

        public float aspect{
            get{ return (float)Screen.width / Screen.height; }
        }
    }

    /// <summary>
    /// The device's screen, a 1920x1080 landscape phone.
    /// </summary>
    public static class Screen {
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum FilterMode { Point, Bilinear }

    /// <summary>
    /// A picture.
    /// </summary>
    public class Texture2D : Object {
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    /// <summary>
    /// A blank picture of a size in world units.
    /// </summary>
    public class Sprite : Object {
        public Bounds bounds;
        public Texture2D texture = new Texture2D();

        public Sprite(float width, float height){
            bounds.size = new Vector3(width, height, 0);
        }
    }

    /// <summary>
    /// What draws an object.
    /// </summary>
    public abstract class Renderer : Component {
        public abstract Bounds bounds{ get; }
    }

    /// <summary>
    /// Draws a sprite, scaled by its object.
    /// </summary>
    public class SpriteRenderer : Renderer {
        public Sprite sprite;

        public override Bounds bounds{
            get{
                Vector3 scale = transform.localScale;
                return new Bounds{ size = new Vector3(sprite.bounds.size.x * scale.x, sprite.bounds.size.y * scale.y, 0) };
            }
        }
    }

    /// <summary>
    /// A 2D body: forces change its velocities; nothing moves it, as there is no physics here.
    /// </summary>
    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;

        public void AddForce(Vector2 force){
            velocity = new Vector2(velocity.x + force.x * Engine.FRAME, velocity.y + force.y * Engine.FRAME);
        }

        public void AddTorque(float torque){
            angularVelocity += torque * Engine.FRAME;
        }
    }

    /// <summary>
    /// A hinge's motor.
    /// </summary>
    public struct JointMotor2D {
        public float motorSpeed;
    }

    /// <summary>
    /// A hinge with a motor.
    /// </summary>
    public class HingeJoint2D : Component {
        public JointMotor2D motor;
        public bool useMotor;
    }

    /// <summary>
    /// A 2D shape that touches others.
    /// </summary>
    public class Collider2D : Component {
    }

    /// <summary>
    /// A contact, sent by the host.
    /// </summary>
    public class Collision2D {
        public GameObject gameObject;
    }

    public enum KeyCode { Q, W, UpArrow }

    /// <summary>
    /// Keys; the host presses them for the next frame.
    /// </summary>
    public static class Input {
        internal static HashSet<KeyCode> m_Keys = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key){
            return m_Keys.Contains(key);
        }

        public static void Press(KeyCode key){
            m_Keys.Add(key);
        }
    }

    /// <summary>
    /// Game time: its speed and the scaled length of the current frame.
    /// </summary>
    public static class Time {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    /// <summary>
    /// The log, on standard output.
    /// </summary>
    public static class Debug {
        public static void Log(object message){
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Saved settings, in a file beside the running program so they survive a restart; each change
    /// is written at once.
    /// </summary>
    public static class PlayerPrefs {
        private static readonly string m_Path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        private static Dictionary<string, string> Read(){
            if(!File.Exists(m_Path)) return new Dictionary<string, string>();
            return File.ReadAllLines(m_Path).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1]);
        }

        private static void Write(Dictionary<string, string> values){
            File.WriteAllLines(m_Path, values.Select(pair => pair.Key + "\t" + pair.Value));
        }

        public static int GetInt(string key, int defaultValue){
            return int.Parse(GetString(key, defaultValue.ToString()));
        }

        public static void SetInt(string key, int value){
            Dictionary<string, string> values = Read();
            values[key] = value.ToString();
            Write(values);
        }

        public static string GetString(string key, string defaultValue){
            string value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void DeleteAll(){
            Write(new Dictionary<string, string>());
        }

        public static void Save(){
        }
    }

    /// <summary>
    /// The device: opening a link prints its address.
    /// </summary>
    public static class Application {
        public static void OpenURL(string url){
            Console.WriteLine("[open] " + url);
        }
    }

    /// <summary>
    /// A sound.
    /// </summary>
    public class AudioClip : Object {
    }

    /// <summary>
    /// A speaker: it prints what it plays.
    /// </summary>
    public class AudioSource : Component {
        public AudioClip clip;
        public bool loop;
        private bool m_Playing;

        public void Play(){
            m_Playing = true;
            Console.WriteLine("[sound] " + clip.name + " plays" + (loop ? " in a loop" : ""));
        }

        public void Stop(){
            if(!m_Playing) return;
            m_Playing = false;
            Console.WriteLine("[sound] " + clip.name + " stops");
        }

        public void PlayOneShot(AudioClip clip){
            Console.WriteLine("[sound] " + clip.name);
        }
    }

    /// <summary>
    /// Inspector heading; nothing here reads it.
    /// </summary>
    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header){
        }
    }

    /// <summary>
    /// Inspector menu item; the host taps it by its method's name.
    /// </summary>
    public class ContextMenuAttribute : Attribute {
        public ContextMenuAttribute(string itemName){
        }
    }
}

namespace UnityEngine.UI {
    /// <summary>
    /// A label.
    /// </summary>
    public class Text : MonoBehaviour {
        public string text;
    }

    /// <summary>
    /// A picture on the UI.
    /// </summary>
    public class Image : MonoBehaviour {
    }

    /// <summary>
    /// An on/off switch; a new value fires onValueChanged.
    /// </summary>
    public class Toggle : MonoBehaviour {
        public Action<bool> onValueChanged;
        private bool m_IsOn = true;

        public bool isOn{
            get{ return m_IsOn; }
            set{
                if(value == m_IsOn) return;
                m_IsOn = value;
                onValueChanged(value);
            }
        }
    }
}
