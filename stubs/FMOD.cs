// Stand-in for FMOD Studio and its Unity integration: only the members that the game's scripts
// call. Nothing is heard; a created event keeps its state and prints a line when it starts or stops.
using System;
using System.Collections.Generic;
using System.Globalization;
using FMOD.Studio;

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE,
    }

    /// <summary>
    /// A handle to a playing event. A default one, never created, ignores every call, like an
    /// invalid handle.
    /// </summary>
    public struct EventInstance
    {
        readonly State state;

        internal EventInstance(string path) { state = new State { path = path }; }

        public string Path => state?.path;
        public float Volume => state?.volume ?? 0;
        public float Pitch => state?.pitch ?? 0;
        public bool Paused => state?.paused ?? false;
        public bool Playing => state?.playing ?? false;
        public IReadOnlyDictionary<string, float> Parameters => state?.parameters;

        public void start()
        {
            if (state == null) return;
            state.playing = true;
            state.Print("start");
        }

        public void stop(STOP_MODE mode)
        {
            if (state == null) return;
            state.playing = false;
            state.Print("stop");
        }

        /// <summary>The stand-in holds nothing to free.</summary>
        public void release() { }

        public void setVolume(float volume)
        {
            if (state != null) state.volume = volume;
        }

        public void setPitch(float pitch)
        {
            if (state != null) state.pitch = pitch;
        }

        public void setPaused(bool paused)
        {
            if (state != null) state.paused = paused;
        }

        public void getParameter(string name, out ParameterInstance instance)
        {
            instance = state == null ? default : new ParameterInstance(state.parameters, name);
        }

        sealed class State
        {
            internal string path;
            internal float volume = 1, pitch = 1;
            internal bool paused, playing;
            internal readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

            internal void Print(string what) => Console.WriteLine("FMOD " + what + " " + path + " volume " + volume.ToString(CultureInfo.InvariantCulture));
        }
    }

    public struct ParameterInstance
    {
        readonly Dictionary<string, float> values;
        readonly string name;

        internal ParameterInstance(Dictionary<string, float> values, string name)
        {
            this.values = values;
            this.name = name;
        }

        public void setValue(float value)
        {
            if (values != null) values[name] = value;
        }
    }
}

namespace FMODUnity
{
    /// <summary>Marks a field that holds an event path.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EventRefAttribute : Attribute { }

    public static class RuntimeManager
    {
        public static EventInstance CreateInstance(string path) => new EventInstance(path);
    }
}
