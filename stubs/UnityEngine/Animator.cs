// Stand-in for Unity's Animator with its animation clips reduced to their events: a scene builder
// gives each state its events (time in seconds, method, optional argument); playing a state sends
// them with SendMessage once the state's clock reaches their times. Nothing moves on screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        Normal = 0,
        UnscaledTime = 2
    }

    public sealed class ClipEvent
    {
        public readonly float time;
        public readonly string method;
        public readonly object argument;

        public ClipEvent(float time, string method, object argument = null)
        {
            this.time = time;
            this.method = method;
            this.argument = argument;
        }
    }

    public class Animator : Behaviour
    {
        // Played each time the object becomes enabled; null plays nothing.
        public string defaultState;

        // Normal follows Time.timeScale; UnscaledTime keeps going while the game is paused.
        public AnimatorUpdateMode updateMode;

        private List<(string state, ClipEvent[] events)> _clips = new List<(string, ClipEvent[])>();

        [NonSerialized] private ClipEvent[] _playing;
        [NonSerialized] private float _clock;
        [NonSerialized] private int _next;
        [NonSerialized] private int _plays;
        [NonSerialized] private Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void AddClip(string state, params ClipEvent[] events)
        {
            _clips.RemoveAll(c => c.state == state);
            _clips.Add((state, events.OrderBy(e => e.time).ToArray()));
        }

        // Starts the state's clock; the state already playing goes on, an unknown state does nothing.
        public void Play(string stateName)
        {
            int index = _clips.FindIndex(c => c.state == stateName);
            if (index >= 0 && _playing != _clips[index].events)
            {
                _playing = _clips[index].events;
                _clock = 0;
                _next = 0;
                _plays++;
            }
        }

        public void SetBool(string name, bool value) => _bools[name] = value;

        internal override void EngineEnable()
        {
            _playing = null;
            if (defaultState != null)
            {
                Play(defaultState);
            }
        }

        // Once a frame after Update: advances the clock and sends the events it has reached.
        internal void Advance()
        {
            if (_playing == null || !enabledCalled)
            {
                return;
            }
            _clock += updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            int plays = _plays;
            while (_next < _playing.Length && _clock >= _playing[_next].time - Time.Epsilon)
            {
                ClipEvent e = _playing[_next++];
                gameObject.SendMessage(e.method, e.argument);
                if (plays != _plays || !enabledCalled)
                {
                    return;
                }
            }
        }
    }
}
