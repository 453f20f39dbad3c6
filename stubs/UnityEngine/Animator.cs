// Stand-in for Unity's Animator (not Unity): a controller holds a clip per trigger and may hold a
// looping default clip; a playing clip advances by deltaTime x speed and each of its timed events
// calls the method of that name on the animator's GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length = 1f;
        public bool loop;
        public List<(float time, string function)> events = new List<(float, string)>();
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip default_clip;
        public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        RuntimeAnimatorController controller;
        AnimationClip clip;
        float at;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                controller = value;
                clip = value?.default_clip;
                at = 0;
            }
        }

        /// <summary>A trigger with no clip changes nothing.</summary>
        public void SetTrigger(string name)
        {
            if (controller != null && controller.clips.TryGetValue(name, out var c))
            {
                clip = c;
                at = 0;
            }
        }

        internal void Advance(float dt)
        {
            if (clip == null) return;
            float from = at;
            at += dt * speed;
            var playing = clip;
            Fire(playing, from, at);
            if (at < playing.length || clip != playing) return;
            if (playing.loop)
            {
                at -= playing.length;
                Fire(playing, -1, at);
            }
            else
            {
                clip = controller.default_clip;
                at = 0;
            }
        }

        // Events in [from, to), and the ones at the clip's very end once it is reached.
        void Fire(AnimationClip c, float from, float to)
        {
            foreach (var e in c.events)
            {
                bool due = e.time >= from && (e.time < to || (e.time >= c.length && to >= c.length));
                if (due && clip == c && !destroyed) Engine.SendMessage(gameObject, e.function);
            }
        }
    }
}
