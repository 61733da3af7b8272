// Stand-in for UnityEngine.UI, EventSystems and Events (not the real engine): UI state only; the host or a test calls the handlers.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public abstract class UnityEventBase
	{
		internal readonly List<UnityAction> calls = new List<UnityAction>();
		public void RemoveAllListeners() { calls.Clear(); }
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour { }

	public abstract class AbstractEventData { }
	public class BaseEventData : AbstractEventData { public BaseEventData(EventSystem eventSystem) { } }
	public class PointerEventData : BaseEventData { public PointerEventData(EventSystem eventSystem) : base(eventSystem) { } }

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public abstract class Graphic : UIBehaviour
	{
		Material mat;
		public virtual Color color { get; set; } = Color.white;
		/// <summary>
		/// Null in this stub; Unity's Graphic returns its default white texture.
		/// </summary>
		public virtual Texture mainTexture { get { return null; } }
		public virtual Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get { return over ?? sprite; } set { over = value; } }
		Sprite over;
		public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		/// <summary>
		/// A rough estimate of half the font size per character, so 10 characters at size 14 give
		/// 70; Unity measures the font's glyphs.
		/// </summary>
		public virtual float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
	}

	public class Selectable : UIBehaviour
	{
		Image img;
		public Image image { get { return img ?? GetComponent<Image>(); } set { img = value; } }
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}
