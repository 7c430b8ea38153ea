// Stand-in for the Unity engine: UnityEngine.UI's Text and Image, drawn by the host's print.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
    }
}
