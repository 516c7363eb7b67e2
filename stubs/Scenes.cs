// Stand-in for UnityEngine.SceneManagement and the URP post-processing volume (UnityEngine.Rendering).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // The build list: each scene is a builder that the host registers.
    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int active = -1;
        internal static int? pending;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static void LoadScene(string sceneName) => pending = scenes.FindIndex(s => s.name == sceneName);
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        internal static void LoadPending()
        {
            if (pending is int index) Load(index);
        }

        internal static void Load(int index)
        {
            pending = null;
            if (index < 0 || index >= scenes.Count)
            {
                Debug.Log("Scene " + index + " couldn't be loaded: it is not in the build list");
                return;
            }
            Engine.Unload(false);
            active = index;
            Engine.Build(scenes[index].build);
        }
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeComponent
    {
        /// <summary>
        /// One flag stands for all of the component's overrides. In URP each VolumeParameter keeps
        /// its own overrideState, and SetAllOverridesTo sets them one by one.
        /// </summary>
        public bool overrideState { get; private set; }
        public void SetAllOverridesTo(bool state) => overrideState = state;
    }

    public class VolumeProfile
    {
        readonly List<VolumeComponent> components = new List<VolumeComponent>();

        public T Add<T>() where T : VolumeComponent, new()
        {
            T c = new T();
            components.Add(c);
            return c;
        }

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class Volume : Behaviour
    {
        public VolumeProfile profile;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class ColorCurves : VolumeComponent { }
}
