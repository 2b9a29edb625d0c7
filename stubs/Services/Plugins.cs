// Stand-ins for three plug-ins (not their code): VolumetricLines' line renderer, which draws
// nothing; the Anime.Easing namespace, which the scripts import and do not call; and Unity.Lang's
// Utils, which reads a stored int.
namespace VolumetricLines
{
    public class VolumetricLineBehavior : UnityEngine.MonoBehaviour { }
}

namespace Anime.Easing
{
    static class Easing { }
}

namespace Unity.Lang
{
    public static class Utils
    {
        public static int GetInt(string key) { return UnityEngine.PlayerPrefs.GetInt(key); }
    }
}
