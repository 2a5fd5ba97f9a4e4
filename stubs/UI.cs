// Stand-in for Unity's UI components: not Unity's UI, only the values that the game's scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Toggle : Behaviour
    {
        public bool interactable = true;
        public bool isOn;
    }
}
