// Stand-in for the SmoothMoves bone animation: Play(i) starts clip i; every clip is a blank
// placeholder of one fixed length that does not loop, so isPlaying turns false once its time has
// passed that length. Registered trigger delegates are kept; no bone fires them.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    public class UserTriggerEvent { public string tag = string.Empty; }
    public class ColliderTriggerEvent { public string tag = string.Empty; }
    public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);
    public delegate void ColliderTriggerDelegate(ColliderTriggerEvent triggerEvent);

    public class AnimationClipSM { public float length = AnimationStateSM.ClipLength; }

    public class AnimationStateSM
    {
        /// <summary>The length of every placeholder clip, in seconds.</summary>
        public const float ClipLength = 0.5f;
        public float time;
        public float fps = 30;
        public float length = ClipLength;
        public float speed = 1;
        public AnimationClipSM clip = new AnimationClipSM();
    }

    public class AnimationStateList
    {
        readonly List<AnimationStateSM> states = new List<AnimationStateSM>();
        public AnimationStateSM this[int i]
        {
            get
            {
                while (states.Count <= i) states.Add(new AnimationStateSM());
                return states[i];
            }
        }
    }

    public class BoneAnimation : MonoBehaviour, ILibraryType
    {
        public AnimationStateList _animationStates = new AnimationStateList();
        public UserTriggerDelegate userTriggers;
        public ColliderTriggerDelegate colliderTriggers;
        int playing = -1;

        public int PlayingClip { get { return playing; } }
        public bool isPlaying { get { return playing >= 0 && _animationStates[playing].time < _animationStates[playing].length; } }

        public void Play(int clip)
        {
            playing = clip;
            _animationStates[clip].time = 0;
        }
        public void Stop(int clip) { if (clip == playing) playing = -1; }
        /// <summary>The animation itself, which holds the clip states.</summary>
        public BoneAnimation GetEnumerator() { return this; }
        public void RegisterUserTriggerDelegate(UserTriggerDelegate del) { userTriggers += del; }
        public void RegisterColliderTriggerDelegate(ColliderTriggerDelegate del) { colliderTriggers += del; }

        void Update()
        {
            if (playing >= 0) _animationStates[playing].time += Time.deltaTime * _animationStates[playing].speed;
        }
    }
}
