// Stand-in for Unity's UI (UnityEngine.UI): the Text and Image that the game's scripts fill.
// Nothing is drawn. Not Unity's code.
namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour {
        public Sprite sprite { get; set; }
    }
}
