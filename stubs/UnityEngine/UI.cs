// Stand-in for the Unity engine: the UI components and pointer events that the game's scripts
// and its scene use. Nothing is drawn; the start's `look` shows what each part holds.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;
    }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        public Action<int> onValueChanged;
        private int chosen;

        public int value
        {
            get => chosen;
            set
            {
                chosen = value;
                onValueChanged?.Invoke(value);
            }
        }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    /// <summary>Places its active children in cells, constraintCount to a row, from the top left.</summary>
    public class GridLayoutGroup : Behaviour
    {
        public RectOffset padding = new RectOffset();
        public Vector2 spacing, cellSize;
        public int constraintCount = 1;

        internal void Layout()
        {
            if (!enabled) return;
            Rect area = ((RectTransform)transform).rect;
            int index = 0;
            foreach (RectTransform child in ((RectTransform)transform).children)
            {
                if (!child.gameObject.activeSelf) continue;
                int column = index % constraintCount, row = index++ / constraintCount;
                child.sizeDelta = cellSize;
                child.localPosition = new Vector2(
                    area.x + padding.left + column * (cellSize.x + spacing.x) + cellSize.x / 2,
                    -area.y - padding.top - row * (cellSize.y + spacing.y) - cellSize.y / 2);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
