// Stand-in for Unity's UI, events and event system (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): the members the scripts call. No layout, no rendering; the host sends
// pointer events.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
    }

    /// <summary>
    /// Keeps the triangle stream that it is given.
    /// </summary>
    public class VertexHelper
    {
        List<UIVertex> mStream = new List<UIVertex>();

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(mStream);
        }

        public void Clear() => mStream.Clear();
        public void AddUIVertexTriangleStream(List<UIVertex> verts) => mStream.AddRange(verts);
    }

    public class Outline : Behaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);

        public bool IsActive() => isActiveAndEnabled;

        /// <summary>
        /// Empty in this stub; Unity's Outline adds four offset, tinted copies of the mesh here.
        /// </summary>
        public virtual void ModifyMesh(VertexHelper vh)
        {
        }

        /// <summary>
        /// Appends a copy of verts[start..end), then moves verts[start..end) by (x, y) and tints them.
        /// </summary>
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color color, int start, int end, float x, float y)
        {
            // Unlike Unity, the tint replaces the vertex colour outright; Unity scales the tint's
            // alpha by the vertex's alpha while useGraphicAlpha is on, its default.
            for (int i = start; i < end; i++)
            {
                UIVertex vertex = verts[i];
                verts.Add(vertex);
                vertex.position += new Vector3(x, y, 0);
                vertex.color = color;
                verts[i] = vertex;
            }
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action mCalls;

        public void AddListener(Action call) => mCalls += call;
        public void Invoke() => mCalls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        Action<T0> mCalls;

        public void AddListener(Action<T0> call) => mCalls += call;
        public void Invoke(T0 arg0) => mCalls?.Invoke(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
