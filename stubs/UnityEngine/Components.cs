// Stand-in for the Unity engine: built-in state components (Animation, Animator, ParticleSystem, CanvasGroup, Canvas).
// They hold the state the game sets; nothing is rendered or animated.
using System.Collections.Generic;

namespace UnityEngine
{
    // A clip of the stand-in lasts one second of simulated time.
    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public float speed { get; set; } = 1;
        public float length { get; internal set; } = 1;
    }

    public sealed class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private AnimationState playing;
        private double playStart;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                {
                    state = new AnimationState { name = name };
                    states[name] = state;
                }
                return state;
            }
        }

        // Playing from Play(name) until Stop() or the clip's length at its speed has passed.
        public bool isPlaying
        {
            get { return playing != null && Time.now < playStart + playing.length / System.Math.Abs(playing.speed); }
        }

        public bool Play(string animation)
        {
            playing = this[animation];
            playStart = Time.now;
            return true;
        }

        public void Stop()
        {
            playing = null;
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class Canvas : Behaviour
    {
    }
}
