using UnityEngine;

public class bcMenu : MonoBehaviour {

	protected virtual void Awake () {
	}

	public virtual void Show (bool initial, MenuTransition transition) {
		gameObject.SetActive(true);
	}

	public virtual void Hide (MenuTransition transition) {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Hooks for a menu that holds a SelectionScroller: the item under the centre changed, or an item
	/// was chosen (directClick when the item itself was clicked). Both pass the item's source index.
	/// </summary>
	public virtual void ScrollerHoverItemChanged (int srcIdx) {
	}

	public virtual void ScrollerItemSelected (int srcIdx, bool directClick) {
	}
}
