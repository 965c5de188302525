// Stand-in for the Post Processing Stack's UnityEngine.PostProcessing.GraphicsUtils (Destroy only).
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj)
        {
            if (obj != null) Object.Destroy(obj);
        }
    }
}
