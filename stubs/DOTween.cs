// Stand-in for the tween library (DG.Tweening): tweens that move localPosition.y over scaled time,
// sequences that play them one after another, and OnComplete. A behaviour of its own updates them,
// so they end with the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
    public delegate void TweenCallback();

    /// <summary>
    /// Something that plays over time and then calls its OnComplete.
    /// </summary>
    public abstract class Tween {
        private TweenCallback m_OnComplete;

        public Tween OnComplete(TweenCallback action){
            m_OnComplete = action;
            return this;
        }

        /// <summary>
        /// Plays on for a time; true once ended.
        /// </summary>
        internal bool Advance(float time){
            if(!Step(time)) return false;
            if(m_OnComplete != null){
                m_OnComplete();
            }
            return true;
        }

        protected abstract bool Step(float time);
    }

    /// <summary>
    /// Moves a Transform's localPosition.y from where it is when it starts to an end value.
    /// </summary>
    public class Tweener : Tween {
        private Transform m_Target;
        private float m_Start;
        private float m_End;
        private float m_Duration;
        private float m_Elapsed = -1;

        internal Tweener(Transform target, float endValue, float duration){
            m_Target = target;
            m_End = endValue;
            m_Duration = duration;
        }

        protected override bool Step(float time){
            if(m_Elapsed < 0){
                m_Start = m_Target.localPosition.y;
                m_Elapsed = 0;
            }
            m_Elapsed += time;
            float part = Math.Min(1, m_Elapsed / m_Duration);
            Vector3 position = m_Target.localPosition;
            m_Target.localPosition = new Vector3(position.x, m_Start + (m_End - m_Start) * part, position.z);
            return part >= 1;
        }
    }

    /// <summary>
    /// Tweens played one after another.
    /// </summary>
    public class Sequence : Tween {
        private List<Tween> m_Steps = new List<Tween>();

        public Sequence Append(Tween tween){
            DOTween.m_Playing.Remove(tween);
            m_Steps.Add(tween);
            return this;
        }

        protected override bool Step(float time){
            while(m_Steps.Count > 0 && m_Steps[0].Advance(time)){
                m_Steps.RemoveAt(0);
                time = 0;
            }
            return m_Steps.Count == 0;
        }
    }

    /// <summary>
    /// Makes tweens and plays them from the next update on.
    /// </summary>
    public static class DOTween {
        internal static List<Tween> m_Playing = new List<Tween>();
        private static TweenRunner m_Runner;

        public static Sequence Sequence(){
            return Play(new Sequence());
        }

        internal static T Play<T>(T tween) where T : Tween {
            if(m_Runner == null){
                m_Playing.Clear();
                m_Runner = new GameObject("DOTween").AddComponent<TweenRunner>();
            }
            m_Playing.Add(tween);
            return tween;
        }
    }

    /// <summary>
    /// The tweens a Transform can make.
    /// </summary>
    public static class ShortcutExtensions {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration){
            return DOTween.Play(new Tweener(target, endValue, duration));
        }
    }

    /// <summary>
    /// Plays every tween on by the frame's scaled time.
    /// </summary>
    public class TweenRunner : MonoBehaviour {
        void Update(){
            foreach(Tween tween in DOTween.m_Playing.ToArray()){
                if(tween.Advance(Time.deltaTime)){
                    DOTween.m_Playing.Remove(tween);
                }
            }
        }
    }
}
