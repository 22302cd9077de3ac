// Stand-in for the Unity engine: the UI text the scripts fill.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
