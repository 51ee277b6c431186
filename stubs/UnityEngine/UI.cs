// Stand-in for Unity UI, its events and TextMesh Pro text (plain, not Unity; nothing is drawn).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// A plain field in this stub, stored without change; Unity's Slider.normalizedValue is a
        /// property that clamps to 0..1 and moves value between minValue and maxValue.
        /// </summary>
        public float normalizedValue;
    }

    public class ScrollRect : MonoBehaviour
    {
        public float horizontalNormalizedPosition;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text;
        public UnityEngine.Color color = UnityEngine.Color.white;
        public UnityEngine.Material fontSharedMaterial;
    }
}
