// Part of the stand-in for the engine (see shared/ENGINE.md): assets by path, as the host registered them.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.s_Assets.TryGetValue(path, out Object o) && o ? o : null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }
}
