// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): it draws nothing; a Text
// holds its string and a click is the host's call of OnPointerClick.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData { }
}
