// Stand-in for the Unity engine: the UI parts the game uses (UnityEngine.UI.Text, the pointer-down
// handler of UnityEngine.EventSystems, TMPro.TextMeshPro). Texts are kept, not drawn.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; } = string.Empty;
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}

namespace TMPro
{
	public class TextMeshPro : UnityEngine.MonoBehaviour
	{
		public string text { get; set; } = string.Empty;
	}
}
